using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// The cipher behind the Encrypt/Decrypt helpers: a key derived from password, salt and hash name
/// (PasswordDeriveBytes, _iterations rounds, _keySize bits), the ASCII _vector as IV, CBC, and
/// Base64 text. The four values are set on the scene's instance.
/// </summary>
public partial class AESEncryption : MonoBehaviour
{
	public static string Encrypt<T>(string value) where T : SymmetricAlgorithm, new()
	{
		using (T cipher = new T())
		using (ICryptoTransform encryptor = CreateTransform(cipher, true))
		{
			byte[] valueBytes = Encoding.UTF8.GetBytes(value);
			return Convert.ToBase64String(encryptor.TransformFinalBlock(valueBytes, 0, valueBytes.Length));
		}
	}

	public static string Decrypt<T>(string value) where T : SymmetricAlgorithm, new()
	{
		using (T cipher = new T())
		using (ICryptoTransform decryptor = CreateTransform(cipher, false))
		{
			byte[] valueBytes = Convert.FromBase64String(value);
			return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(valueBytes, 0, valueBytes.Length));
		}
	}

	static ICryptoTransform CreateTransform(SymmetricAlgorithm cipher, bool encrypt)
	{
		byte[] saltBytes = Encoding.ASCII.GetBytes(instance._salt);
		byte[] vectorBytes = Encoding.ASCII.GetBytes(instance._vector);
		byte[] keyBytes;
		using (PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(instance.password, saltBytes, instance._hash, _iterations))
		{
			keyBytes = passwordBytes.GetBytes(_keySize / 8);
		}
		cipher.Mode = CipherMode.CBC;
		return encrypt ? cipher.CreateEncryptor(keyBytes, vectorBytes) : cipher.CreateDecryptor(keyBytes, vectorBytes);
	}
}

/// <summary>
/// Encryption of the cached config files (ServerData.txt, the party-bus and offer sheets): Rijndael
/// with a 128-bit block, CBC and PKCS7; the key is SHA-256 of the key text, and a random IV is
/// written before the cipher text.
/// </summary>
public class RijndaleEnc
{
	public byte[] Encrypt(string plainText, string key)
	{
		using (Rijndael rijndael = Rijndael.Create())
		{
			rijndael.Key = KeyBytes(key);
			rijndael.GenerateIV();
			using (MemoryStream stream = new MemoryStream())
			{
				stream.Write(rijndael.IV, 0, rijndael.IV.Length);
				using (CryptoStream cryptoStream = new CryptoStream(stream, rijndael.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
					cryptoStream.Write(plainBytes, 0, plainBytes.Length);
				}
				return stream.ToArray();
			}
		}
	}

	public string Decrypt(byte[] cipherData, string key)
	{
		using (Rijndael rijndael = Rijndael.Create())
		{
			rijndael.Key = KeyBytes(key);
			byte[] iv = new byte[rijndael.BlockSize / 8];
			Array.Copy(cipherData, iv, iv.Length);
			rijndael.IV = iv;
			using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
			{
				return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherData, iv.Length, cipherData.Length - iv.Length));
			}
		}
	}

	static byte[] KeyBytes(string key)
	{
		using (SHA256 sha = SHA256.Create())
		{
			return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
		}
	}
}
