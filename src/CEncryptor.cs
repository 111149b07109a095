using System;
using System.IO;
using System.Text;

/// <summary>
/// The tables' file format: the bytes XOR the UTF-8 bytes of the key, the key repeated. The same
/// operation encrypts and decrypts.
/// </summary>
public class CEncryptor
{
    public static byte[] DecryptByteToByte(byte[] btData, string strKey)
    {
        byte[] btKey = Encoding.UTF8.GetBytes(strKey);
        byte[] btResult = new byte[btData.Length];
        for (int i = 0; i < btData.Length; i++)
        {
            btResult[i] = (byte)(btData[i] ^ btKey[i % btKey.Length]);
        }
        return btResult;
    }

    public static byte[] DecryptFileToByte(string strFilePath, string strKey)
    {
        return DecryptByteToByte(File.ReadAllBytes(strFilePath), strKey);
    }

    public static string EncryptStringToString(string strText, string strKey)
    {
        return Convert.ToBase64String(DecryptByteToByte(Encoding.UTF8.GetBytes(strText), strKey));
    }
}
