/*
 * Builds random passwords from letters of random case, digits and five symbols, using a
 * cryptographic random source. The whole password is redrawn until it holds a lowercase letter, an
 * uppercase letter, a digit and a symbol.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace jalsaRen.Core
{
	public static class PasswordGenerator
	{
		private static readonly string[] _passwordGeneratorCharacterSets = new[] { "abcdefghijklmnopqrstuvwxyz", "0123456789", "!$%@#" };
		private static readonly RandomNumberGenerator _random = new RNGCryptoServiceProvider();

		public static string GeneratePassword(int passwordLength)
		{
			var password = string.Empty;

			do
			{
				password = string.Empty;
				for (var i = 0; i < passwordLength; i++)
				{
					var setSelector = NextRandom(8);
					// Selector values 0, 1, 3 and 5 pick letters, 2, 4 and 6 pick digits, and 7
					// picks symbols, giving odds of 4/8, 3/8 and 1/8.
					var characterSet = _passwordGeneratorCharacterSets[setSelector == 7 ? 2 : setSelector < 2 || setSelector % 2 != 0 ? 0 : 1];
					var character = characterSet[NextRandom(characterSet.Length)];

					if (Char.IsLetter(character) && NextRandom(2) == 1)
					{
						character = Char.ToUpper(character);
					}

					password += character;
				}
			} while (!(password.Any(x => Char.IsLetter(x) && Char.IsLower(x)) && password.Any(x => Char.IsLetter(x) && Char.IsUpper(x)) && password.Any(x => Char.IsDigit(x)) && password.Any(x => _passwordGeneratorCharacterSets[2].Contains(x))));

			return password;
		}

		private static int NextRandom(int maxValue)
		{
			var buffer = new byte[4];
			// limit is the largest multiple of maxValue not above uint.MaxValue, and draws at or
			// above it are repeated so the remainder is unbiased; for 8, limit is 4294967288.
			uint limit = uint.MaxValue - uint.MaxValue % (uint)maxValue;
			uint value;

			do
			{
				_random.GetBytes(buffer);
				value = BitConverter.ToUInt32(buffer, 0);
			} while (value >= limit);

			return (int)(value % (uint)maxValue);
		}
	}
}
