using System;
using System.Windows;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Holds exactly one of a WPF or a Windows Forms data object. Each constructor sets one and
    /// leaves the other null, and every call goes to the one supplied.
    /// </summary>
    public class DataObjectWrapper
    {
        private readonly IDataObject wpfDataObject;
        private readonly System.Windows.Forms.IDataObject formsDataObject;

        public DataObjectWrapper(IDataObject dataObject)
        {
            // Null is rejected, so a wrapper always has an object to delegate to.
            if (dataObject == null)
                throw new ArgumentNullException("dataObject");

            wpfDataObject = dataObject;
        }

        public DataObjectWrapper(System.Windows.Forms.IDataObject dataObject)
        {
            if (dataObject == null)
                throw new ArgumentNullException("dataObject");

            formsDataObject = dataObject;
        }

        public object DataObject
        {
            // Returns whichever object was supplied, for callers that need the native type.
            get { return wpfDataObject ?? (object)formsDataObject; }
        }

        /// <summary>
        /// Retrieves the data associated with a specific format.
        /// </summary>
        public object GetData(string format)
        {
            // A null Forms object means the WPF one was supplied.
            if (formsDataObject == null)
                return wpfDataObject.GetData(format);
            return formsDataObject.GetData(format);
        }

        /// <summary>
        /// Retrieves the data that is associated with the specified data format.
        /// </summary>
        public object GetData(Type format)
        {
            if (formsDataObject == null)
                return wpfDataObject.GetData(format);
            return formsDataObject.GetData(format);
        }

        /// <summary>
        /// Retrieves the associated data in the specified format and
        /// indicates whether the data should be converted to the specified format.
        /// </summary>
        public object GetData(string format, bool autoConvert)
        {
            // With autoConvert false, only data stored in that exact format is returned, with no
            // conversion.
            if (formsDataObject == null)
                return wpfDataObject.GetData(format, autoConvert);
            return formsDataObject.GetData(format, autoConvert);
        }

        /// <summary>
        /// Determines whether data stored in this instance is associated with,
        /// or can be converted to, the specified format.
        /// </summary>
        public bool GetDataPresent(string format)
        {
            if (formsDataObject == null)
                return wpfDataObject.GetDataPresent(format);
            return formsDataObject.GetDataPresent(format);
        }

        /// <summary>
        /// Determines whether the data stored in this instance is associated
        /// with, or can be converted to, the specified Type.
        /// </summary>
        public bool GetDataPresent(Type format)
        {
            if (formsDataObject == null)
                return wpfDataObject.GetDataPresent(format);
            return formsDataObject.GetDataPresent(format);
        }

        /// <summary>
        /// Determines whether the data stored in this instance is associated
        /// with, or can be converted to, the specified format; and specifies
        /// whether to determine if the instance can be converted to the specified format.
        /// </summary>
        public bool GetDataPresent(string format, bool autoConvert)
        {
            // With autoConvert false, only formats actually stored count as present.
            if (formsDataObject == null)
                return wpfDataObject.GetDataPresent(format, autoConvert);
            return formsDataObject.GetDataPresent(format, autoConvert);
        }
    }
}
