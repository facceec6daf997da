/*
 * Serves two pages, Package and SceneFlow, each filling ViewBag with option strings fetched from
 * QueryAppService before rendering its default view; Package loads six such strings and SceneFlow
 * three of them.
 */
using Abp.Web.Mvc.Authorization;
using IwbZero.ToolCommon.LogHelpers;
using System;
using System.Web.Mvc;
using WePlatform.BaseSystem.Query;

namespace WePlatform.Controllers
{
    [AbpMvcAuthorize()]
    public class WePlayerController: IwbControllerBase
    {
        public QueryAppService QueryApp { get; }
        /// <summary>
        /// The base constructor receives null, and the injected cache manager is then stored in the
        /// inherited CacheManager property.
        /// </summary>
        public WePlayerController(Abp.Runtime.Caching.ICacheManager cacheManager, QueryAppService queryApp) : base(null)
        {
            QueryApp = queryApp;
            CacheManager = cacheManager;
        }

        //点位流转
        [AbpMvcAuthorize()]
        public async System.Threading.Tasks.Task<ActionResult> Package()
        {
            // Each query is awaited in turn, so the view renders only after every ViewBag entry is
            // set.
            ViewBag.Category = await QueryApp.GetCategorySelectStr();
            ViewBag.SceneType = await QueryApp.GetSceneTypeStr();
            ViewBag.GuideType = await QueryApp.GetGuideTypeSelectStr();
            ViewBag.EngineModel = await QueryApp.GetModelSelectStr();
            ViewBag.EvalModel = await QueryApp.GetEvalModelSelectStr();
            ViewBag.ResourceType = await QueryApp.GetResourceTypeStr();

            return View();
        }

        //场景流转
        [AbpMvcAuthorize()]
        public async System.Threading.Tasks.Task<ActionResult> SceneFlow()
        {
            ViewBag.Category = await QueryApp.GetCategorySelectStr();
            ViewBag.SceneType = await QueryApp.GetSceneTypeStr();
            ViewBag.GuideType = await QueryApp.GetGuideTypeSelectStr();

            return View();
        }
    }
}
