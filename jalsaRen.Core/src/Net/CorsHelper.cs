/*
 * Keeps a per-instance set of allowed CORS origins, preloaded with four fixed origins and
 * extendable through AllowOrigin. Adding the wildcard * makes IsAllowedOrigin accept any non-empty
 * origin.
 */
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.Net
{
    public class CorsHelper
    {
        private const string ALLOW_ALL_ORIGINS = "*";

        /// <summary>
        /// The default string comparer is ordinal and case-sensitive, so an origin that differs
        /// only in letter case does not match.
        /// </summary>
        private readonly HashSet<String> allowedOrigins = new HashSet<String> {
            "https://open.crm.example",
            "https://login.crm.example",
            "https://outlook.crm.example",
            "https://signup-v2.crm.example"
        };

        public void AllowOrigin(string origin)
        {
            if (string.IsNullOrEmpty(origin)) {
                throw new ArgumentNullException(nameof(origin));
            }

            allowedOrigins.Add(origin);
        }

        public bool IsAllowedOrigin(string origin)
        {
            if (string.IsNullOrEmpty(origin)) {
                throw new ArgumentNullException(nameof(origin));
            }

            // The wildcard is checked first, so once * has been added the specific entries no
            // longer matter.
            if (allowedOrigins.Contains(ALLOW_ALL_ORIGINS)) {
                return true;
            }

            if (!string.IsNullOrEmpty(origin) && allowedOrigins.Contains(origin)) {
                return true;
            }

            return false;
        }
    }
}
