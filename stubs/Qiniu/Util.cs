// Stands in for the Qiniu .NET SDK (not served here): only the members this project calls.
using System;
using System.Security.Cryptography;
using System.Text;
namespace Qiniu
{
    namespace Util
    {
        public class Mac
        {
            public Mac(string accessKey, string secretKey)
            {
                AccessKey = accessKey;
                SecretKey = secretKey;
            }
            public string AccessKey { get; set; }
            public string SecretKey { get; set; }
        }

        public class Auth
        {
            /// <summary>
            /// AccessKey:UrlSafeBase64(HMAC-SHA1(SecretKey, encodedPolicy)):encodedPolicy
            /// </summary>
            public static string CreateUploadToken(Mac mac, string putPolicyJson)
            {
                string encodedPolicy = UrlSafeBase64(Encoding.UTF8.GetBytes(putPolicyJson));
                using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(mac.SecretKey)))
                {
                    string sign = UrlSafeBase64(hmac.ComputeHash(Encoding.UTF8.GetBytes(encodedPolicy)));
                    return mac.AccessKey + ":" + sign + ":" + encodedPolicy;
                }
            }

            private static string UrlSafeBase64(byte[] data)
            {
                return Convert.ToBase64String(data).Replace('+', '-').Replace('/', '_');
            }
        }
    }
}
