// Sign-in stand-in: the real sign-in is not part of this code. Login signs in an existing user by
// user name (forms ticket, no password), then returns to ReturnUrl.
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Security;
using Abp.Domain.Repositories;
using WePlatform.Authorization.Users;

namespace WePlatform.Controllers
{
    public class AccountController : Controller
    {
        public AccountController(IRepository<User, long> userRepository)
        {
            UserRepository = userRepository;
        }

        private IRepository<User, long> UserRepository { get; }

        public async Task<ActionResult> Login(string userName, string returnUrl)
        {
            if (!string.IsNullOrEmpty(userName) && await UserRepository.FirstOrDefaultAsync(u => u.UserName == userName) != null)
            {
                FormsAuthentication.SetAuthCookie(userName, false);
                return Redirect(Url.IsLocalUrl(returnUrl) ? returnUrl : "/");
            }
            return Content("<form method=\"post\">User name <input name=\"userName\" /> <button>Sign in</button></form>", "text/html");
        }
    }
}
