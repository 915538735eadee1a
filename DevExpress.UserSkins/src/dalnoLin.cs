/*
 * Exposes twenty fixed pairs of strings through the read-only properties SkinInfo1 to SkinInfo20,
 * with no shared state and no required call order. Each pair holds a mixed-case name, then that
 * same name lowercased with a period appended. Every getter builds a new array on each read.
 */
#region Using Directives

using DevExpress.UserSkins;

#endregion
namespace DevExpress.UserSkins {
    /// <summary>
    /// Declares no fields, so all data lives in the property getters and every instance returns
    /// identical values.
    /// </summary>
    public class dalnoLin {
        /// <summary>
        /// Empty body, so creating an instance has no side effects.
        /// </summary>
        public dalnoLin() {
        }

        /// <summary>
        /// Index 0 is the mixed-case name and index 1 is its lowercase form ending in a period.
        /// Because each read returns a new array, a caller that overwrites an element does not
        /// change what later reads return.
        /// </summary>
        public string[] SkinInfo1 { get { return new string[] { "jalsaRen-CRM Office 2019 Colorful", "jalsaren-crm office 2019 colorful."}; } }
        public string[] SkinInfo2 { get { return new string[] { "jalsaRen-CRM Office 2010 Black", "jalsaren-crm office 2010 black." }; } }
        public string[] SkinInfo3 { get { return new string[] { "jalsaRen-CRM Office 2016 Colorful", "jalsaren-crm office 2016 colorful." }; } }
        public string[] SkinInfo4 { get { return new string[] { "jalsaRen-CRM Office 2016 Dark", "jalsaren-crm office 2016 dark." }; } }
        public string[] SkinInfo5 { get { return new string[] { "jalsaRen-CRM Office 2013", "jalsaren-crm office 2013." }; } }
        public string[] SkinInfo6 { get { return new string[] { "jalsaRen-CRM Office 2013 Dark Gray", "jalsaren-crm office 2013 dark gray." }; } }
        /// <summary>
        /// The trailing comma inside the initializer adds no element, so this array still has
        /// length two, like the others.
        /// </summary>
        public string[] SkinInfo7 { get { return new string[] { "jalsaRen-CRM Office 2013 Light Gray", "jalsaren-crm office 2013 light gray.", }; } }
        public string[] SkinInfo8 { get { return new string[] { "jalsaRen-CRM Office 2010 Blue", "jalsaren-crm office 2010 blue.", }; } }
        public string[] SkinInfo9 { get { return new string[] { "jalsaRen-CRM Office 2010 Silver", "jalsaren-crm office 2010 silver.", }; } }
        public string[] SkinInfo10 { get { return new string[] { "jalsaRen-CRM Office 2007 Blue", "jalsaren-crm office 2007 blue.", }; } }
        public string[] SkinInfo11 { get { return new string[] { "jalsaRen-CRM Office 2007 Silver", "jalsaren-crm office 2007 silver.", }; } }
        public string[] SkinInfo12 { get { return new string[] { "jalsaRen-CRM Office 2007 Black", "jalsaren-crm office 2007 black.", }; } }
        public string[] SkinInfo13 { get { return new string[] { "jalsaRen-CRM Seven Classic", "jalsaren-crm seven classic.", }; } }
        public string[] SkinInfo14 { get { return new string[] { "jalsaRen-CRM Office 2019 Black", "jalsaren-crm office 2019 black.", }; } }
        public string[] SkinInfo15 { get { return new string[] { "jalsaRen-CRM Office 2019 White", "jalsaren-crm office 2019 white.", }; } }
        public string[] SkinInfo16 { get { return new string[] { "jalsaRen-CRM Office 2019 Dark Gray", "jalsaren-crm office 2019 dark gray.", }; } }
        public string[] SkinInfo17 { get { return new string[] { "jalsaRen-CRM Office Modern White", "jalsaren-crm office modern white.", }; } }
        public string[] SkinInfo18 { get { return new string[] { "jalsaRen-CRM Office Modern Colorful", "jalsaren-crm office modern colorful.", }; } }
        public string[] SkinInfo19 { get { return new string[] { "jalsaRen-CRM Office Modern Black", "jalsaren-crm office modern black.", }; } }
        /// <summary>
        /// Follows the same pattern: index 1 here is "jalsaren-crm office modern dark gray.".
        /// </summary>
        public string[] SkinInfo20 { get { return new string[] { "jalsaRen-CRM Office Modern Dark Gray", "jalsaren-crm office modern dark gray.", }; } }
    }
}
