/*
 * Loads a named SQL text from the assembly's string resources and applies each registered
 * substitution to it, so replacements must be added before Load.
 */
using System.Collections.Generic;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.MSSQLDataInterface
{
    // 資料庫設定指令
    public class SqlResourceLoader
    {
        public string Load(string resourceName)
        {
            var result = _stringResourceManager.LoadResource("jalsaRen.Core.MSSQLDataInterface.Sql", resourceName);
            foreach (var kv in replacements)
            {
                // Each replacement runs on the previous one's output, so overlapping names can
                // interact.
                result = result.Replace(kv.Key,kv.Value);
            }

            return result;
        }

        public void AddReplacement(string name, string value)
        {
            // Adding the same name twice throws ArgumentException.
            replacements.Add(name,value);
        }

        /// <summary>
        /// Static, so all loader instances share one resource cache.
        /// </summary>
        private static readonly StringCachedResourceManager _stringResourceManager = new StringCachedResourceManager(typeof(SqlResourceLoader).Assembly);
        readonly Dictionary<string, string> replacements = new Dictionary<string, string>();
    }
}
