using System.Security.Cryptography;
using System.Text;

namespace TORSATRA.Kernel.Managers.Secrets;

/// <summary>
/// Encrypts the secrets file with AES. The key is derived from the machine and user name, so a
/// file copied to another machine or account can not be read.
/// </summary>
public static class SimpleProtector
{
    private static byte[] Key()
    {
        return SHA256.HashData(Encoding.UTF8.GetBytes($"PTP|{Environment.MachineName}|{Environment.UserName}"));
    }

    /// <summary>
    /// The random IV is written in front of the cipher text.
    /// </summary>
    public static byte[] Encrypt(string plainText)
    {
        using var aes = Aes.Create();
        aes.Key = Key();
        aes.GenerateIV();
        var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
        return aes.IV.Concat(cipher).ToArray();
    }

    public static string Decrypt(byte[] data)
    {
        using var aes = Aes.Create();
        aes.Key = Key();
        var iv = data[..16];
        return Encoding.UTF8.GetString(aes.DecryptCbc(data[16..], iv));
    }
}
