/*
 * Delivers a message to a user through INotificationManager. NoticeManager, the implementation the
 * container registers, stores each message as a Notice row. NullNotificationManager discards
 * messages, and its single shared Instance can stand in where nothing should be sent.
 */
using System.Threading.Tasks;
using Abp;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.Notifications;

namespace WePlatform.CommonManager.Notifications
{
    public interface INotificationManager
    {
        Task SendMsgAsync(UserIdentifier user, string message, NotificationSeverity severity);
    }

    /// <summary>Sends nothing.</summary>
    public class NullNotificationManager : INotificationManager
    {
        public static NullNotificationManager Instance { get; } = new NullNotificationManager();

        public Task SendMsgAsync(UserIdentifier user, string message, NotificationSeverity severity)
        {
            // Returns an already completed task, so callers can await it without any work being
            // done.
            return Task.FromResult(0);
        }
    }

    /// <summary>A notice kept for one user.</summary>
    public class Notice : Entity<long>
    {
        /// <summary>
        /// Copied from the UserIdentifier, so notices of the same user id in different tenants stay
        /// apart.
        /// </summary>
        public int? TenantId { get; set; }
        public long UserId { get; set; }
        public string Message { get; set; }
        public NotificationSeverity Severity { get; set; }
    }

    /// <summary>Stores each notice for its user.</summary>
    public class NoticeManager : INotificationManager
    {
        private readonly IRepository<Notice, long> _noticeRepository;

        public NoticeManager(IRepository<Notice, long> noticeRepository)
        {
            _noticeRepository = noticeRepository;
        }

        public async Task SendMsgAsync(UserIdentifier user, string message, NotificationSeverity severity)
        {
            // The repository maps the class name to table "Notice" and the writable properties to
            // columns, and it sets the new row's Id on the entity.
            await _noticeRepository.InsertAsync(new Notice
            {
                TenantId = user.TenantId,
                UserId = user.UserId,
                Message = message,
                Severity = severity
            });
        }
    }
}
