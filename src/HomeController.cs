/*
 * Handles the signed-in user's own account: the home page, a message test action, profile display
 * and editing, the password page and avatar upload. Profile data reaches the view through
 * UserProfileViewModel, which is filled from the current session. Edits are written back to the
 * User row whose Id matches the session user. Avatar upload decodes a PNG data URL to a file and
 * compresses it to a second file. It then stores the resulting path on the user and deletes files
 * that are no longer referenced.
 */
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;
using WePlatform.Authorization.Users;
using WePlatform.CommonManager.Notifications;
using WePlatform.Controllers;
using IwbZero.Auditing;
using Abp.Auditing;
using IwbZero.Runtime.Session;
using Abp.Web.Mvc.Authorization;
using IwbZero.ToolCommon.FileHelpers;
using System;
using Abp.Domain.Repositories;
using Abp.UI;
using Abp.Notifications;
using Abp;
using Abp.Web.Models;

namespace WePlatform.Controllers
{    
    [AbpMvcAuthorize()]
    [DisableAuditing()]
    public class HomeController : IwbControllerBase
    {
        public HomeController(IRepository<User, long> userRepository) : base(null)
        {
            UserRepository = userRepository;
            NotificationManager = NullNotificationManager.Instance;           
        }
        public WePlatform.CommonManager.Notifications.INotificationManager NotificationManager { get; }
        private IRepository<User, long> UserRepository { get; }
        // GET: Home
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> T(string id)
        {
            // Sends the id text as a success-severity message to the user with tenant id 1 and
            // user id 4, then answers with the plain text ok.
            await NoticeManager.SendMsgAsync(new UserIdentifier(1, 4), id, NotificationSeverity.Success);
            return Content("ok");
        }

        //个人信息
        [AbpMvcAuthorize()]
        [AuditLog("个人信息", "")]
        public ActionResult UserProfile()
        {
            // The model is built from session values, so it shows what the session holds rather
            // than a fresh read of the user row.
            UserProfileViewModel model = new UserProfileViewModel(AbpSession); //个人中心
            return View(model);
        }


        [AbpMvcAuthorize()]
        [AuditLog("修改密码", "")]
        public ActionResult ChangePassword()
        {
            return View();
        }

        [AbpMvcAuthorize()]
        [AuditLog("修改个人信息", "")]
        [HttpPost]
        public async Task<ActionResult> UpdateUserProfile(UserProfileViewModel model)
        {
            try
            {
                // Only name, email and phone are copied from the posted model onto the current
                // user's row; the other model fields are ignored.
                var user = await UserRepository.FirstOrDefaultAsync(a => a.Id == AbpSession.UserId);
                user.Name = model.RealName;
                user.EmailAddress = model.EmailAddress;
                user.PhoneNumber = model.PhoneNumber;
                await UserRepository.UpdateAsync(user);
            }
            catch (Exception e)
            {
                // Any failure in the lookup or update, including a missing user row, is rethrown
                // as a UserFriendlyException that carries the original message.
                throw new UserFriendlyException("修改个人信息", e.Message);
            }

            return AbpJson(new AjaxResponse());
        }

        [AbpMvcAuthorize()]
        [AuditLog("修改头像", "")]
        [HttpPost]
        public async Task<ActionResult> UpdateAvatar()
        {
            // The file name joins the user id and user name with @; for example, user 7 named sam
            // gives 7@sam.
            string fileName = $"{AbpSession.UserId}@{AbpSession.UserName}";       
            string url = "/" + await SettingManager.GetSettingValueAsync("SYSTEMDOWNLOADPATH") + "/UserAvatar/";
            // The posted Avatar field is expected to be a PNG data URL. Removing its prefix leaves
            // the bare base64 text for decoding.
            var fileStr = Request["Avatar"].Replace("data:image/png;base64,", "");
            url = FileUpload.Base64ToPng(fileStr, fileName, url);
            // Base64ToPng signals failure by returning text that begins with error@. The segment
            // after the first @ becomes the user-facing message; for example, error@bad data
            // yields bad data.
            if (url.StartsWith("error@"))
            {
                string msg = url.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries)[1];
                throw new UserFriendlyException("修改头像", msg);
            }
            var user = await UserRepository.FirstOrDefaultAsync(a => a.Id == AbpSession.UserId);
            string oldUrl = user.ImagePath;
            // The compressed copy gets a double @ in its name, so 7@sam becomes 7@@sam, which
            // keeps it apart from the raw upload in the same folder.
            string newUrl = url.Replace(fileName, $"{AbpSession.UserId}@@{AbpSession.UserName}");
            string rawImagePath = AppDomain.CurrentDomain.BaseDirectory + url;
            string newImagePath = AppDomain.CurrentDomain.BaseDirectory + newUrl;
            // If compression succeeds, the compressed file becomes the avatar and the raw upload
            // is deleted. Otherwise the raw upload itself stays as the avatar, and url keeps
            // pointing at it.
            if (FileUpload.CompressImage(rawImagePath, newImagePath, 90, 300, true))
            {
                user.ImagePath = newUrl;
                FileUpload.DeleteFile(url);
                url = newUrl;
            }
            else
            {
                user.ImagePath = url;
            }
            await UserRepository.UpdateAsync(user);
            // The old picture is deleted only after the new path is saved, and not when the new
            // picture was saved over it.
            if (!string.IsNullOrEmpty(oldUrl) && oldUrl != url)
            {
                FileUpload.DeleteFile(oldUrl);
            }
            // The Ajax response carries the final avatar path, which is the compressed file's path
            // or the raw file's path.
            return AbpJson(new AjaxResponse(url));
        }
    }

    public class UserProfileViewModel
    {
        public UserProfileViewModel()
        {

        }
        public UserProfileViewModel(IIwbSession session)
        {
            // With no session or no signed-in user, every property keeps its default value.
            if (session == null || !session.UserId.HasValue)
            {
                return;
            }

            UserId = session.UserId.GetValueOrDefault();
            UserName = session.UserName;
            RealName = session.RealName;
            EmailAddress = session.EmailAddress;
            PhoneNumber = session.PhoneNumber;
            ImagePath = session.AvatarImagePath;
        }

        public long UserId { get; set; }
        public string UserName { get; set; }
        public string RealName { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// Profile, Birthday, IdCard and PhoneNumber2 are not filled from the session, and
        /// UpdateUserProfile does not read them.
        /// </summary>
        public string Profile { get; set; }
        public DateTime? Birthday { get; set; }
        public string IdCard { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneNumber2 { get; set; }
        public string ImagePath { get; set; }
    }
}
