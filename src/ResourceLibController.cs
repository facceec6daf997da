/*
 * An ASP.NET MVC controller for the resource library pages, with every action open only to
 * authorized users. Most actions fill ViewBag entries from QueryAppService results and then render
 * the view that matches the action's name. The other actions just return their view. No state is
 * shared between actions beyond the injected query service.
 */
using System.Threading.Tasks;
using WePlatform.BaseSystem.Query;
using Abp.Web.Mvc.Authorization;
using Abp.Runtime.Caching;
using System.Web.Mvc;
using WePlatform;

namespace WePlatform.Controllers
{
    /// <summary>
    /// This class-level attribute already protects every action, so the per-action attributes
    /// repeat the same check.
    /// </summary>
    [AbpMvcAuthorize]
    
    public class ResourceLibController : IwbControllerBase
    {
        public QueryAppService QueryApp { get; }

        /// <summary>
        /// The base constructor receives null. The injected cache manager is then assigned to the
        /// inherited CacheManager property.
        /// </summary>
        public ResourceLibController(ICacheManager cacheManager,  QueryAppService queryApp)
             : base(null)
        {
            QueryApp = queryApp;
            CacheManager = cacheManager;
        }

        // GET: ResourceLib/SceneInfo
        [AbpMvcAuthorize]
        public async Task<ActionResult> SceneInfo()
        {
            // Each query is awaited before the next one starts, so the seven calls run one after
            // another and the page waits for all of them.
            ViewBag.Category =await QueryApp.GetCategorySelectStr();
            ViewBag.Behavior = await QueryApp.GetBehaviorSelectStr();
            ViewBag.Environment = await QueryApp.GetEnvironmentSelectStr();
            ViewBag.SceneType = await QueryApp.GetSceneTypeStr();
            ViewBag.BehaviorType =await QueryApp.GetBehaviorScoreTypeStr();
            // BehaviorType and BehaviorType2 are separate ViewBag keys, each holding a different
            // behavior-type list.
            ViewBag.BehaviorType2 = await QueryApp.GetBehaviorNonEvolutionTypeStr();
            ViewBag.GuideType =await QueryApp.GetGuideTypeSelectStr();
            return View();
        }

        [AbpMvcAuthorize]
        // GET: ResourceLib/BehaviorInfo
        public async Task<ActionResult> BehaviorInfo()
        {
            ViewBag.Category = await QueryApp.GetCategorySelectStr();
            ViewBag.Role = await QueryApp.GetBehaviorRoleSelectStr();
            ViewBag.Knowledge = await QueryApp.GetKnowledgeSelectStr();
            ViewBag.Environment = await QueryApp.GetEnvironmentSelectStr();
            return View();
        }

        // GET: ResourceLib/Plan
        [AbpMvcAuthorize]
        public ActionResult Plan()
        {
             // No ViewBag data is loaded here.
             return View();
        }

        // GET: ResourceLib/Knowledge
        [AbpMvcAuthorize]
        public async Task<ActionResult> Knowledge()
        {
            // This view gets only the plan tree selection string.
            ViewBag.Plan = await QueryApp.GetPlanTreeSelectStr();
            return View();
        }

        // GET: ResourceLib/Prompt
        [AbpMvcAuthorize]
        public async Task<ActionResult> Prompt()
        {
            ViewBag.GuideType = await QueryApp.GetGuideTypeSelectStr();
            return View();
        }

        // GET: ResourceLib/Supply
        [AbpMvcAuthorize]
        public ActionResult Supply()
        {
            return View();
        }

        // GET: ResourceLib/EnvironResourceInfo
        [AbpMvcAuthorize]
        public async Task<ActionResult> EnvironResourceInfo()
        {
            // The resource type list is the only data this view receives.
            ViewBag.ResourceType =await QueryApp.GetResourceTypeStr();
            return View();
        }

        // GET: ResourceLib/SceneCategory
        [AbpMvcAuthorize]
        public ActionResult SceneCategory()
        {
            return View();
        }

        // GET: ResourceLib/BehaviorRole
        [AbpMvcAuthorize]
        public async Task<ActionResult> BehaviorRole()
        {
            // The role list is loaded before the category list, the reverse of BehaviorInfo's
            // order.
            ViewBag.Role = await QueryApp.GetBehaviorRoleSelectStr();
            ViewBag.Category = await QueryApp.GetCategorySelectStr();
            return View();
        }
    }
}
