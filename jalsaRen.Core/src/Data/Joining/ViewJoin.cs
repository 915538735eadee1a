/*
 * Describes a join to a database view by its name and ON clause. The parameterized constructor
 * rejects null or empty values, while the parameterless one leaves both null.
 */
using System;

namespace jalsaRen.Core.Data.Joining
{
    [Serializable()]
    public sealed class ViewJoin : JoinedObject
    {
        public string ViewName { get; set; }

        public string JoinOnClause { get; set; }

        public ViewJoin()
        {
        }

        public ViewJoin(string viewName, string joinOnClause)
        {
            if (String.IsNullOrEmpty(viewName))
            {
                throw new ArgumentNullException("viewName");
            }

            if (string.IsNullOrEmpty(joinOnClause))
            {
                throw new ArgumentNullException("joinOnClause");
            }

            this.ViewName = viewName;
            this.JoinOnClause = joinOnClause;
        }
    }
}
