/*
 * Serves the evaluation target page to signed-in users. The constructor keeps the injected cache
 * manager on the base class, and Index returns its view with no model.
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

namespace WePlatform.Controllers
{    
    [AbpMvcAuthorize()]
    public class EvalTargetController : IwbControllerBase
    {
        public EvalTargetController(ICacheManager cacheManager) : base(null)
        {
            CacheManager = cacheManager;
        }
        [AbpMvcAuthorize()]
        public ActionResult Index()
        {
            return View();
        }
    }
}
