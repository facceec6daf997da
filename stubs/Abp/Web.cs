// Stand-in for ABP's MVC integration (no ABP package is served for .NET Framework): the base
// controller, the controller factory over Castle Windsor, permission checks, and JSON answers.
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Abp.Authorization;
using Abp.Configuration;
using Abp.UI;
using Abp.Web.Models;
using Castle.MicroKernel;

namespace Abp.Web.Models
{
    public class ErrorInfo
    {
        public ErrorInfo(string message, string details)
        {
            Message = message;
            Details = details;
        }

        public string Message { get; }
        public string Details { get; }
    }

    public class AjaxResponse
    {
        public AjaxResponse(bool success = true)
        {
            Success = success;
        }

        public AjaxResponse(object result) : this(true)
        {
            Result = result;
        }

        public AjaxResponse(ErrorInfo error) : this(false)
        {
            Error = error;
        }

        public bool Success { get; }
        public object Result { get; }
        public ErrorInfo Error { get; }
    }
}

namespace Abp.Web.Mvc.Authorization
{
    /// <summary>Not signed in: 401. Signed in without one of the permissions: 403.</summary>
    public class AbpMvcAuthorizeAttribute : AuthorizeAttribute
    {
        public AbpMvcAuthorizeAttribute(params string[] permissions)
        {
            Permissions = permissions;
        }

        public string[] Permissions { get; }

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            base.OnAuthorization(filterContext);
            if (filterContext.Result != null || Permissions.Length == 0)
            {
                return;
            }
            var permissionChecker = DependencyResolver.Current.GetService<IPermissionChecker>();
            // Every listed permission must be granted here, whereas ABP's attribute by default
            // accepts any one of them unless RequireAllPermissions is set.
            if (Permissions.Any(p => !permissionChecker.IsGrantedAsync(p).Result))
            {
                filterContext.Result = new HttpStatusCodeResult(403);
            }
        }
    }
}

namespace Abp.Web.Mvc.Controllers
{
    public abstract class AbpController : Controller
    {
        public ISettingManager SettingManager { get; set; }

        protected virtual JsonResult AbpJson(object data)
        {
            // Returns the data as given, whereas ABP's AbpJson wraps it in an AjaxResponse.
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>Creates controllers through the container and releases them after the request.</summary>
    public class WindsorControllerFactory : DefaultControllerFactory
    {
        private readonly IKernel _kernel;

        public WindsorControllerFactory(IKernel kernel)
        {
            _kernel = kernel;
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            if (controllerType == null)
            {
                throw new HttpException(404, "No controller for " + requestContext.HttpContext.Request.Path);
            }
            return (IController)_kernel.Resolve(controllerType);
        }

        public override void ReleaseController(IController controller)
        {
            _kernel.ReleaseComponent(controller);
        }
    }

    /// <summary>Answers a UserFriendlyException as a JSON AjaxResponse error.</summary>
    public class AbpHandleErrorAttribute : FilterAttribute, IExceptionFilter
    {
        public void OnException(ExceptionContext filterContext)
        {
            var exception = filterContext.Exception as UserFriendlyException;
            if (exception == null)
            {
                return;
            }
            filterContext.Result = new JsonResult
            {
                Data = new AjaxResponse(new ErrorInfo(exception.Message, exception.Details)),
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
            filterContext.HttpContext.Response.StatusCode = 500;
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
            filterContext.ExceptionHandled = true;
        }
    }
}
