using Abp.Runtime.Caching;
using Abp.Web.Mvc.Controllers;
using IwbZero.Runtime.Session;
using WePlatform.CommonManager.Notifications;

namespace WePlatform.Controllers
{
    /// <summary>
    /// Base of the site's controllers; the container fills the settable properties.
    /// </summary>
    public abstract class IwbControllerBase : AbpController
    {
        protected IwbControllerBase(ICacheManager cacheManager)
        {
            CacheManager = cacheManager;
        }

        public ICacheManager CacheManager { get; set; }
        public IIwbSession AbpSession { get; set; }
        public INotificationManager NoticeManager { get; set; }
    }
}
