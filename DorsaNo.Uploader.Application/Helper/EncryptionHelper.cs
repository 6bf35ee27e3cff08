/*
 * AES helpers with fixed built-in keys: one key and IV pair decrypts host strings, another
 * encrypts and decrypts stored passwords, all exchanged as Base64 text. The decrypt methods log
 * any failure and return an empty string instead of throwing, whereas EncryptPassword lets
 * exceptions propagate.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Serilog;

namespace DorsaNo.Uploader.Application.Helper;

public static class EncryptionHelper
{
    private const string _uriDecryptionKey = "<uri-decryption-key-placeholder>";
    private const string _uriDecryptionIv = "URI_IV_PLACEHOLD";

    private const string _passwordKeyBase64 = "JxtkiRWWqJqkJyhnWNgbzCtP79Fj48ltojVfBeCg1T8=";
    private const string _passwordIvBase64 = "IMfO3F53njZGi1L1PGcH7g==";

    public static string DecryptHost(string encryptedHostString)
    {
        try
        {
            using Aes? aesAlg = Aes.Create();
            // The key and IV are the UTF-8 bytes of the constants; AES accepts only 16-, 24- or
            // 32-byte keys and a 16-byte IV, so any other length throws here and ends in the
            // empty-string result.
            aesAlg.Key = Encoding.UTF8.GetBytes(_uriDecryptionKey);
            aesAlg.IV = Encoding.UTF8.GetBytes(_uriDecryptionIv);

            ICryptoTransform decryptor = aesAlg.CreateDecryptor();

            using MemoryStream msDecrypt = new(Convert.FromBase64String(encryptedHostString));
            using CryptoStream csDecrypt = new(msDecrypt, decryptor, CryptoStreamMode.Read);
            using StreamReader srDecrypt = new(csDecrypt);

            return srDecrypt.ReadToEnd();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error while decrypting password");
            return string.Empty;
        }
    }

    public static string TryDecryptPassword(string encryptedPassword)
    {
        try
        {
            using Aes? aesAlg = Aes.Create();
            aesAlg.Key = Convert.FromBase64String(_passwordKeyBase64);
            aesAlg.IV = Convert.FromBase64String(_passwordIvBase64);

            ICryptoTransform decryptor = aesAlg.CreateDecryptor();

            using MemoryStream msDecrypt = new(Convert.FromBase64String(encryptedPassword));
            using CryptoStream csDecrypt = new(msDecrypt, decryptor, CryptoStreamMode.Read);
            using StreamReader srDecrypt = new(csDecrypt);

            return srDecrypt.ReadToEnd();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error while decrypting password");
            return string.Empty;
        }
    }

    /// <summary>
    /// With the default CBC mode and a fixed IV, the same password always produces the same Base64
    /// text.
    /// </summary>
    public static string EncryptPassword(string password)
    {
        using Aes? aesAlg = Aes.Create();
        aesAlg.Key = Convert.FromBase64String(_passwordKeyBase64);
        aesAlg.IV = Convert.FromBase64String(_passwordIvBase64);

        ICryptoTransform encryptor = aesAlg.CreateEncryptor();

        using MemoryStream msEncrypt = new();
        using CryptoStream csEncrypt = new(msEncrypt, encryptor, CryptoStreamMode.Write);
        // Disposing the writer closes the CryptoStream, which writes the final padded block;
        // reading the MemoryStream before that would miss it.
        using (StreamWriter swEncrypt = new(csEncrypt))
        {
            swEncrypt.Write(password);
        }

        return Convert.ToBase64String(msEncrypt.ToArray());
    }
}
