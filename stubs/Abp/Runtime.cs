// Stand-in for ABP's runtime services (no ABP package is served for .NET Framework): in-memory named
// caches, settings read from Web.config, and the small types the controllers name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Configuration;

namespace Abp
{
    public class UserIdentifier
    {
        public UserIdentifier(int? tenantId, long userId)
        {
            TenantId = tenantId;
            UserId = userId;
        }

        public int? TenantId { get; }
        public long UserId { get; }
    }
}

namespace Abp.Notifications
{
    public enum NotificationSeverity
    {
        Info = 0,
        Success = 1,
        Warn = 2,
        Error = 3,
        Fatal = 4
    }
}

namespace Abp.UI
{
    public class UserFriendlyException : Exception
    {
        public UserFriendlyException(string message, string details) : base(message)
        {
            Details = details;
        }

        public string Details { get; }
    }
}

namespace Abp.Auditing
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class DisableAuditingAttribute : Attribute
    {
    }
}

namespace Abp.Authorization
{
    public interface IPermissionChecker
    {
        Task<bool> IsGrantedAsync(string permissionName);
    }
}

namespace Abp.Configuration
{
    public interface ISettingManager
    {
        Task<string> GetSettingValueAsync(string name);
    }

    public class SettingManager : ISettingManager
    {
        public Task<string> GetSettingValueAsync(string name)
        {
            // Reads only Web.config appSettings and gives null for an unknown name, whereas ABP's
            // SettingManager uses defined settings with defaults and stored values, and throws for
            // an undefined name.
            return Task.FromResult(WebConfigurationManager.AppSettings[name]);
        }
    }
}

namespace Abp.Runtime.Caching
{
    public interface ICache
    {
        string Name { get; }
        object Get(string key, Func<string, object> factory);
        Task ClearAsync();
    }

    public interface ICacheManager
    {
        IReadOnlyList<ICache> GetAllCaches();
        ICache GetCache(string name);
    }

    public class MemoryCache : ICache
    {
        private readonly ConcurrentDictionary<string, object> _items = new ConcurrentDictionary<string, object>();

        public MemoryCache(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object Get(string key, Func<string, object> factory)
        {
            // Items here never expire, whereas ABP's caches drop an item after one hour of sliding
            // expiration by default.
            return _items.GetOrAdd(key, factory);
        }

        public Task ClearAsync()
        {
            _items.Clear();
            return Task.FromResult(0);
        }
    }

    public class CacheManager : ICacheManager
    {
        private readonly ConcurrentDictionary<string, ICache> _caches = new ConcurrentDictionary<string, ICache>();

        public IReadOnlyList<ICache> GetAllCaches()
        {
            return _caches.Values.ToList();
        }

        public ICache GetCache(string name)
        {
            return _caches.GetOrAdd(name, n => new MemoryCache(n));
        }
    }
}
