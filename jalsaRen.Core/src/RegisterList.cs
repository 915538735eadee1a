using System.Collections.Generic;

namespace jalsaRen.Core
{
    /// <summary>
    /// Список значений, хранимый в реестре
    /// </summary>
    public class RegisterList
    {
        private string _path;
        private string _namePrefix;
        private List<string> _values;
        /// <summary>
        /// Number of values known to be stored, so the next AddValue writes under the index that
        /// follows; -1 only until Reload runs.
        /// </summary>
        private int _savedValues;

        /// <summary>
        /// Gets the путь папки.
        /// </summary>
        /// <value>
        /// Путь папки.
        /// </value>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Gets the префикс имени.
        /// </summary>
        /// <value>
        /// Префикс имени.
        /// </value>
        public string NamePrefix
        {
            get { return _namePrefix; }
        }

        /// <summary>
        /// Gets the значения.
        /// </summary>
        /// <value>
        /// Значения.
        /// </value>
        public List<string> Values
        {
            get { return _values; }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса RegisterList.
        /// </summary>
        /// <param name="path">Путь. </param>
        /// <param name="namePrefix">Префикс.</param>
        public RegisterList(string path, string namePrefix)
        {
            _path = path;
            _namePrefix = namePrefix;
            _savedValues = -1;
            Reload();
        }

        /// <summary>
        /// Сохранить.
        /// </summary>
        public void Save()
        {
            // Writes entries 0..Count-1; registry entries above Count from a longer earlier list
            // are removed afterwards.
            for (int i = 0; i < _values.Count; i++)
            {
                // A null item deletes its value, which makes Reload stop at that index and drop
                // every item after it.
                RegistrySettings.SaveUserSetting(_namePrefix + i.ToString(), _values[i], _path);
            }

            for (int i = _values.Count; i < _savedValues; i++)
            {
                RegistrySettings.SaveUserSetting(_namePrefix + i.ToString(), (string)null, _path);
            }

            _savedValues = _values.Count;
        }

        /// <summary>
        /// Перезагрузить
        /// </summary>
        public void Reload()
        {
            _values = new List<string>();
            string val = string.Empty;
            int nextValIndex = -1;
            // Reads Prefix0, Prefix1, … until the first missing index; a gap ends the list there.
            do
            {
                nextValIndex++;
                // An empty value is also returned as null (the default), so an empty string ends
                // the list too.
                val = RegistrySettings.GetStringUserSetting(_namePrefix + nextValIndex.ToString(), null, _path);
                if (val != null)
                {
                    _values.Add(val);
                }
            }
            while (val != null);
            _savedValues = _values.Count;
        }

        /// <summary>
        /// Добавить значение
        /// </summary>
        /// <param name="value">Значение.</param>
        public void AddValue(string value)
        {
            if (_values == null)
            {
                _values = new List<string>();
            }

            _values.Add(value);
            // Writes only the new value under the next index, without rewriting earlier ones.
            RegistrySettings.SaveUserSetting(_namePrefix + _savedValues.ToString(), value, _path);
            _savedValues++;
        }
    }
}
