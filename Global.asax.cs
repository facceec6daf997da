/*
 * At start-up, loads the "IwbZero" texts from the XML files under ~/Localization/IwbZero and
 * registers the site's services in one static Windsor container. It then routes MVC's controller
 * creation and DependencyResolver lookups through that container. The container lives as long as
 * the application, so singleton components such as the cache manager are shared by every request.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Abp.Authorization;
using Abp.Configuration;
using Abp.Configuration.Startup;
using Abp.Domain.Repositories;
using Abp.Localization.Dictionaries;
using Abp.Localization.Sources;
using Abp.Runtime.Caching;
using Abp.Web.Mvc.Controllers;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using IwbZero.Authorization;
using IwbZero.Runtime.Session;
using WePlatform.BaseSystem.Query;
using WePlatform.CommonManager.Notifications;
using WePlatform.Localization;

namespace WePlatform
{
    public class MvcApplication : HttpApplication
    {
        public static IWindsorContainer Container { get; private set; }

        protected void Application_Start()
        {
            var localization = new LocalizationConfiguration();
            var source = new DictionaryBasedLocalizationSource("IwbZero");
            localization.Sources.Add(source);
            // The extension has to be listed before Initialize below, because Initialize loads
            // only the extensions already configured under the source's name; if it were added
            // later, the source would hold no texts.
            localization.Sources.Extensions.Add(new LocalizationSourceExtensionInfo("IwbZero",
                new IwbXmlFileLocalizationDictionaryProvider(Server.MapPath("~/Localization/IwbZero"))));
            source.Initialize(localization);

            Container = new WindsorContainer();
            // Registrations without a lifestyle use Windsor's default singleton. Controllers are
            // transient so the factory can release each one after its request. The session and
            // permission checker are transient so that each resolution looks up the signed-in user
            // afresh.
            Container.Register(
                Classes.FromThisAssembly().BasedOn<IController>().LifestyleTransient(),
                Component.For<ILocalizationConfiguration>().Instance(localization),
                Component.For<ICacheManager>().ImplementedBy<CacheManager>(),
                Component.For<ISettingManager>().ImplementedBy<SettingManager>(),
                Component.For(typeof(IRepository<>)).ImplementedBy(typeof(Repository<>)).LifestyleTransient(),
                Component.For(typeof(IRepository<,>)).ImplementedBy(typeof(Repository<,>)).LifestyleTransient(),
                Component.For<IIwbSession>().ImplementedBy<IwbSession>().LifestyleTransient(),
                Component.For<IPermissionChecker>().ImplementedBy<PermissionChecker>().LifestyleTransient(),
                Component.For<QueryAppService>(),
                Component.For<INotificationManager>().ImplementedBy<NoticeManager>());

            ControllerBuilder.Current.SetControllerFactory(new WindsorControllerFactory(Container.Kernel));
            // A type the container lacks gives null, so MVC falls back to its own default; lookups
            // for several services always come back empty. The authorize attribute gets
            // IPermissionChecker through this resolver.
            DependencyResolver.SetResolver(
                t => Container.Kernel.HasComponent(t) ? Container.Resolve(t) : null,
                t => Enumerable.Empty<object>());
            // Registered for every action, so a UserFriendlyException anywhere becomes a JSON
            // error response.
            GlobalFilters.Filters.Add(new AbpHandleErrorAttribute());
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
