/*
 * Builds HTML option lists for select boxes, from table rows or from SysDictionary entries of one
 * type. Each list is a single string stored in the shared cache "QueryCache" under its own key.
 * Only the first call for a key queries the database; later calls return the stored string until
 * the cache is cleared.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Abp.Runtime.Caching;
using Dapper;
using Npgsql;

namespace WePlatform.BaseSystem.Query
{
    /// <summary>
    /// Option lists for the pages' selects, each an &lt;option&gt; string kept in the cache
    /// "QueryCache" until that cache is cleared.
    /// </summary>
    public class QueryAppService
    {
        /// <summary>
        /// Clearing this cache through ICache.ClearAsync is the only way the lists are rebuilt
        /// after the data changes.
        /// </summary>
        public const string CacheName = "QueryCache";
        private readonly ICacheManager _cacheManager;

        public QueryAppService(ICacheManager cacheManager)
        {
            _cacheManager = cacheManager;
        }

        /// <summary>
        /// Each name is both the table queried and the cache key; the table needs "Id" and "Name"
        /// columns.
        /// </summary>
        public Task<string> GetEvalTargetSelectStr() => GetTableStr("EvalTarget");
        public Task<string> GetEngineSelectStr() => GetTableStr("Engine");
        public Task<string> GetModelSelectStr() => GetTableStr("EngineModel");
        public Task<string> GetEvalModelSelectStr() => GetTableStr("EvalModel");
        public Task<string> GetCategorySelectStr() => GetTableStr("SceneCategory");
        public Task<string> GetBehaviorSelectStr() => GetTableStr("Behavior");
        public Task<string> GetEnvironmentSelectStr() => GetTableStr("EnvironResource");
        public Task<string> GetBehaviorRoleSelectStr() => GetTableStr("BehaviorRole");
        public Task<string> GetKnowledgeSelectStr() => GetTableStr("Knowledge");
        /// <summary>
        /// These keys are prefixed with "Dictionary.", so a dictionary type cannot share a cache
        /// entry with a table of the same name.
        /// </summary>
        public Task<string> GetEngineModelTypeSelectStr() => GetDictionaryStr("EngineModelType");
        public Task<string> GetEvalTargetTypeSelectStr() => GetDictionaryStr("EvalTargetType");
        public Task<string> GetSceneTypeStr() => GetDictionaryStr("SceneType");
        public Task<string> GetBehaviorScoreTypeStr() => GetDictionaryStr("BehaviorScoreType");
        public Task<string> GetBehaviorNonEvolutionTypeStr() => GetDictionaryStr("BehaviorNonEvolutionType");
        public Task<string> GetGuideTypeSelectStr() => GetDictionaryStr("GuideType");
        public Task<string> GetResourceTypeStr() => GetDictionaryStr("ResourceType");

        /// <summary>The plans as a tree: each child follows its parent, indented one step deeper.</summary>
        public Task<string> GetPlanTreeSelectStr()
        {
            return Cached("Plan", connection =>
            {
                // All plans are loaded once, and the recursion below filters that list in memory.
                var plans = connection.Query<(string Id, string Name, string ParentId)>(
                    "SELECT \"Id\", \"Name\", \"ParentId\" FROM \"Plan\" ORDER BY \"Id\"").ToList();
                var options = new StringBuilder();
                // With rows (1,A,null), (2,B,1), (3,C,2) and (4,D,null), the output is A, then B
                // with one indent, then C with two, then D. Siblings keep their Id order. Only
                // rows with a null ParentId are roots. A row whose chain of parents never reaches
                // a root never appears, which also stops a cycle from recursing forever.
                void AddChildren(string parentId, int depth)
                {
                    foreach (var plan in plans.Where(p => p.ParentId == parentId))
                    {
                        options.Append(Option(plan.Id, plan.Name, depth));
                        AddChildren(plan.Id, depth + 1);
                    }
                }
                AddChildren(null, 0);
                return options.ToString();
            });
        }

        private Task<string> GetTableStr(string table)
        {
            return Cached(table, connection => Options(connection.Query<(string, string)>(
                $"SELECT \"Id\", \"Name\" FROM \"{table}\" ORDER BY \"Id\"")));
        }

        private Task<string> GetDictionaryStr(string dictType)
        {
            // The type is passed as the parameter @dictType, and the option value comes from the
            // "Value" column rather than the Id.
            return Cached("Dictionary." + dictType, connection => Options(connection.Query<(string, string)>(
                "SELECT \"Value\", \"Name\" FROM \"SysDictionary\" WHERE \"DictType\" = @dictType ORDER BY \"Id\"",
                new { dictType })));
        }

        /// <summary>Completes synchronously: Mono's System.Web loses the request on another thread.</summary>
        private Task<string> Cached(string key, Func<IDbConnection, string> build)
        {
            // The factory runs only when the key is missing. Two concurrent misses can both build,
            // and the cache keeps one result. An empty list is cached as an empty string.
            return Task.FromResult((string)_cacheManager.GetCache(CacheName).Get(key, k =>
            {
                // The connection is not opened here; Dapper opens a closed connection for the
                // query and closes it afterwards, and the using block disposes it.
                using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Default"].ConnectionString))
                {
                    return build(connection);
                }
            }));
        }

        private static string Options(IEnumerable<(string Value, string Text)> items)
        {
            // Options are joined with no separator; ("1","Alpha") gives <option
            // value="1">Alpha</option>.
            return string.Concat(items.Select(i => Option(i.Value, i.Text, 0)));
        }

        private static string Option(string value, string text, int depth)
        {
            // Depth 2 gives four &nbsp; entities. The indent is left as raw HTML, while the value
            // is attribute-encoded and the text is HTML-encoded, so "A&B" shows as A&amp;B.
            var indent = string.Concat(Enumerable.Repeat("&nbsp;&nbsp;", depth));
            return $"<option value=\"{HttpUtility.HtmlAttributeEncode(value)}\">{indent}{HttpUtility.HtmlEncode(text)}</option>";
        }
    }
}
