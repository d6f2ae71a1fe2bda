using System;
using System.Security.Cryptography;
using System.Text;

namespace IxlaVel.Gaming.Engine.Security
{
	/// <summary>
	/// AES-GCM under a key derived from the text key, as Base64 of nonce, tag and cipher text;
	/// decrypting with another key throws a CryptographicException.
	/// </summary>
	public static class Encryption
	{
		private const int NonceSize = 12, TagSize = 16;

		private static byte[] KeyBytes(string key)
		{
			return SHA256.HashData(Encoding.UTF8.GetBytes(key));
		}

		public static string Encrypt(string text, string key)
		{
			byte[] plain = Encoding.UTF8.GetBytes(text);
			byte[] sealedData = new byte[NonceSize + TagSize + plain.Length];
			RandomNumberGenerator.Fill(sealedData.AsSpan(0, NonceSize));
			using (AesGcm aes = new AesGcm(KeyBytes(key), TagSize))
			{
				aes.Encrypt(sealedData.AsSpan(0, NonceSize), plain, sealedData.AsSpan(NonceSize + TagSize), sealedData.AsSpan(NonceSize, TagSize));
			}
			return Convert.ToBase64String(sealedData);
		}

		public static string Decrypt(string text, string key)
		{
			byte[] sealedData = Convert.FromBase64String(text);
			byte[] plain = new byte[sealedData.Length - NonceSize - TagSize];
			using (AesGcm aes = new AesGcm(KeyBytes(key), TagSize))
			{
				aes.Decrypt(sealedData.AsSpan(0, NonceSize), sealedData.AsSpan(NonceSize + TagSize), sealedData.AsSpan(NonceSize, TagSize), plain);
			}
			return Encoding.UTF8.GetString(plain);
		}
	}
}
