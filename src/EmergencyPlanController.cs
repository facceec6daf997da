/*
 * Serves the emergency plan page to any signed-in user. The constructor stores the injected cache
 * manager on the base class's CacheManager, and Index returns its view without a model.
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
    public class EmergencyPlanController : IwbControllerBase
    {
        public EmergencyPlanController(ICacheManager cacheManager) : base(null)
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
