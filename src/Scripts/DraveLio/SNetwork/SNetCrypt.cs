using System;
using System.Security.Cryptography;
using System.Text;


namespace SNetwork
{
	// Scrambles a packet body on the wire as its CryptType says, with keys both ends share
	// (the same defaults on both sides unless the owners call SetKey alike).
	// XOR: each byte xor the key. AES: a random 16-byte IV followed by the body in AES-CBC (PKCS7).
	public static class SNetCrypt
	{
		private static byte[] m_XorKey = Encoding.ASCII.GetBytes("SNetwork.XOR.Key");
		private static byte[] m_AesKey = Encoding.ASCII.GetBytes("SNetwork.AES.Key.0123456789abcde");	// 32 bytes: AES-256

		public static void SetKey(byte[] XorKey, byte[] AesKey)
		{
			m_XorKey = XorKey;
			m_AesKey = AesKey;
		}

		public static byte[] Encrypt(CryptType Type, byte[] Data)
		{
			switch (Type)
			{
				case CryptType.XOR:
					return Xor(Data);
				case CryptType.AES:
					using (Aes aes = Aes.Create())
					{
						aes.Key = m_AesKey;
						byte[] iv = RandomNumberGenerator.GetBytes(16);
						byte[] body = aes.EncryptCbc(Data, iv);
						byte[] result = new byte[iv.Length + body.Length];
						iv.CopyTo(result, 0);
						body.CopyTo(result, iv.Length);
						return result;
					}
				default:
					return Data;
			}
		}

		public static byte[] Decrypt(CryptType Type, byte[] Data)
		{
			switch (Type)
			{
				case CryptType.XOR:
					return Xor(Data);
				case CryptType.AES:
					using (Aes aes = Aes.Create())
					{
						aes.Key = m_AesKey;
						return aes.DecryptCbc(new ReadOnlySpan<byte>(Data, 16, Data.Length - 16), new ReadOnlySpan<byte>(Data, 0, 16));
					}
				default:
					return Data;
			}
		}

		private static byte[] Xor(byte[] Data)
		{
			byte[] result = new byte[Data.Length];
			for (int i = 0; i < Data.Length; i++)
			{
				result[i] = (byte)(Data[i] ^ m_XorKey[i % m_XorKey.Length]);
			}
			return result;
		}
	}
}
