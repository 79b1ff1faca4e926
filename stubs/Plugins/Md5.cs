// Stand-in for the community Md5 script: the hex MD5 of a string's UTF-8 bytes, over
// System.Security.Cryptography.
using System.Security.Cryptography;
using System.Text;

public class Md5
{
    public static string Md5Sum(string strToEncrypt)
    {
        var hash = MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
        var sb = new StringBuilder();
        foreach (var b in hash) sb.Append(b.ToString("x2"));
        return sb.ToString();
    }
}
