using System;
using Microsoft.Win32;

namespace jalsaRen.Core
{
    /// <summary>
    /// Класс, который работает с настройками реестра
    /// </summary>
    /// <remarks>
    ///  Настройки пользователя хранятся в HKEY_CURRENT_USER, общие настройки - в HKEY_LOCAL_MACHINE.
    /// </remarks>
    public static class RegistrySettings
    {
        /// <summary>
        ///  Путь к ключу реестра клиента.
        /// </summary>
        public const string REGISTRY_KEY = "Software\\Memos\\jalsaRen Outlook Client";

        /// <summary>
        /// Путь к реестру администрирования.
        /// </summary>
        public const string REGISTRY_KEY_ADMINISTRATION = @"Software\Memos\jalsaRenAdministration";

        /// <summary>
        /// Путь к реестру раскладок.
        /// </summary>
        public const string REGISTRY_KEY_LAYOUTS = @"Software\Memos\jalsaRen Outlook Client\Layouts";

        /// <summary>
        /// Путь диалогов реестра.
        /// </summary>
        public const string REGISTRY_KEY_WINDOW_DIALOGS = @"Software\Memos\jalsaRen Outlook Client\Layouts\Dialog";

        /// <summary>
        /// Путь для сохранения настроек реестра.
        /// </summary>
        public const string REGISTRY_KEY_SETTINGS = @"Software\Memos\jalsaRen Outlook Client\jalsaRenSettings";

        /// <summary>
        /// Пути для сохранения реестра отчетов.
        /// </summary>
        public const string REGISTRY_KEY_REPORTS = @"Software\Memos\jalsaRen Outlook Client\Layouts\jalsaRenReports";

        /// <summary>
        ///  Получение полного пути.
        /// </summary>
        /// <param name="subkey">Подключ.</param>
        /// <returns> Полный путь.</returns>
        public static string GetFullRegistryKey(string subkey)
        {
            if (string.IsNullOrEmpty(subkey))
            {
                throw new ArgumentNullException("subkey");
            }

            // Joins with exactly one backslash whichever side already has one; e.g. "Layouts" and
            // "\Layouts" both give "…Client\Layouts".
            string regCommand = REGISTRY_KEY;
            if (!regCommand.EndsWith("\\") && !subkey.StartsWith("\\"))
            {
                regCommand = regCommand + "\\" + subkey;
            }
            else
            {
                if (regCommand.EndsWith("\\") && subkey.StartsWith("\\"))
                {
                    regCommand = regCommand + subkey.Substring(1);
                }
                else
                {
                    regCommand = regCommand + subkey;
                }
            }

            return regCommand;
        }

        /// <summary>
        ///  Получение DWORD значения в HKEY_LOCAL_MACHINE. DWORD - тип, 32-битное содержимое.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">Значение, если в HKLM подходящего значения не найдётся.</param>
        /// <param name="path">Пути к реестру.</param>
        /// <returns> Полученное значение.</returns>
        public static int GetDWordSetting(string settingName, int defaultValue, string path = REGISTRY_KEY)
        {
            // A stored value of a different kind throws instead of falling back to the default.
            return Convert.ToInt32(
                GetRegistrySetting(
                    Registry.LocalMachine, path, defaultValue, settingName, false, RegistryValueKind.DWord));
        }

        /// <summary>
        ///  Получение QWORD значения в HKEY_LOCAL_MACHINE. QWORD - тип, 64-битное содержимое.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">Значение, если в HKLM подходящего значения не найдётся.</param>
        /// <param name="path">Пути к реестру.</param>
        /// <returns> Полученное значение.</returns>
        public static long GetQWordSetting(string settingName, long defaultValue, string path = REGISTRY_KEY)
        {
            return Convert.ToInt64(GetRegistrySetting(Registry.LocalMachine, path, defaultValue, settingName, false, RegistryValueKind.QWord));
        }

        /// <summary>
        ///  Получение строки значения в HKEY_LOCAL_MACHINE.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">Значение, если в HKLM подходящего значения не найдётся.</param>
        /// <param name="path">Путь к реестру.</param>
        /// <param name="decrypt">Расшифровать строку или нет.</param>
        /// <returns></returns>
        public static string GetStringSetting(string settingName, string defaultValue, string path = REGISTRY_KEY, bool decrypt = false)
        {
            return (string)GetRegistrySetting(Registry.LocalMachine, path, defaultValue, settingName, decrypt, RegistryValueKind.String);
        }

        /// <summary>
        ///  Получение массива значений в HKEY_LOCAL_MACHINE.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">
        /// Значения, возвращавшиеся если в HKLM ничего не найдено.
        /// </param>
        /// <param name="path">Пути к реестру.</param>
        /// <returns></returns>
        public static string[] GetMultiStringSetting(string settingName, string[] defaultValue, string path = REGISTRY_KEY)
        {
            // The "as" cast returns null rather than throwing if the result is not a string array.
            return GetRegistrySetting(Registry.LocalMachine, path, defaultValue, settingName, false, RegistryValueKind.MultiString) as string[];
        }

        /// <summary>
        ///  Получение DWORD значения в HKEY_CURRENT_USER.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="path">Путь к значению.</param>
        /// <returns>int?.</returns>
        public static int? GetNullableDWordUserSetting(string settingName, string path = REGISTRY_KEY)
        {
            object result = GetRegistrySetting(Registry.CurrentUser, path, null, settingName, false, RegistryValueKind.DWord);

            if (result != null)
            {
                return Convert.ToInt32(result);
            }

            return null;
        }

        /// <summary>
        ///  Получение DWORD значения в HKEY_CURRENT_USER.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">Значение, если в HKCU подходящего значения не найдётся.</param>
        /// <param name="path">Пути к реестру.</param>
        /// <returns> Полученное значение.</returns>
        public static int GetDWordUserSetting(string settingName, int defaultValue, string path = REGISTRY_KEY)
        {
            return Convert.ToInt32(
                GetRegistrySetting(
                    Registry.CurrentUser, path, defaultValue, settingName, false, RegistryValueKind.DWord));
        }

        /// <summary>
        ///  Получение QWORD значения в HKEY_CURRENT_USER. QWORD - тип, 64-битное содержимое.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="path">Пути к реестру.</param>
        /// <returns>Возвращает значение.</returns>
        public static long? GetNullableQWordUserSetting(string settingName, string path = REGISTRY_KEY)
        {
            object result = GetRegistrySetting(Registry.CurrentUser, path, null, settingName, false, RegistryValueKind.QWord);

            if (result != null)
            {
                return Convert.ToInt64(result);
            }

            return null;
        }

        /// <summary>
        ///  Получение QWORD значения в HKEY_CURRENT_USER. QWORD - тип, 64-битное содержимое.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">Значение, если в HKCU подходящего значения не найдётся.</param>
        /// <param name="path">Пути к реестру.</param>
        /// <returns> Полученное значение.</returns>
        public static long GetQWordUserSetting(string settingName, long defaultValue, string path = REGISTRY_KEY)
        {
            return Convert.ToInt64(GetRegistrySetting(Registry.CurrentUser, path, defaultValue, settingName, false, RegistryValueKind.QWord));
        }

        /// <summary>
        ///  Получение строки значения в HKEY_CURRENT_USER.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">Значение, если в HKCU подходящего значения не найдётся.</param>
        /// <param name="path">Пути к реестру.</param>
        /// <param name="decrypt">Расшифровать строку или нет.</param>
        /// <returns> Полученное значение.</returns>
        public static string GetStringUserSetting(string settingName, string defaultValue, string path = REGISTRY_KEY, bool decrypt = false)
        {
            return (string)GetRegistrySetting(Registry.CurrentUser, path, defaultValue, settingName, decrypt, RegistryValueKind.String);
        }

        /// <summary>
        ///  Получение массива значений в HKEY_CURRENT_USER.
        /// </summary>
        /// <param name="settingName">Какое значение нам нужно.</param>
        /// <param name="defaultValue">Значения, возвращавшиеся если в HKCU ничего не найдено.</param>
        /// <param name="path">Пути к реестру.</param>
        /// <returns> Полученное значение.</returns>
        public static string[] GetMultiStringUserSetting(string settingName, string[] defaultValue, string path = REGISTRY_KEY)
        {
            return (string[])GetRegistrySetting(Registry.CurrentUser, path, defaultValue, settingName, false, RegistryValueKind.MultiString);
        }

        /// <summary>
        ///  Получение реестра пользователя.
        /// </summary>
        /// <returns> Ключ реестра пользователя.</returns>
        public static RegistryKey GetUserRegistryKey()
        {
            // Returns null when the client key does not exist; the caller owns the key and must
            // dispose it.
            return Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, true);
        }

        /// <summary>
        ///  Получение раскладок пользователя.
        /// </summary>
        /// <returns> Возвращает ключ раскладок пользователя.</returns>
        public static RegistryKey GetUserLayoutsRegistryKey()
        {
            // A missing client key is created together with the layouts key; the parent key
            // opened here is never disposed.
            RegistryKey key = GetUserRegistryKey()?.OpenSubKey("jalsaRenLayouts", true);
            if (key == null)
            {
                return CreateUserLayoutsRegistryKey();
            }

            return key;
        }

        /// <summary>
        ///  Создание раскладок пользователя.
        /// </summary>
        /// <returns> Возвращает ключ раскладок пользователя.</returns>
        public static RegistryKey CreateUserLayoutsRegistryKey()
        {
            return Registry.CurrentUser.CreateSubKey(GetFullRegistryKey("jalsaRenLayouts"));
        }

        private static object GetRegistrySetting(RegistryKey globalKey, string path, object defaultValue, string settingName, bool decrypt, RegistryValueKind registryValueKind)
        {
            // Unknown is rejected because the kind is used to check the stored value's type.
            if (registryValueKind == RegistryValueKind.Unknown)
            {
                throw new ArgumentException("Error: Value of registryValueKind cannot be RegistryValueKind.Unknown");
            }

            try
            {
                using (RegistryKey key = globalKey.OpenSubKey(path, false))
                {
                    // A missing key, a missing value, a failed decrypt and an empty string all
                    // give the default value.
                    if (key == null)
                    {
                        return defaultValue;
                    }

                    object result = key.GetValue(settingName);

                    if (result != null)
                    {
                        RegistryValueKind actualRegistryValueKind = key.GetValueKind(settingName);
                        // A value of another kind is an error rather than a reason to use the
                        // default, and the outer catch wraps it.
                        if (registryValueKind != actualRegistryValueKind)
                        {
                            throw new ArgumentException(string.Format("Error: Value of '{0}' should be '{1}' and is '{2}' registry kind.", settingName, registryValueKind, actualRegistryValueKind));
                        }

                        if (decrypt)
                        {
                            try
                            {
                                result = Security.Decrypt((string)result);
                            }
                            catch
                            {
                                result = null;
                            }
                        }
                    }

                    if ((result == null) || (((result is string) && string.IsNullOrEmpty((string)result))))
                    {
                        result = defaultValue;
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the kind mismatch above, reaches callers wrapped in a
                // plain Exception.
                throw new Exception("Cannot read the setting " + settingName + " from the registry", ex);
            }
        }

        /// <summary>
        ///  Проверка, есть ли настройка пользователя.
        /// </summary>
        /// <param name="settingName">Имя настроек.</param>
        /// <returns> True, если настройка пользователя существует.</returns>
        public static bool IsUserSetting(string settingName)
        {
            return IsUserSetting(REGISTRY_KEY, settingName);
        }

        /// <summary>
        ///  Проверка, есть ли настройка пользователя.
        /// </summary>
        /// <param name="path">Путь.</param>
        /// <param name="settingName">Имя настроек.</param>
        /// <returns> True, если настройка пользователя существует.</returns>
        public static bool IsUserSetting(string path, string settingName)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, false))
                {
                    if (key == null)
                    {
                        return false;
                    }

                    // A value that exists but is an empty string still counts as present.
                    if (key.GetValue(settingName) == null)
                    {
                        return false;
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot read the setting " + settingName + " from the registry.", ex);
            }
        }

        /// <summary>
        ///  Сохранение настроек в локальной машине.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        public static void SaveSetting(string settingName, int? settingValue, string path = REGISTRY_KEY)
        {
            SaveRegistrySetting(Registry.LocalMachine, path, false, settingValue, settingName, RegistryValueKind.DWord);
        }

        /// <summary>
        ///  Сохранение настроек в локальной машине.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        public static void SaveSetting(string settingName, long? settingValue, string path = REGISTRY_KEY)
        {
            SaveRegistrySetting(Registry.LocalMachine, path, false, settingValue, settingName, RegistryValueKind.QWord);
        }

        /// <summary>
        ///  Сохранение настроек в локальной машине.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        /// <param name="encrypt">Зашифровать значение или нет.</param>
        public static void SaveSetting(string settingName, string settingValue, string path = REGISTRY_KEY, bool encrypt = false)
        {
            SaveRegistrySetting(Registry.LocalMachine, path, encrypt, settingValue, settingName, RegistryValueKind.String);
        }

        /// <summary>
        ///  Сохранение настроек в локальной машине.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        public static void SaveSetting(string settingName, string[] settingValue, string path = REGISTRY_KEY)
        {
            SaveRegistrySetting(Registry.LocalMachine, path, false, settingValue, settingName, RegistryValueKind.MultiString);
        }

        /// <summary>
        ///  Сохранение настроек пользователя.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        public static void SaveUserSetting(string settingName, int? settingValue, string path = REGISTRY_KEY)
        {
            SaveRegistrySetting(Registry.CurrentUser, path, false, settingValue, settingName, RegistryValueKind.DWord);
        }

        /// <summary>
        ///  Сохранение настроек пользователя.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        public static void SaveUserSetting(string settingName, long? settingValue, string path = REGISTRY_KEY)
        {
            SaveRegistrySetting(Registry.CurrentUser, path, false, settingValue, settingName, RegistryValueKind.QWord);
        }

        /// <summary>
        ///  Сохранение настроек пользователя.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        /// <param name="encrypt">Зашифровать значение или нет.</param>
        public static void SaveUserSetting(string settingName, string settingValue, string path = REGISTRY_KEY, bool encrypt = false)
        {
            SaveRegistrySetting(Registry.CurrentUser, path, encrypt, settingValue, settingName, RegistryValueKind.String);
        }

        /// <summary>
        ///  Сохранение настроек пользователя.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        /// <param name="settingValue">Значение для сохранения.</param>
        /// <param name="path">Путь к значению.</param>
        public static void SaveUserSetting(string settingName, string[] settingValue, string path = REGISTRY_KEY)
        {
            SaveRegistrySetting(Registry.CurrentUser, path, false, settingValue, settingName, RegistryValueKind.MultiString);
        }

        private static void SaveRegistrySetting(RegistryKey globalKey, string path, bool encrypt, object settingValue, string settingName, RegistryValueKind registryValueKind)
        {
            if (registryValueKind == RegistryValueKind.Unknown)
            {
                throw new ArgumentException("Error: Value of registryValueKind cannot be RegistryValueKind.Unknown");
            }

            try
            {
                // CreateSubKey opens or creates the key for writing; under HKLM this needs write
                // rights to the machine hive.
                using (RegistryKey key = globalKey.CreateSubKey(path))
                {
                    if (encrypt)
                    {
                        // A null value is handed to Encrypt as null; what it returns decides
                        // whether the value is then deleted or stored.
                        settingValue = Security.Encrypt(settingValue != null ? settingValue.ToString() : null);
                    }

                    // Refuses to overwrite an existing value of a different kind, so changing a
                    // setting's type needs the old value removed first.
                    if (key.GetValue(settingName) != null)
                    {
                        RegistryValueKind actualRegistryValueKind = key.GetValueKind(settingName);
                        if (actualRegistryValueKind != registryValueKind)
                        {
                            throw new ArgumentException(string.Format("Error: Value of '{0}' should be '{1}' and is '{2}' registry kind.", settingName, registryValueKind, actualRegistryValueKind));
                        }
                    }

                    // Writing null deletes the value, so later reads return the default.
                    if (settingValue == null)
                    {
                        key.DeleteValue(settingName, false);
                    }
                    else
                    {
                        key.SetValue(settingName, settingValue, registryValueKind);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot save the setting '" + settingName + "' to the registry", ex);
            }
        }

        /// <summary>
        ///  Удаление настроек пользователя.
        /// </summary>
        /// <param name="settingName">Имя значения.</param>
        public static void RemoveUserSetting(string settingName)
        {
            RemoveRegistryValue(Registry.CurrentUser, REGISTRY_KEY, settingName);
        }

        /// <summary>
        ///  Удаление значения настроек пользователя
        /// </summary>
        /// <param name="path">Путь к значению.</param>
        /// <param name="settingName">Имя значения.</param>
        public static void RemoveUserSetting(string path, string settingName)
        {
            RemoveRegistryValue(Registry.CurrentUser, path, settingName);
        }

        private static void RemoveRegistryValue(RegistryKey globalKey, string path, string settingName)
        {
            try
            {
                using (RegistryKey key = globalKey.OpenSubKey(path, true))
                {
                    // A missing key or value is silently ignored; only an actual delete failure
                    // throws.
                    if (key?.GetValue(settingName) != null)
                    {
                        key.DeleteValue(settingName);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot remove setting '" + settingName + "' from the registry", ex);
            }
        }
    }
}
