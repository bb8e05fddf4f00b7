// Stands in for Qiniu's upload server, which can't be reached from here.
// Start: dotnet QiniuServer.dll --urls http://127.0.0.1:PORT --ak AK --sk SK --store DIR
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Qiniu.Util;

WebApplication app = WebApplication.Create(args);
string ak = app.Configuration["ak"], sk = app.Configuration["sk"], store = app.Configuration["store"];

app.MapPost("/", async (HttpRequest request) =>
{
    IFormFile file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["file"] : null;
    if (file == null)
    {
        return Results.Json(new { error = "no file" }, statusCode: 400);
    }
    string token = request.Form["token"], key = request.Form["key"];
    string[] parts = (token ?? "").Split(':');
    if (parts.Length != 3 || parts[0] != ak)
    {
        return Results.Json(new { error = "bad token" }, statusCode: 401);
    }
    JsonElement policy;
    try
    {
        string json = Encoding.UTF8.GetString(Convert.FromBase64String(parts[2].Replace('-', '+').Replace('_', '/')));
        if (Auth.CreateUploadToken(new Mac(ak, sk), json) != token)
        {
            return Results.Json(new { error = "bad signature" }, statusCode: 401);
        }
        policy = JsonDocument.Parse(json).RootElement;
    }
    catch (FormatException)
    {
        return Results.Json(new { error = "bad policy" }, statusCode: 401);
    }
    if (policy.GetProperty("deadline").GetInt64() < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
    {
        return Results.Json(new { error = "token expired" }, statusCode: 401);
    }
    string path = Path.Combine(store, policy.GetProperty("scope").GetString(), key);
    Directory.CreateDirectory(Path.GetDirectoryName(path));
    using MemoryStream bytes = new MemoryStream();
    await file.CopyToAsync(bytes);
    // An existing file at this key is overwritten, whereas Qiniu's server refuses an existing key
    // when the scope names only the bucket.
    await File.WriteAllBytesAsync(path, bytes.ToArray());
    // The hash is hex SHA-1 here, unlike Qiniu's URL-safe Base64 etag.
    return Results.Json(new { hash = Convert.ToHexString(SHA1.HashData(bytes.ToArray())).ToLowerInvariant(), key });
});

app.Run();
