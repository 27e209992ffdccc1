/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns lowercase hex, either all of it or a
 * 16-character middle slice.
 */
using System.Text;

namespace Update
{
    //====================================
    //
    // 内容概要：MD5加密类
    //
    //====================================
    public class MD5
    {
        /// <summary>
        /// 取字符串的MD5值
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="code">位数,16或32</param>
        /// <returns>小写的MD5值</returns>
        public static string md5(string str, int code)
        {
            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            // Any code other than 16 returns all 32 characters; 16 keeps indexes 8 through 23, the
            // hex of hash bytes 4 to 11.
            return code == 16 ? sb.ToString().Substring(8, 16) : sb.ToString();
        }
    }
}
