/*
 * Keeps an ordered list of strings in user settings under one path, one setting per item, named by
 * the prefix plus its zero-based index. Reload reads the list back, Save writes it out, and
 * AddValue appends one item and stores it at once.
 */
using System.Collections.Generic;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Core
{
    public class RegisterList
    {
        private string _path;
        private string _namePrefix;
        private List<string> _values;
        /// <summary>
        /// Index that the next AddValue writes to; it equals the number of values known to be
        /// stored.
        /// </summary>
        private int _savedValues;

        public string Path
        {
            get { return _path; }
        }

        public string NamePrefix
        {
            get { return _namePrefix; }
        }

        public List<string> Values
        {
            get { return _values; }
        }

        public RegisterList(string path, string namePrefix)
        {
            _path = path;
            _namePrefix = namePrefix;
            _savedValues = -1;
            // Reload replaces the -1 set above, so after construction the counter matches the
            // loaded count.
            Reload();
        }

        public void Save()
        {
            // Items are written at their list index. Entries stored by earlier saves at indices at
            // or above Count are left in place, and Reload will read them back.
            for (int i = 0; i < _values.Count; i++) {
                ApplicationSettings.SaveUserSetting(_path, _namePrefix + i, _values[i], false);
            }
            _savedValues = _values.Count;
        }

        public void Reload()
        {
            _values = new List<string>();
            string val = string.Empty;
            int i = -1;
            // Reads prefix0, prefix1 and so on until the first missing setting. With prefix
            // "Recent" and stored settings Recent0, Recent1 and Recent3, only two values load,
            // because Recent2 is absent.
            do {
                i++;
                val = ApplicationSettings.GetUserSetting(_path, NamePrefix + i, null, false) as string;
                if (val != null)
                {
                    _values.Add(val);
                }
            } while (val != null);
            _savedValues = _values.Count;
        }
        
        public void AddValue(string value)
        {
            if (_values == null)
            {
                _values = new List<string>();
            }
            _values.Add(value);
            // Writes only the new item, at _savedValues rather than at Count, then advances the
            // counter.
            ApplicationSettings.SaveUserSetting(Path, NamePrefix + _savedValues, value, false);
            _savedValues++;
        }
    }
}
