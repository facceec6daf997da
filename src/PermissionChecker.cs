/*
 * Grants a permission only when the signed-in user has a UserPermission row with exactly that
 * name. A request without a user is refused without querying.
 */
using System.Threading.Tasks;
using Abp.Authorization;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using IwbZero.Runtime.Session;

namespace IwbZero.Authorization
{
    /// <summary>A permission name granted to a user.</summary>
    public class UserPermission : Entity<long>
    {
        public long UserId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Grants the permissions that the signed-in user holds in the database.</summary>
    public class PermissionChecker : IPermissionChecker
    {
        private readonly IIwbSession _session;
        private readonly IRepository<UserPermission, long> _permissionRepository;

        public PermissionChecker(IIwbSession session, IRepository<UserPermission, long> permissionRepository)
        {
            _session = session;
            _permissionRepository = permissionRepository;
        }

        public async Task<bool> IsGrantedAsync(string permissionName)
        {
            var userId = _session.UserId;
            // The short-circuit skips the query for anonymous users. The repository filters in
            // memory, so the name comparison is ordinal and case-sensitive: "Pages.Users" does not
            // match "pages.users".
            return userId.HasValue &&
                   await _permissionRepository.FirstOrDefaultAsync(p => p.UserId == userId.Value && p.Name == permissionName) != null;
        }
    }
}
