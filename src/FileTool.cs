/*
 * Stores strings in files next to the executable, each at Application.StartupPath, a backslash,
 * the given name and an extension that defaults to ".d". ReadFile returns a file's full text and
 * WriteFile replaces a file's contents. The JSON helpers build on these two: one serializes an
 * object, encrypts it and writes it, and the other reads a file back and decrypts it. A pair only
 * round-trips when both calls use the same name and extension.
 */
using System.IO;
using System.Windows.Forms;
namespace WelroNia
{
    namespace IOTool
    {
        public class FileTool
        {
            /// <summary>
            /// The trailing backslash lets a bare name be appended directly: with StartupPath
            /// "C:\App" and name "cfg", ReadFile opens "C:\App\cfg.d".
            /// </summary>
            private static string baseFilePath = Application.StartupPath + "\\";
            /// <summary>
            /// 读文件
            /// </summary>
            /// <param name="fileName"></param>
            /// <returns></returns>
            public static string ReadFile(string fileName, string ext = ".d")
            {
                fileName = baseFilePath + fileName + ext;
                // OpenOrCreate means a missing file is created empty, so ReadFile then returns ""
                // rather than throwing.
                FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate);
                StreamReader sr = new StreamReader(fs);
                string info = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                return info;
            }
            /// <summary>
            /// 写文件
            /// </summary>
            /// <param name="str">写入文件的字符串</param>
            /// <param name="fileName"></param>
            public static void WriteFile(string str, string fileName, string ext = ".d")
            {
                fileName = baseFilePath + fileName + ext;
                // Passing false for append truncates an existing file, so each call replaces the
                // whole contents.
                StreamWriter sw = new StreamWriter(fileName, false);
                sw.Write(str);
                sw.Close();
            }

            public static void WriteWithJsonAndEn(object obj, string fileName, string ext = ".d")
            {
                // Serialize to JSON, encrypt with DESEncrypt, then write through WriteFile under
                // the same name and extension rules.
                WriteFile(DESEncrypt.Encrypt(Newtonsoft.Json.JsonConvert.SerializeObject(obj)), fileName, ext);
            }
            public static string ReadToJsonAndDen(string fileName, string ext = ".d")
            {
                // Returns the decrypted JSON text, not an object, so callers deserialize it
                // themselves.
                return DESEncrypt.Decrypt(ReadFile(fileName, ext));
            }
        }
    }
}
