/*
 * Encrypts strings to Base64 text and back with one Rijndael instance set up in Awake. It uses CBC
 * mode, a 256-bit key, a 256-bit block and zero padding. Key and IV arrive as UTF-8 strings, and
 * the IV has to encode to 32 bytes to match the block size. Decrypt removes trailing zero
 * characters to undo the padding.
 */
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
        // Zero padding stores no length, which is why Decrypt trims trailing '\0' characters.
        myRijndael.Padding       = PaddingMode.Zeros;
        myRijndael.Mode          = CipherMode.CBC;
        myRijndael.KeySize       = 256;
        myRijndael.BlockSize     = 256;
    }

    public string Encrypt(string sKey, string sIv, string text)
    {
        byte[] key = Encoding.UTF8.GetBytes(sKey);
        byte[] iv = Encoding.UTF8.GetBytes(sIv);

        using (ICryptoTransform encrypter = myRijndael.CreateEncryptor(key, iv))
        using (MemoryStream memStream = new MemoryStream())
        using (CryptoStream stream = new CryptoStream(memStream, encrypter, CryptoStreamMode.Write))
        {
            byte[] textBytes = Encoding.UTF8.GetBytes(text);

            stream.Write(textBytes, 0, textBytes.Length);
            // Writes the final padded block before the buffer is read.
            stream.FlushFinalBlock();
            byte[] resultBytes = memStream.ToArray();

            return Convert.ToBase64String(resultBytes);
        }
    }

    public string Decrypt(string sKey, string sIv, string text)
    {
        byte[] key = Encoding.UTF8.GetBytes(sKey);
        byte[] iv = Encoding.UTF8.GetBytes(sIv);

        // Throws FormatException if the text is not valid Base64.
        byte[] base64Bytes = Convert.FromBase64String(text);
        
        // Sized to the ciphertext, which is at least as long as the plaintext. Unused bytes stay
        // zero and are trimmed below.
        byte[] resultBytes = new byte[base64Bytes.Length];

        using (ICryptoTransform decrypter = myRijndael.CreateDecryptor(key, iv))
        using (MemoryStream msDecrypt = new MemoryStream(base64Bytes))
        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decrypter, CryptoStreamMode.Read))
        {
            csDecrypt.Read(resultBytes, 0, resultBytes.Length);
        }

        //ゼロ埋めのパディングを取り除く
        return Encoding.UTF8.GetString(resultBytes).TrimEnd('\0');
    }
}
