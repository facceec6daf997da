/*
 * Exposes the signed-in user's profile. The user is found by the request identity's name and then
 * kept on the session object, so one resolved instance reads the database only until a user is
 * found.
 */
using System.Web;
using Abp.Domain.Repositories;
using WePlatform.Authorization.Users;

namespace IwbZero.Runtime.Session
{
    public interface IIwbSession
    {
        long? UserId { get; }
        string UserName { get; }
        string RealName { get; }
        string EmailAddress { get; }
        string PhoneNumber { get; }
        string AvatarImagePath { get; }
    }

    /// <summary>
    /// The signed-in user named by the request's forms ticket, read from the database once per
    /// session object.
    /// </summary>
    public class IwbSession : IIwbSession
    {
        private readonly IRepository<User, long> _userRepository;
        /// <summary>
        /// Once it is set, this value is never reread, even if the request's identity changes
        /// later.
        /// </summary>
        private User _user;

        public IwbSession(IRepository<User, long> userRepository)
        {
            _userRepository = userRepository;
        }

        private User User
        {
            get
            {
                var name = HttpContext.Current?.User?.Identity?.Name;
                // An anonymous request has an empty name, so every property is null. If no user
                // has the name, the lookup runs again on each property access.
                if (_user == null && !string.IsNullOrEmpty(name))
                {
                    // This blocks on .Result; the repository returns an already completed task, so
                    // the wait does not hang.
                    _user = _userRepository.FirstOrDefaultAsync(u => u.UserName == name).Result;
                }
                return _user;
            }
        }

        public long? UserId => User?.Id;
        public string UserName => User?.UserName;
        public string RealName => User?.Name;
        public string EmailAddress => User?.EmailAddress;
        public string PhoneNumber => User?.PhoneNumber;
        public string AvatarImagePath => User?.ImagePath;
    }
}
