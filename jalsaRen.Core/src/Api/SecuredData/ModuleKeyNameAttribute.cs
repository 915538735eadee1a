using System;

namespace jalsaRen.Core.Attributes
{
    /// <summary>
    /// Key names of the modules (one per item folder) that module-related data refers to.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ModuleKeyNameAttribute : Attribute
    {
        public const string Companies = "Companies";
        public const string Contacts = "Contacts";
        public const string Leads = "Leads";
        public const string Projects = "Projects";
    }
}
