/*
 * Hashes a string's UTF-8 bytes with MD5 and returns 32 lower-case hex digits.
 */
using System.Text;
using System.Security.Cryptography;

public class Md5
{
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hashBytes=MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		return System.Convert.ToHexString(hashBytes).ToLower();
	}
}
