/*
 * Uploads local files to a Qiniu bucket using the shared QiNiuConfig, through one shared QiNiuTool
 * instance that Init creates. That instance caches an upload token and reuses it until a refresh
 * deadline. The constructor fetches the first token. UploadFile builds an object key from the
 * protection flag and the current time, then hands the file, key and token to the SDK's
 * UploadManager.
 */
using Qiniu.Common;
using Qiniu.IO;
using Qiniu.IO.Model;
using Qiniu.Util;
using System;
namespace WelroNia
{
    namespace QiNiu
    {
        /// <summary>
        /// 七牛工具类
        /// </summary>
        public class QiNiuTool
        {
            /// <summary>
            /// Refresh deadline in GetStamp seconds, set 35900 s after issue, which is 100 s before
            /// the token's 36000 s lifetime runs out.
            /// </summary>
            private long ExpStamp;
            private string Token;
            private static QiNiuTool _QiNiuTool;
            /// <summary>
            /// Built on first read and then cached in the key field, so later reads return the same
            /// name.
            /// </summary>
            private string Key
            {
                get
                {
                    if (key.Length == 0)
                    {
                        key = qiNiuConfig.IsProtected ? "WelroNiaPrivate/" : "WelroNiaPublic/";
                        // The format gives 17 digits, down to the millisecond.
                        key += DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg";
                    }
                    return key;
                }
            }
            /// <summary>
            /// Captured once when the instance is built, so a later QiNiuConfig.Set does not reach
            /// this tool.
            /// </summary>
            private QiNiuConfig qiNiuConfig = QiNiuConfig.Init();
            private string key = "";
            private QiNiuTool()
            {
                // Token is still null at this point, so GetToken also resets ExpStamp and creates
                // the token.
                ExpStamp = GetStamp() + 35900L;
                Token = GetToken();
            }
            public static QiNiuTool Init()
            {
                if (_QiNiuTool == null)
                {
                    _QiNiuTool = new QiNiuTool();
                }
                return _QiNiuTool;
            }
            /// <summary>
            /// 获取七牛Token
            /// </summary>
            public string GetToken()
            {
                // Example: a token issued at stamp 1000 gets ExpStamp 36900. Calls before 36900
                // reuse it, and a call at 36900 or later issues a new one.
                if (string.IsNullOrEmpty(Token) || GetStamp() >= ExpStamp)
                {
                    ExpStamp = GetStamp() + 35900L;
                    Token = CreateToken(36000);
                }
                return Token;
            }
            public string CreateToken(int time)
            {
                // SetZone changes the SDK's shared configuration, so the zone applies to every
                // later upload.
                Config.SetZone(qiNiuConfig.Area, false);
                Mac mac = new Mac(qiNiuConfig.AK, qiNiuConfig.SK);
                PutPolicy putPolicy = new PutPolicy();
                putPolicy.Scope = qiNiuConfig.BUCKET;
                // time is in seconds; 36000 s is the 10 hours the note mentions.
                putPolicy.SetExpires(time);//设置时间为10小时
                return Auth.CreateUploadToken(mac, putPolicy.ToJsonString());
            }
            public Qiniu.Http.HttpResult UploadFile(string fileName)
            {
                // The key is computed fresh on each call and does not use the cached Key property.
                string key = qiNiuConfig.IsProtected ? "WelroNiaPrivate/" : "WelroNiaPublic/";
                key += DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg";
                // 10485760 is 10 × 1024 × 1024.
                UploadManager um = new UploadManager(10485760L, false);
                return um.UploadFile(fileName, key, GetToken());
            }

            public long GetStamp()
            {
                // The epoch is shifted to local time so that subtracting it from the local
                // DateTime.Now gives whole seconds since the Unix epoch.
                DateTime time_start = new DateTime(1970, 1, 1);//当地时区 转名种时间方式
                time_start = TimeZone.CurrentTimeZone.ToLocalTime(time_start);
                return (long)(DateTime.Now - time_start).TotalSeconds;
            }
        }
    }
}
