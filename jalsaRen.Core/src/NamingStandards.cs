using System;
using System.Text;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core
{
    /// <summary>
    ///  Класс методов, которые работают со стандартами именования
    /// </summary>
    public static class NamingStandards
    {
        /// <summary>
        ///  Создает полное имя из имени и, если есть, префикса и суффикса. Если префикс NULL - префикс не добавляется.
        /// </summary>
        /// <param name="itemStore">Хранилище данных.</param>
        /// <param name="firstName">Имя.</param>
        /// <param name="middleName">Отчество.</param>
        /// <param name="lastName">Фамилия.</param>
        /// <param name="prefixIdentifier">GUID префикса, взятый из папки PrefixType. Если не задан - не учитывается.</param>
        /// <param name="suffixIdentifier">GUID суффикса, взятый из папки SuffixType. Если не задан - не учитывается.</param>
        /// <returns>Полное имя.</returns>
        public static string ComposeFullName(IItemStore itemStore, string firstName, string middleName, string lastName, Guid? prefixIdentifier = null, Guid? suffixIdentifier = null)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // Settings are read once per call; the format comes from here even when no prefix or
            // suffix is given.
            var manager = new GlobalSettingsManager(itemStore, null);

            // The enumerations manager is created lazily, and at most once, only when a prefix or
            // suffix identifier is supplied.
            EnumerationsManager CreateEnumerationsManager()
            {
                return new EnumerationsManager(itemStore, false, manager.DefaultLanguage);
            }

            var fullNameFormat = manager.FullNameFormat;
            EnumerationsManager enumsManager = null;

            string prefix = null;
            if (prefixIdentifier.HasValue)
            {
                enumsManager = enumsManager ?? CreateEnumerationsManager();
                prefix = enumsManager.GetEnumValue(prefixIdentifier.Value, "PrefixType");
            }

            string suffix = null;
            if (suffixIdentifier.HasValue)
            {
                enumsManager = enumsManager ?? CreateEnumerationsManager();
                suffix = enumsManager.GetEnumValue(suffixIdentifier.Value, "SuffixType");
            }

            return ComposeFullName(fullNameFormat, prefix, firstName, middleName, lastName, suffix);
        }

        /// <summary>
        ///  Создает полное имя.
        /// </summary>
        /// <remarks>
        /// Создает полное имя по заданному формату
        /// </remarks>
        /// <param name="fullNameFormat">Формат Полного имени.</param>
        /// <param name="prefix">Префикс в виде строки.</param>
        /// <param name="firstName">Имя.</param>
        /// <param name="middleName">Отчество.</param>
        /// <param name="lastName">Фамилия.</param>
        /// <param name="suffix">Суффикс в виде строки.</param>
        /// <returns> Полное имя.</returns>
        public static string ComposeFullName(string fullNameFormat, string prefix, string firstName, string middleName, string lastName, string suffix)
        {
            // fullNameFormat must not be null, since Split is called on it directly.
            var result = new StringBuilder();

            // The format is split on ']' so each piece holds literal text followed by "[Name";
            // e.g. "[LastName] [FirstName]" gives "[LastName", " [FirstName" and a trailing empty
            // piece.
            var parts = fullNameFormat.Split(new[] { ']' });
            foreach (var p in parts)
            {
                // Empty pieces come from a trailing ']' or from "]]" and carry no field, so they
                // are skipped.
                if (string.IsNullOrEmpty(p))
                {
                    continue;
                }

                string value = null;
                // A piece with no '[' leaves value null, so its literal text is never written out.
                int nameStart = p.IndexOf('[');
                if (nameStart >= 0)
                {
                    // Everything after the first '[' is taken as the field name, so any text after
                    // the name (or a second '[') makes the name unknown and throws below.
                    string name = p.Substring(nameStart + 1);
                    switch (name)
                    {
                        case "Prefix":
                            value = prefix;
                            break;
                        case "Suffix":
                            value = suffix;
                            break;
                        case "FirstName":
                            value = firstName;
                            break;
                        case "MiddleName":
                            value = middleName;
                            break;
                        case "LastName":
                            value = lastName;
                            break;
                        default:
                            // An unknown field name makes the whole call fail rather than being
                            // skipped, so a bad format from settings breaks every name built with
                            // it.
                            throw new NotImplementedException("'" + name + "' field value is not defined");
                    }
                }

                // Empty or null parts are dropped together with the separator written before them,
                // so a missing middle name leaves no double space.
                if (!string.IsNullOrEmpty(value))
                {
                    // The leading separator of the first field that is written is dropped, so the
                    // result never starts with separator text; e.g. with no prefix, "[Prefix]
                    // [FirstName]" gives "John" rather than " John".
                    if (result.Length > 0)
                    {
                        // Appends only the literal text before '['; nameStart is always at least 0
                        // here because value can only be set when '[' was found.
                        result.Append(p, 0, nameStart);
                    }

                    result.Append(value);
                }
            }

            return result.ToString();
        }

        /// <summary>
        ///  Создает полное имя из имени и, если есть, префикса и суффикса. Если префикс NULL - префикс не добавляется.
        /// </summary>
        /// <param name="itemStore">Хранилище данных.</param>
        /// <param name="userOrContactItem">Пользователь или Контакт.</param>
        /// <returns>Полное имя.</returns>
        public static string ComposeFullName(IItemStore itemStore, IDataItem userOrContactItem)
        {
            if (userOrContactItem == null)
            {
                throw new ArgumentNullException("userOrContactItem");
            }

            // Only items from the "Contacts" or "Users" folders carry the name fields read below;
            // any other folder is rejected before the store is touched.
            bool isContactOrUserFolder = userOrContactItem.FolderName == "Contacts" || userOrContactItem.FolderName == "Users";
            if (!isContactOrUserFolder)
            {
                throw new InvalidOperationException("FolderName has to be Contact or User");
            }

            return ComposeFullName(
                        itemStore,
                        userOrContactItem.GetString("FirstName"),
                        userOrContactItem.GetString("MiddleName"),
                        userOrContactItem.GetString("LastName"),
                        userOrContactItem.GetGuid("PrefixEn"),
                        userOrContactItem.GetGuid("SuffixEn"));
        }

        /// <summary>
        ///  Получение имени контакта из email.
        /// </summary>
        /// <param name="emailAddress">Адрес email, имя пользователя из которого и является именем контакта.</param>
        /// <returns>Имя пользователя с email адреса.</returns>
        public static string GetContactNameFromEmail(string emailAddress)
        {
            if (String.IsNullOrEmpty(emailAddress))
            {
                return String.Empty;
            }

            int atIndex = emailAddress.IndexOf('@');
            // Without '@' the whole string is treated as the local part.
            string contactName = atIndex >= 0 ? emailAddress.Remove(atIndex) : emailAddress;
            contactName = contactName.Replace('.', ' ');
            // Dots and underscores become word breaks, and Trim drops any that sit at either end.
            contactName = contactName.Replace('_', ' ').Trim();

            var sb = new StringBuilder();
            bool firstLetter = true;
            for (int i = 0; i < contactName.Length; i++)
            {
                var c = contactName[i].ToString();
                if (firstLetter)
                {
                    c = c.ToUpper();
                    firstLetter = false;
                }

                if (contactName[i] == ' ')
                {
                    firstLetter = true;
                }

                sb.Append(c);
            }

            contactName = sb.ToString();
            return contactName;
        }

        /// <summary>
        ///  Получение названия компании из email.
        /// </summary>
        /// <param name="emailAddress">Адрес email, имя домена из которого и является названием предприятия.</param>
        /// <returns>Имя домена с email адреса.</returns>
        public static string GetCompanyNameFromEmail(string emailAddress)
        {
            if (String.IsNullOrEmpty(emailAddress))
            {
                return String.Empty;
            }

            // When there is no '@', IndexOf gives -1, so nothing is removed and the whole string
            // is treated as the domain.
            string companyName = emailAddress.Remove(0, emailAddress.IndexOf('@') + 1);
            int lastIndexOfTry = companyName.LastIndexOf('.');
            if (lastIndexOfTry < 0)
            {
                return String.Empty;
            }

            companyName = companyName.Remove(lastIndexOfTry);
            // If the text before the last dot is empty (e.g. "a@.com"), indexing [0] throws here.
            companyName = companyName[0].ToString().ToUpper() + companyName.Remove(0, 1);
            return companyName;
        }
    }
}
