/*
 * Shows the system help page to users who hold the Pages.UserHelpInfo permission. Index loads
 * every SysHelp row through the repository, sorts the rows by Sequence and passes the ordered list
 * to the view as its model.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using IwbZero.Auditing;
using IwbZero.Runtime.Session;
using Abp.Auditing;
using Abp.Web.Mvc.Authorization;
using WePlatform.BaseInfo;
using Abp.Domain.Repositories;
using System.Threading.Tasks;

namespace WePlatform.Controllers
{ 
    [AbpMvcAuthorize("Pages.UserHelpInfo")]
    [DisableAuditing()]
    [AuditLog("系统帮助", "")]
    public class HelpController : IwbControllerBase
    {
        public HelpController(IRepository<SysHelp> helpRepository) : base(null)
        {
            HelpRepository = helpRepository;
        }
        IRepository<SysHelp> HelpRepository { get; }
        [AbpMvcAuthorize("Pages.UserHelpInfo")]
        [AuditLog("系统帮助", "")]
        public async Task<ActionResult> Index()
        {
            // All rows are fetched first and then sorted in memory, so the ordering is not part of
            // the database query.
            var list = (await HelpRepository.GetAllListAsync()).OrderBy(a => a.Sequence).ToList();
            return View(list);
        }
    }
}
