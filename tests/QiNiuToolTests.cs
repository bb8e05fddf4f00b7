/*
 * Tests QiNiuTool against the upload server, with the config rebuilt from the QINIU_AK, QINIU_SK
 * and QINIU_BUCKET environment variables in the constructor, which xUnit runs before each test.
 * One test decodes the policy part of the token. The other uploads a temporary file and checks the
 * reply.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qiniu.Http;
using WelroNia.QiNiu;
using Xunit;

public class QiNiuToolTests
{
    // The AK, SK and bucket that run.sh starts the upload stand-in with
    private static readonly string AK = Environment.GetEnvironmentVariable("QINIU_AK");
    private static readonly string Bucket = Environment.GetEnvironmentVariable("QINIU_BUCKET");

    public QiNiuToolTests()
    {
        QiNiuConfig.Set(new QiNiuConfig { AK = AK, SK = Environment.GetEnvironmentVariable("QINIU_SK"), BUCKET = Bucket });
    }

    [Fact]
    public void TokenHoldsBucketAndTenHourDeadline()
    {
        string token = QiNiuTool.Init().GetToken();
        string[] parts = token.Split(':');
        Assert.Equal(AK, parts[0]);
        JObject policy = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(parts[2].Replace('-', '+').Replace('_', '/'))));
        Assert.Equal(Bucket, (string)policy["scope"]);
        // The deadline must lie 35900 to 36000 seconds ahead, that is ten hours minus at most 100
        // seconds of run time.
        Assert.InRange((long)policy["deadline"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 35900, 36000);
        // A second Init within the same second must give the identical token, so the token depends
        // only on the config and the deadline.
        Assert.Equal(token, QiNiuTool.Init().GetToken());
    }

    [Fact]
    public void UploadFileStoresTheFile()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "upload " + Guid.NewGuid());
        HttpResult result = QiNiuTool.Init().UploadFile(file);
        Assert.Equal(200, result.Code);
        QiNiuRes res = JsonConvert.DeserializeObject<QiNiuRes>(result.Text);
        Assert.Matches(@"^WelroNiaPublic/\d{17}\.jpg$", res.key);
        // Lowercase hex SHA-1 of the file bytes, without dashes, which must equal the hash the
        // server returns.
        string hash = BitConverter.ToString(SHA1.Create().ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant();
        Assert.Equal(hash, res.hash);
        // Uploading the same file again must yield a different key, since the key is built from 17
        // digits and not from the content.
        Assert.NotEqual(res.key, JsonConvert.DeserializeObject<QiNiuRes>(QiNiuTool.Init().UploadFile(file).Text).key);
    }
}
