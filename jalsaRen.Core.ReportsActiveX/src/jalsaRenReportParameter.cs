using System;

namespace jalsaRen.Core.ReportsActiveX
{
    /// <summary>
    /// Параметр для передачи в отчет для фильтрации он - может быть любым
    /// </summary>
    public class jalsaRenReportParameter
    {
        string _name;
        /// <summary>
        /// Имя
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Возвращает или задает значение параметра, для выборки в отчет
        /// </summary>
        object _value;
        public object Value
        {
            get
            { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Определяет, может ли отчет отображаться без заполнения параметра.
        /// </summary>
        bool _nullable;
        public bool Nullable
        {
            get { return _nullable; }
            set { _nullable = value; }
        }


        /// <summary>
        /// Identity is the name alone: Value, Nullable and Entered are ignored, so two parameters
        /// with the same name are equal even if their values differ. Two parameters with null names
        /// are also equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            jalsaRenReportParameter other = obj as jalsaRenReportParameter;
            return other != null && Name == other.Name;
        }
        /// <summary>
        /// Shows the value rather than the name, and returns null when no value is set.
        /// </summary>
        public override string ToString()
        {
            return Value == null ? null : Value.ToString();
        }
            
        /// <summary>
        /// Hashes only Name to stay consistent with Equals; a null name hashes to 0. Renaming a
        /// parameter while it sits in a hash set or dictionary leaves it filed under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public jalsaRenReportParameter() { }

        public jalsaRenReportParameter(string name)
        {
            Name = name;
        }

        bool _entered;
        public bool Entered
        {
            get { return _entered; }
            set { _entered = value; }
        }
    }
}
