// Stands in for the Qiniu .NET SDK (not served here): only the members this project calls.
using System;
using System.IO;
using System.Net.Http;
namespace Qiniu
{
    namespace IO.Model
    {
        public class PutPolicy
        {
            public string Scope { get; set; }
            public long Deadline { get; set; }

            /// <summary>
            /// Deadline = now in Unix seconds plus seconds
            /// </summary>
            public void SetExpires(int seconds)
            {
                Deadline = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds;
            }

            public string ToJsonString()
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(new { scope = Scope, deadline = Deadline });
            }
        }
    }

    namespace IO
    {
        public class UploadManager
        {
            /// <summary>
            /// Both arguments are ignored here; the SDK sends files larger than putThreshold in
            /// chunks.
            /// </summary>
            public UploadManager(long putThreshold, bool useHttps)
            {
            }

            /// <summary>
            /// multipart/form-data POST of token, key and file to Config.UploadHost
            /// </summary>
            public Http.HttpResult UploadFile(string localFile, string key, string token)
            {
                using (HttpClient client = new HttpClient())
                using (MultipartFormDataContent form = new MultipartFormDataContent())
                {
                    form.Add(new StringContent(token), "token");
                    form.Add(new StringContent(key), "key");
                    form.Add(new ByteArrayContent(File.ReadAllBytes(localFile)), "file", Path.GetFileName(localFile));
                    HttpResponseMessage response = client.PostAsync(Common.Config.UploadHost, form).Result;
                    return new Http.HttpResult
                    {
                        Code = (int)response.StatusCode,
                        Text = response.Content.ReadAsStringAsync().Result
                    };
                }
            }
        }
    }

    namespace Http
    {
        public class HttpResult
        {
            public int Code { get; set; }
            public string Text { get; set; }
        }
    }
}
