/*
 * Builds a random string of digits and lowercase letters from a cryptographic random generator.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class StringUtils
{
	private const string PASSWORD_CHARS = "0123456789abcdefghijklmnopqrstuvwxyz";

	/*
	*	パスワード生成
	*/

	public static string GeneratePassword(int length)
	{
		StringBuilder sb = new StringBuilder(length);

		using (RNGCryptoServiceProvider r = new RNGCryptoServiceProvider())
		{
			byte[] buf = new byte[4];
			for (int i = 0; i < length; ++i)
			{
				r.GetBytes(buf);
				// Each character takes four fresh random bytes, reduced modulo 36 to an index. A
				// length of 0 returns an empty string.
				int index = (int)(BitConverter.ToUInt32(buf, 0) % (uint)PASSWORD_CHARS.Length);
				char c = PASSWORD_CHARS[index];
				sb.Append(c);
			}
		}

		return sb.ToString();
	}
}
