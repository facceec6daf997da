/*
 * Serves the open platform pages. OpenApi requires the Pages.OpenPlatformMg.OpenApiMg.Query
 * permission, while SceneFlow needs only a signed-in user. The constructor keeps the injected
 * cache manager on the base class's CacheManager.
 */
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
    public class OpenPlatformController : IwbControllerBase
    {
        public OpenPlatformController(ICacheManager cacheManager, QueryAppService queryApp) : base(null)
        {
            CacheManager = cacheManager;
        }
        [AbpMvcAuthorize("Pages.OpenPlatformMg.OpenApiMg.Query")]
        public ActionResult OpenApi()
        {
            return View();
        }
        [AbpMvcAuthorize()]
        public ActionResult SceneFlow()
        {
            return View();
        }
    }
}
