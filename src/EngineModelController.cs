/*
 * Renders the engine model pages for signed-in users. Engine, Component and ReportTemplate return
 * their views as they are. EvalModel, Model and EvalTarget first await QueryAppService for
 * select-option strings and put them in ViewBag, where their views read them. The injected cache
 * manager is kept on the base class's CacheManager.
 */
using System;
using System.Web;
using System.Web.Mvc;
using IwbZero.Auditing;
using Abp.Auditing;
using IwbZero.Runtime.Session;
using Abp.Web.Mvc.Authorization;
using WePlatform.BaseSystem.Query;
using Abp.Runtime.Caching;
using System.Threading.Tasks;

namespace WePlatform.Controllers
{    
    [AbpMvcAuthorize()]
    public class EngineModelController : IwbControllerBase
    {
        public QueryAppService QueryApp { get; }
        public EngineModelController(ICacheManager cacheManager, QueryAppService queryApp) : base(null)
        {
            QueryApp = queryApp;
            CacheManager = cacheManager;
        }
        [AbpMvcAuthorize()]
        public ActionResult Engine()
        {
            return View();
        }
        [AbpMvcAuthorize()]
        public ActionResult Component()
        {
            return View();
        }

        [AbpMvcAuthorize()]
        public async Task<ActionResult> EvalModel()
        {
            ViewBag.Target = await QueryApp.GetEvalTargetSelectStr();

            return View();
        }

        [AbpMvcAuthorize()]
        public async Task<ActionResult> Model()
        {
            // The two lookups are awaited one after the other, so the view renders only after both
            // the engine options and the model type options are ready.
            ViewBag.Engine = await QueryApp.GetEngineSelectStr();
            ViewBag.Model = await QueryApp.GetEngineModelTypeSelectStr();
            return View();
        }

        [AbpMvcAuthorize()]
        public async Task<ActionResult> EvalTarget()
        {
            ViewBag.TargetType = await QueryApp.GetEvalTargetTypeSelectStr();

            return View();

        }

        [AbpMvcAuthorize()]
        public ActionResult ReportTemplate()
        {
            return View();
        }

    }
}
