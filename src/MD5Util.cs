/*
 * Produces MD5 digests as lowercase hex text, either from a string or from a file's or buffer's
 * bytes. The two hashing methods catch every exception, log it through Debuger and return an empty
 * string instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class MD5Util
{
    public static string Encrypt(string input)
    {
        MD5 md5 = MD5.Create();

        // Encoding.ASCII turns each non-ASCII character into '?', so different non-ASCII inputs
        // can give the same hash.
        byte[] dataArray = Encoding.ASCII.GetBytes(input);
        byte[] outputArray = md5.ComputeHash(dataArray);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < outputArray.Length; i++)
        {
            // "x2" writes each byte as two lowercase hex digits, so the 16-byte digest becomes 32
            // characters.
            sb.Append(outputArray[i].ToString("x2"));
        }

        return sb.ToString();
    }

    public static string GetFileHash(string filePath)
    {
        try
        {
            // FileShare.ReadWrite lets the file be read while other handles have it open for
            // writing.
            FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // The whole file is loaded into one buffer whose size is the length cast to int.
            int len = (int)fs.Length;
            byte[] data = new byte[len];
            fs.Read(data, 0, len);
            fs.Close();
            fs.Dispose();

            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hashBytes = md5.ComputeHash(data);

            string fileMD5 = string.Empty;

            foreach (byte b in hashBytes)
            {
                fileMD5 += b.ToString("x2");
            }

            return fileMD5;
        }
        catch (Exception e)
        {
            // Any failure, such as a missing file, is logged and gives an empty string.
            Debuger.LogException(e);
            return string.Empty;
        }
    }

    public static string GetFileHash(byte[] data)
    {
        try
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hashBytes = md5.ComputeHash(data);

            string fileMD5 = string.Empty;

            foreach (byte b in hashBytes)
            {
                fileMD5 += b.ToString("x2");
            }

            return fileMD5;
        }
        catch (Exception e)
        {
            // A null array also ends up here, because ComputeHash throws ArgumentNullException.
            Debuger.LogException(e);
            return string.Empty;
        }
    }
}
