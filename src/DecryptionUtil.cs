/*
 * DES encryption and decryption of text, with both key and IV taken from the ASCII bytes of skey.
 * Encryption emits uppercase hex and Decryption parses it back, both using Encoding.Default for
 * the text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class DecryptionUtil
{

    private static string skey = "CHANGEME";
    public static string GetKey()
    {
        return skey;
    }
    public static string Decryption(string pToDecrypt)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();

        // Two hex digits per byte; an odd trailing character is dropped, and non-hex digits throw
        // FormatException.
        byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
        for (int x = 0; x < pToDecrypt.Length / 2; x++)
        {
            int i = Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16);
            inputByteArray[x] = (byte)i;
        }

        // DES needs an 8-byte key and IV, so skey must encode to exactly 8 ASCII bytes.
        des.Key = ASCIIEncoding.ASCII.GetBytes(skey);
        des.IV = ASCIIEncoding.ASCII.GetBytes(skey);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        //ms.GetBuffer()出来的字符串末尾会有很多控制字符，
        //所以用ms.ToArray()只取有意义的字符
        return Encoding.Default.GetString(ms.ToArray());

    }

    public static string Encryption(string pToEncrypt)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();

        byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);
        //建立加密对象的密钥和偏移量
        //使得输入密码必须输入英文文本
        des.Key = ASCIIEncoding.ASCII.GetBytes(skey);
        des.IV = ASCIIEncoding.ASCII.GetBytes(skey);

        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();

        StringBuilder ret = new StringBuilder();
        foreach (byte b in ms.ToArray())
        {
            // Two uppercase hex digits per byte, matching the parser in Decryption.
            ret.AppendFormat("{0:X2}", b);
        }
        ret.ToString();

        return ret.ToString();

    }
}
