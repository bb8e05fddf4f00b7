/*
 * Runs each library job once with a text, a use count and a file path from the command line. The
 * text and a UseLog built from the count are written and read back through FileTool, then through
 * RegistryTool, both plain and as JSON, and each result is printed. Then it adds and removes the
 * autorun entry, prints two registry lookups, sets a QiNiuConfig from environment variables before
 * calling QiNiuTool.Init, gets a token and uploads the file, parsing the reply as QiNiuRes.
 */
using System;
using Newtonsoft.Json;
using Qiniu.Common;
using Qiniu.Http;
using WelroNia.IOTool;
using WelroNia.QiNiu;
namespace WelroNia
{
    namespace Example
    {
        /// <summary>
        /// Does each job of the library once: Example.exe TEXT NUMBER FILE
        /// </summary>
        public class Program
        {
            public static void Main(string[] args)
            {
                // Nothing checks the arguments first: a missing one throws
                // IndexOutOfRangeException, and a non-numeric args[1] makes int.Parse throw
                // FormatException.
                string text = args[0];
                UseLog log = new UseLog { CanUseNum = int.Parse(args[1]), PreTime = DateTime.Now };

                FileTool.WriteFile(text, "example-text");
                Console.WriteLine("FileTool.ReadFile: " + FileTool.ReadFile("example-text"));
                FileTool.WriteWithJsonAndEn(log, "example-log");
                Console.WriteLine("FileTool file: " + FileTool.ReadFile("example-log"));
                Console.WriteLine("FileTool.ReadToJsonAndDen: " + FileTool.ReadToJsonAndDen("example-log"));

                RegistryTool.Add("example-text", text);
                Console.WriteLine("RegistryTool.Read: " + RegistryTool.Read("example-text"));
                RegistryTool.Delete("example-text");
                // After Delete, Read is expected to give null, which ?? prints as the word null.
                Console.WriteLine("RegistryTool.Read after Delete: " + (RegistryTool.Read("example-text") ?? "null"));
                RegistryTool.WriteWithJsonAndEn(log, "example-log");
                Console.WriteLine("RegistryTool value: " + RegistryTool.Read("example-log"));
                Console.WriteLine("RegistryTool.ReadToJsonAndDen: " + RegistryTool.ReadToJsonAndDen("example-log"));
                RegistryTool.AddAutoRun();
                RegistryTool.DeleteAutoRun();
                Console.WriteLine("RegistryTool.AddAutoRun, DeleteAutoRun: done");
                Console.WriteLine("RegistryTool.IsRegeditItemExist(fenveno): " + RegistryTool.IsRegeditItemExist("fenveno"));
                Console.WriteLine("RegistryTool.IsRegeditKeyExit: " + RegistryTool.IsRegeditKeyExit());

                // Only area.Value reaches the config; Key is just a label here.
                QiNiuArea area = new QiNiuArea { Key = "CN_South", Value = ZoneID.CN_South };
                QiNiuConfig.Set(new QiNiuConfig
                {
                    AK = Environment.GetEnvironmentVariable("QINIU_AK"),
                    SK = Environment.GetEnvironmentVariable("QINIU_SK"),
                    BUCKET = Environment.GetEnvironmentVariable("QINIU_BUCKET"),
                    Area = area.Value
                });
                QiNiuTool tool = QiNiuTool.Init();
                Console.WriteLine("QiNiuTool.GetToken: " + tool.GetToken());
                // args[2] is read only here, so a missing path fails after every file and registry
                // step has already run.
                HttpResult result = tool.UploadFile(args[2]);
                Console.WriteLine("QiNiuTool.UploadFile: " + result.Code + " " + result.Text);
                QiNiuRes res = JsonConvert.DeserializeObject<QiNiuRes>(result.Text);
                Console.WriteLine("QiNiuRes: key " + res.key + ", hash " + res.hash);
            }
        }
    }
}
