/*
 * Helpers used by the payment client: a reflection dump of an object's fields, a TLS setup call,
 * random key text, and hex and SHA-256 conversions used when building encrypted requests.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace VelteRel.Prinevik.Common.AutoPay
{
    public class Common
    {
        #region Common
        public static string GetFieldInfo(object obj)
        {
            // Includes non-public instance fields as well as public ones. A null obj throws at
            // GetType, and a null field value prints nothing after the colon.
            var fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var sb = new StringBuilder();
            foreach (var field in fields) sb.AppendLine($"{field.Name} : {field.GetValue(obj)}");
            return sb.ToString();
        }

        public static void SetTLS()
        {
            // Any exception is only traced, so the caller's request still goes ahead.
            try
            {
                SslProtocolsExtensions.SetSecurityProtocol(System.Net.SecurityProtocolType.Tls12);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceInformation("SetTLS::" + ex.Message);
            }
        }
        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var randomBytes = new byte[length];
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(randomBytes);
            // Each random byte is reduced modulo the 62 characters; for example, byte 200 gives
            // 200 % 62 = 14, which is 'O'.
            return new string(randomBytes.Select(b => chars[b % chars.Length]).ToArray());
        }
        /// <summary>
        /// Hex2Bin
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static byte[] Hex2Bin(string hex)
        {
            // Reads two hex digits per output byte, so "0AFF" gives {0x0A, 0xFF}. An odd length
            // makes the last Substring throw, and a non-hex digit makes Convert.ToByte throw.
            var length = hex.Length;

            byte[] bytes = new byte[length / 2];

            for (int i = 0; i < length; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);

            return bytes;
        }

        /// <summary>
        /// 16진수로 암호화
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        public static string Str2Hex(string strData)
        {
            string strResult = string.Empty;
            // Uses Encoding.Default and writes each byte as two uppercase digits. For the
            // alphanumeric text RandomString produces, each character is one byte, so "Ab" becomes
            // "4162".
            byte[] bytedata = Encoding.Default.GetBytes(strData);

            foreach (var item in bytedata)
            {
                strResult += string.Format("{0:X2}", item);
            }
            return strResult;
        }

        /// <summary>
        /// SHA256 Hash 암호화
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string SHA256Hash(string data)
        {
            SHA256 sha256 = new SHA256Managed();  
            // ASCII encoding turns every non-ASCII character into '?' before hashing. The result
            // is always 64 lowercase hex digits.
            byte[] hash = sha256.ComputeHash(Encoding.ASCII.GetBytes(data));  
            StringBuilder stringBuilder = new StringBuilder();  
            foreach (byte b in hash)  
            {  
                stringBuilder.AppendFormat("{0:x2}", b);  
            }  
            return stringBuilder.ToString();  
        }
        #endregion
    }
}
