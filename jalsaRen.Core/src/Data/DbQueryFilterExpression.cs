/*
 * Pairs a filter expression string with the query parameters it uses, and keeps both unchanged
 * after construction. The Serializable attribute lets instances go through .NET serialization.
 */
using System;
using System.Collections.Generic;


namespace jalsaRen.Core.Data
{
    [Serializable]
    public class DbQueryFilterExpression
    {
        public string FilterExpression { get; private set; }

        public IEnumerable<DbQueryParameter> QueryParamters { get; private set; }

        /// <summary>
        /// Passes an empty parameter array, so QueryParamters is never null even when no parameters
        /// are given.
        /// </summary>
        public DbQueryFilterExpression(string filterExpression) :
            this(filterExpression, new DbQueryParameter[0])
        {
            
        }

        public DbQueryFilterExpression(string filterExpression, IEnumerable<DbQueryParameter> queryParamters)
        {
            // An empty expression is rejected with ArgumentNullException in the same way as a null
            // one.
            if(string.IsNullOrEmpty(filterExpression))
                throw new ArgumentNullException("filterExpression");
            if(queryParamters == null)
                throw new ArgumentNullException("queryParamters");

            FilterExpression = filterExpression;
            QueryParamters = queryParamters;
        }
    }
}
