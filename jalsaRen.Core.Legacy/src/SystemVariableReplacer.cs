/*
 * Encodes and decodes references of the form $Type:name, where Type is a VariableType name.
 * ReplaceVariable resolves a GlobalSettings reference to its setting value and passes ordinary
 * text through unchanged. GetReplaceableVariableName only extracts the name part.
 */
using System;
using System.Collections.Generic;

namespace jalsaRen.Core
{
    public static class SystemVariableReplacer
    {
        public enum VariableType
        {
			GlobalSettings,
			Resources
        }

        private static readonly char SPECIFIER = "$"[0];
        private static readonly char DELIMITER = ":"[0];
        private static readonly char[] DELIMITER_ARRAY = new char[] { DELIMITER };

        public static string VariableToString(VariableType type, string name)
        {
			// For example, GlobalSettings with "Server" gives "$GlobalSettings:Server".
			return SPECIFIER + type.ToString() + DELIMITER + name;
        }

        /// <summary>
        /// The variable must be non-empty, because its first character is read. The out type stays
        /// GlobalSettings whenever null is returned.
        /// </summary>
        public static string StringToVariable(string variable, out VariableType type)
        {
			type = VariableType.GlobalSettings;
			if (variable[0] == SPECIFIER) {
				string[] tokens = variable.Remove(0, 1).Split(DELIMITER_ARRAY);
				// Exactly one colon is allowed: "$GlobalSettings:a:b" splits into three tokens and
				// yields null.
				if (tokens.Length != 2)
					return null;

				// Enum.Parse is case-sensitive here and throws on an unknown type name, such as in
				// "$Foo:x".
				type = (VariableType)Enum.Parse(typeof(VariableType), tokens[0]);
				return tokens[1];
			}
			return null;
        }

        public static string ReplaceVariable(string variable)
        {
            if (string.IsNullOrEmpty(variable))
                return null;

            VariableType type;
            string name;
            if (variable[0] == SPECIFIER)
            {
                name = StringToVariable(variable, out type);
                if (name == null)
                    return null;
            }
            else
            {
                return variable;
            }

            switch (type)
            {
                case VariableType.GlobalSettings:
					// Asks the remote plugin manager for the setting with an empty-string default,
					// then converts the result with ToString.
					return new jalsaRen.Core.Remoting.PluginManager().GlobalSettingsInterface.GetSetting(name, string.Empty).ToString();
                case VariableType.Resources:
					throw new Exception("ReplaceVariable() cannot be called for $Resource type. Use GetResourceKey() instead of.");
                default:
                    return null;
            }
        }

		public static string GetReplaceableVariableName(string variable) {
			if (string.IsNullOrEmpty(variable))
				return null;

			VariableType type;
			string name;
			if (variable[0] == SPECIFIER) {
				name = StringToVariable(variable, out type);
				if (name == null)
					return null;
			} else {
				// Text without the $ marker has no variable name, so this returns null, whereas
				// ReplaceVariable returns such text unchanged.
				return null;
			}

			return name;
		}
    }
}
