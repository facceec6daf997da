// Stand-in for ABP's entities and repositories (no ABP package is served for .NET Framework).
// Works on PostgreSQL through Npgsql and Dapper: table = class name, columns = property names.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dapper;
using Npgsql;

namespace Abp.Domain.Entities
{
    /// <summary>
    /// ABP's Entity compares entities by Id in Equals; this stub keeps reference equality.
    /// </summary>
    public abstract class Entity<TPrimaryKey>
    {
        public virtual TPrimaryKey Id { get; set; }
    }

    public abstract class Entity : Entity<int>
    {
    }
}

namespace Abp.Domain.Repositories
{
    using Abp.Domain.Entities;

    public interface IRepository<TEntity, TPrimaryKey> where TEntity : Entity<TPrimaryKey>
    {
        Task<List<TEntity>> GetAllListAsync();
        Task<TEntity> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate);
        Task<TEntity> UpdateAsync(TEntity entity);
        Task<TEntity> InsertAsync(TEntity entity);
    }

    public interface IRepository<TEntity> : IRepository<TEntity, int> where TEntity : Entity<int>
    {
    }

    /// <summary>
    /// Runs synchronously and returns completed tasks: Mono's System.Web loses the request when an
    /// await resumes on another thread.
    /// </summary>
    public class Repository<TEntity, TPrimaryKey> : IRepository<TEntity, TPrimaryKey> where TEntity : Entity<TPrimaryKey>
    {
        private static readonly string Table = "\"" + typeof(TEntity).Name + "\"";
        private static readonly string[] Columns = typeof(TEntity).GetProperties()
            .Where(p => p.CanWrite && p.Name != "Id").Select(p => p.Name).ToArray();

        private static NpgsqlConnection Open()
        {
            return new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Default"].ConnectionString);
        }

        public Task<List<TEntity>> GetAllListAsync()
        {
            using (var connection = Open())
            {
                return Task.FromResult(connection.Query<TEntity>("SELECT * FROM " + Table).ToList());
            }
        }

        public async Task<TEntity> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate)
        {
            // This stub reads every row of the table and filters them in memory, whereas ABP's
            // repositories apply the predicate to the database query.
            return (await GetAllListAsync()).FirstOrDefault(predicate.Compile());
        }

        public Task<TEntity> UpdateAsync(TEntity entity)
        {
            var set = string.Join(", ", Columns.Select(c => $"\"{c}\" = @{c}"));
            using (var connection = Open())
            {
                connection.Execute($"UPDATE {Table} SET {set} WHERE \"Id\" = @Id", entity);
            }
            return Task.FromResult(entity);
        }

        public Task<TEntity> InsertAsync(TEntity entity)
        {
            var names = string.Join(", ", Columns.Select(c => $"\"{c}\""));
            var values = string.Join(", ", Columns.Select(c => "@" + c));
            using (var connection = Open())
            {
                entity.Id = connection.ExecuteScalar<TPrimaryKey>($"INSERT INTO {Table} ({names}) VALUES ({values}) RETURNING \"Id\"", entity);
            }
            return Task.FromResult(entity);
        }
    }

    public class Repository<TEntity> : Repository<TEntity, int>, IRepository<TEntity> where TEntity : Entity<int>
    {
    }
}
