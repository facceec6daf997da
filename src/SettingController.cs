/*
 * Exposes two audit-logged, permission-guarded admin actions that reset runtime state and answer
 * with a success AjaxResponse. LangRefresh reloads the XML dictionaries behind the "IwbZero"
 * localization source and merges them back into that source. CacheRefresh clears either one named
 * cache or every cache held by the inherited CacheManager.
 */
using Abp.Configuration.Startup;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using IwbZero.Auditing;
using IwbZero.ToolCommon.LogHelpers;
using Abp.Web.Mvc.Authorization;
using Abp.Localization.Dictionaries;
using WePlatform.Localization;
using Abp.Localization.Sources;
using Abp.Runtime.Caching;

namespace WePlatform.Controllers
{
    [AbpMvcAuthorize()]
    [AuditLog("系统配置")]
    public class SettingController : IwbControllerBase
    {
        /// <summary>
        /// Injected localization settings; LangRefresh reads both the registered sources and their
        /// extensions from here.
        /// </summary>
        private ILocalizationConfiguration Configuration { get; }
        public SettingController(ILocalizationConfiguration configuration, ICacheManager cacheManager) : base(cacheManager)
        {
            Configuration = configuration;
        }

        //刷新语言包
        [AbpMvcAuthorize("Pages.UserSysSetting.RefreshLang")]
        [AuditLog("刷新语言包")]
        public ActionResult LangRefresh()
        {
            // Only the source named "IwbZero" is refreshed; all other sources are skipped.
            foreach (var source in Configuration.Sources)
            {
                if (source.Name == "IwbZero")
                {
                    // Only dictionary-based sources can be extended, so any other kind skips the
                    // reload, though the debug line below is still written.
                    var dictionaryBasedSource = source as IDictionaryBasedLocalizationSource;
                    if (dictionaryBasedSource != null)
                    {
                        // Extensions are matched by source name, so several providers may feed the
                        // same source.
                        var extensions = Configuration.Sources.Extensions
                            .Where(e => e.SourceName == source.Name)
                            .ToList();

                        foreach (var extension in extensions)
                        {
                            var iwbXmlFileLocalizationDictionaryProvider =
                                extension.DictionaryProvider as IwbXmlFileLocalizationDictionaryProvider;

                            if (iwbXmlFileLocalizationDictionaryProvider != null)
                            {
                                // Reload happens first so the Extend calls below merge the freshly
                                // read entries.
                                iwbXmlFileLocalizationDictionaryProvider.Refresh(dictionaryBasedSource.Name);

                                foreach (var dictionaryEntry in iwbXmlFileLocalizationDictionaryProvider.Dictionaries.Values)
                                {
                                    dictionaryBasedSource.Extend(dictionaryEntry);
                                }
                            }
                        }
                    }

                    LogHelper.LogDebug(this, "Refreshed localization source: " + source.Name);
                }
            }

            return Json(new Abp.Web.Models.AjaxResponse(true), JsonRequestBehavior.AllowGet);
        }

        //刷新缓存
        [AbpMvcAuthorize("Pages.UserSysSetting.RefreshCache")]
        [AuditLog("刷新缓存")]
        public async Task<ActionResult> CacheRefresh(string id)
        {
            // A null or empty id clears every cache; any other value clears only the cache with
            // that name.
            if(string.IsNullOrEmpty(id))
            {
                var cacheCol = CacheManager.GetAllCaches();
                foreach (var cacheItem in cacheCol)
                {
                    await cacheItem.ClearAsync();
                }
            }
            else
            {
                var cache = CacheManager.GetCache(id);
                // When no cache comes back for the id nothing is cleared, yet the response still
                // reports success.
                if(cache != null)
                {
                    await cache.ClearAsync();
                }
            }
            return Json(new Abp.Web.Models.AjaxResponse(true), JsonRequestBehavior.AllowGet);
        }
    }
}
