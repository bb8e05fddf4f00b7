/*
 * Holds the Qiniu settings: domain, access and secret keys, bucket, zone and a protection code. It
 * keeps one shared instance that Init creates on first use and Set replaces. Code that reads the
 * instance keeps the reference it got, so Set must run before those reads.
 */
using Qiniu.Common;
using System;

namespace WelroNia
{
    namespace QiNiu
    {
        public class QiNiuConfig
        {
            private static QiNiuConfig _QiNiuConfig;
            public static QiNiuConfig Init()
            {
                if (_QiNiuConfig == null)
                {
                    _QiNiuConfig = new QiNiuConfig();
                }
                return _QiNiuConfig;
            }
            public static void Set(QiNiuConfig config)
            {
                _QiNiuConfig = config;
            }
            /// <summary>
            /// The property defaults give a usable configuration even when Set is never called.
            /// </summary>
            public string Domain { get; set; } = "http://qiniu.example/";

            public string AK { get; set; } = "<QINIU_ACCESS_KEY>";

            public string SK { get; set; } = "<QINIU_SECRET_KEY>";

            public string BUCKET { get; set; } = "sample-bucket";

            public ZoneID Area { get; set; } = ZoneID.CN_South;

            public bool IsDefault { get; set; } = true;


            public string UK { get; set; } = "";

            /// <summary>
            /// True only when UK equals one fixed code string; the default empty UK makes it false.
            /// </summary>
            public bool IsProtected
            {
                get
                {
                    return UK.Equals("<PROTECT_CODE>");
                }
            }
        }
    }
}
