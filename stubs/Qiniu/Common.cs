// Stands in for the Qiniu .NET SDK (not served here): only the members this project calls.
using System;
namespace Qiniu
{
    namespace Common
    {
        public enum ZoneID
        {
            CN_South
        }

        public class Config
        {
            /// <summary>
            /// The upload host that UploadManager posts to
            /// </summary>
            public static string UploadHost { get; set; }

            /// <summary>
            /// Picks the upload host: here, the address in QINIU_UP_HOST, where the upload stand-in listens
            /// </summary>
            public static void SetZone(ZoneID zoneId, bool useHttps)
            {
                UploadHost = Environment.GetEnvironmentVariable("QINIU_UP_HOST");
            }
        }
    }
}
