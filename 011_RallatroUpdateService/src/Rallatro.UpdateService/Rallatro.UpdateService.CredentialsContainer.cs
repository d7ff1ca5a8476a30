/*
 * Packs a login and a password into one byte array and unpacks it again, for storing proxy
 * credentials in settings. The layout is one length byte, then the login as UTF-8, then the
 * password encrypted with machine-scope data protection. Store writes this layout and Parse reads
 * it back.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Rallatro.UpdateService
{
	internal class CredentialsContainer
	{
		// Placeholder: set the application's own entropy bytes here.
		private static byte[] entropy = new byte[]
		{
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
		};

		/// <summary>
		/// Returns false, with both outputs null, when the data cannot be decoded or decrypted. Any
		/// exception other than the listed ones still propagates.
		/// </summary>
		public static bool Parse(byte[] data, out string login, out SecureString password)
		{
			login = null;
			password = null;
			if (data.Length == 0)
			{
				return false;
			}
			byte b = data[0];
			// The first byte gives the login length. For example, data [3, a, b, c] holds a
			// three-byte login and no password.
			if (data.Length < b + 1)
			{
				return false;
			}
			string text;
			try
			{
				text = Encoding.UTF8.GetString(data, 1, b);
			}
			catch (Exception ex)
			{
				if (!(ex is DecoderFallbackException) && !(ex is ArgumentException))
				{
					throw;
				}
				return false;
			}
			SecureString secureString = new SecureString();
			// With no bytes after the login, the password is an empty, read-only SecureString and
			// the result is still true.
			if (data.Length > b + 1)
			{
				byte[] protectedPassword = new byte[data.Length - b - 1];
				Buffer.BlockCopy(data, b + 1, protectedPassword, 0, protectedPassword.Length);
				byte[] bytes;
				try
				{
					// Decryption needs the same entropy and machine scope that Store used, so data
					// copied from another machine fails here.
					bytes = ProtectedData.Unprotect(protectedPassword, entropy, DataProtectionScope.LocalMachine);
				}
				catch (Exception ex2)
				{
					if (!(ex2 is CryptographicException) && !(ex2 is OutOfMemoryException))
					{
						throw;
					}
					return false;
				}
				char[] chars;
				try
				{
					chars = Encoding.UTF8.GetChars(bytes);
				}
				catch (DecoderFallbackException)
				{
					return false;
				}
				foreach (char c in chars)
				{
					secureString.AppendChar(c);
				}
			}
			secureString.MakeReadOnly();
			login = text;
			password = secureString;
			return true;
		}

		/// <summary>
		/// Both arguments are required. The login must encode to at most 255 UTF-8 bytes, because
		/// its length is written into a single byte.
		/// </summary>
		public static byte[] Store(string login, string password)
		{
			if (login == null)
			{
				throw new ArgumentNullException("login");
			}
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}
			byte[] bytes = Encoding.UTF8.GetBytes(login);
			if (bytes.Length > 255)
			{
				throw new ArgumentException("Длина пароля превышает максимальную длину.", "login");
			}
			byte[] protectedPassword = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), entropy, DataProtectionScope.LocalMachine);
			byte[] result = new byte[1 + bytes.Length + protectedPassword.Length];
			result[0] = (byte)bytes.Length;
			Buffer.BlockCopy(bytes, 0, result, 1, bytes.Length);
			Buffer.BlockCopy(protectedPassword, 0, result, 1 + bytes.Length, protectedPassword.Length);
			return result;
		}
	}
}
