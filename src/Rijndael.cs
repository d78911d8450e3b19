using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

public class Rijndael : MonoBehaviour
{
    RijndaelManaged myRijndael;

    void Awake()
    {
        myRijndael = new RijndaelManaged();
        myRijndael.Padding       = PaddingMode.Zeros;
        myRijndael.Mode          = CipherMode.CBC;
        myRijndael.KeySize       = 256;
        myRijndael.BlockSize     = 256;
    }

    public string Encrypt(string sKey, string sIv, string text)
    {
        string encrypt = text;

        byte[] decryptKey   = new byte[] { };
        byte[] decryptIV    = new byte[] { };
        decryptKey          = Encoding.UTF8.GetBytes(sKey);
        decryptIV           = Encoding.UTF8.GetBytes(sIv);

        using (System.Security.Cryptography.ICryptoTransform encrypter = myRijndael.CreateEncryptor(decryptKey, decryptIV))
        using (MemoryStream memStream = new MemoryStream())
        using (CryptoStream stream = new CryptoStream(memStream, encrypter, CryptoStreamMode.Write))
        {
            byte[] textBytes = Encoding.UTF8.GetBytes(encrypt);

            stream.Write(textBytes, 0, textBytes.Length);
            stream.FlushFinalBlock();
            byte[] resultBytes = memStream.ToArray();

            return Convert.ToBase64String(resultBytes);
        }
    }

    public string Decrypt(string sKey, string sIv, string text)
    {
        string decrypt = text;

        byte[] decryptKey = new byte[] { };
        byte[] decryptIV = new byte[] { };
        decryptKey = Encoding.UTF8.GetBytes(sKey);
        decryptIV = Encoding.UTF8.GetBytes(sIv);

        byte[] base64Bytes = Convert.FromBase64String(decrypt);
        
        byte[] resultBytes = new byte[base64Bytes.Length];

        using (System.Security.Cryptography.ICryptoTransform decrypter = myRijndael.CreateDecryptor(decryptKey, decryptIV))
        using (MemoryStream msDecrypt = new MemoryStream(base64Bytes))
        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decrypter, CryptoStreamMode.Read))
        {
            csDecrypt.Read(resultBytes, 0, resultBytes.Length);
        }

        //ゼロ埋めのパディングを取り除く
        return Encoding.UTF8.GetString(resultBytes).TrimEnd('\0');
    }
}
