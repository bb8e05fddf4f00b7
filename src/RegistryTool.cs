/*
 * Keeps string settings under a per-application key in HKEY_LOCAL_MACHINE\SOFTWARE, named after
 * the executable file name without ".exe". It also adds or removes a value for the program under
 * the Windows Run key. Add and Read first make sure the application key exists and then set or get
 * a value. WriteWithJsonAndEn serializes an object, encrypts it and stores it through Add.
 * ReadToJsonAndDen reads through Read and decrypts. Creating keys or opening them for writing
 * under LocalMachine needs write access to that hive.
 */
using System;
using IOFile = System.IO.File;
using System.Windows.Forms;
namespace WelroNia
{
    public class RegistryTool
    {
        #region 属性
        /// <summary>
        /// Cache for AppName; the empty string marks "not yet computed".
        /// </summary>
        private static string appName = "";
        private static string AppName
        {
            get
            {
                if (appName.Length == 0)
                {
                    // Splits on both separators and keeps the last part, so "C:\Apps\Tool.exe"
                    // gives "Tool.exe".
                    string[] arr = Application.ExecutablePath.Split('\\', '/');
                    appName = arr[arr.Length - 1];
                }
                return appName;
            }
        }
        private static string AppNameNoExt
        {
            get
            {
                // Removes every ".exe" occurrence, so "Tool.exe" becomes "Tool".
                return AppName.Replace(".exe", "");
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// 判断是否存在某个注册表项
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsRegeditItemExist(string name)
        {
            //*****Registry如何操作其他的根键：ClassesRoot，CurrentUser ，LocalMachine ，User ，CurrentConfig.
                Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            // Matching is exact and case-sensitive, and only against the direct child names of
            // SOFTWARE.
            Microsoft.Win32.RegistryKey software = HKLM.OpenSubKey("SOFTWARE");
            //***读取HKEY_LOCAL_MACHINE目录下Software目录，并判断是否存在名称为name的项
            string[] subKeyNames = software.GetSubKeyNames();
            // The names are already copied into the array, so the subkey can be closed before the
            // loop.
            software.Close();
            foreach (string keyName in subKeyNames)
            {
                if (keyName == name)
                {
                    HKLM.Close();
                    return true;
                }
            }
            HKLM.Close();
            return false;
        }
        public static bool IsRegeditKeyExit()
        {
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey appKey = HKLM.OpenSubKey("SOFTWARE\\FenveNo\\" + AppNameNoExt);
            // A missing application key gives an empty array, so the method returns false instead
            // of throwing.
            string[] valueNames = appKey?.GetValueNames() ?? new string[0];
            appKey?.Close();
            foreach (string valueName in valueNames)
            {
                // Only the presence of a value named "DKSet" counts; its content is not read.
                if (valueName == "DKSet")
                {
                    HKLM.Close();
                    return true;
                }
            }
            HKLM.Close();
            return false;

        }
        /// <summary>
        /// 向HKLM添加开机启动项
        /// </summary>
        /// <returns></returns>
        public static void AddAutoRun()
        {
            string exePath = Application.ExecutablePath;
            // Returns without touching the registry when the running executable's path is not on
            // disk.
            if (!IOFile.Exists(exePath))
            {
                return;
            }
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            //先检测有没有software及微软公司项，没有添加上去
            Microsoft.Win32.RegistryKey runKey = HKLM.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            // An existing entry under this name is left as it is, even if it points to another
            // path. The value name is the file name with extension and the data is the full path.
            if (runKey.GetValue(AppName) == null)
            {
                runKey.SetValue(AppName, exePath);
                HKLM.Close();
            }
            runKey.Close();
        }
        /// <summary>
        /// 删除不需要的启动项
        /// </summary>
        /// <returns></returns>
        public static void DeleteAutoRun()
        {
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rootKey = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);//可写
            // false suppresses the exception when no such value exists.
            rootKey.DeleteValue(AppName, false);
            rootKey.Close();
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="key"></param>
        public static void Delete(string key)
        {
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rootKey = HKLM.OpenSubKey("SOFTWARE\\FenveNo\\" + AppNameNoExt, true);//可写
            // The null-conditional calls make this a no-op when the application key does not
            // exist.
            rootKey?.DeleteValue(key, false);
            rootKey?.Close();
        }
        /// <summary>
        /// 创建
        /// </summary>
        public static void Create(string key)
        {
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            // Opens the application key, or creates it if it does not exist yet.
            Microsoft.Win32.RegistryKey rootKey = HKLM.CreateSubKey("SOFTWARE\\FenveNo\\" + AppNameNoExt);
            rootKey.Close();
        }
        /// <summary>
        /// 增加
        /// </summary>
        public static void Add(string key, string value)
        {
            if (!IsRegeditItemExist("FenveNo\\" + AppNameNoExt))
            {
                Create(AppNameNoExt);
            }

            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rootKey = HKLM.OpenSubKey("SOFTWARE\\FenveNo\\" + AppNameNoExt, true);
            // A string argument is stored as a registry string and overwrites any existing value
            // of that name.
            rootKey.SetValue(key, value);
            rootKey.Close();
        }
        /// <summary>
        /// 读取
        /// </summary>
        public static string Read(string key)
        {
            //若不存在
            if (!IsRegeditItemExist("FenveNo//" + AppNameNoExt))
            {
                Create(AppNameNoExt);
            }
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rootKey = HKLM.OpenSubKey("SOFTWARE\\FenveNo\\" + AppNameNoExt, true);
            object obj = rootKey.GetValue(key);
            rootKey.Close();
            // Returns null when no value of that name exists.
            return obj?.ToString();
        }
        /// <summary>
        /// 转换json值再加密并写入
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="key"></param>
        public static void WriteWithJsonAndEn(object obj, string key)
        {
            // Same pipeline as FileTool.WriteWithJsonAndEn, but the encrypted text goes to a
            // registry value instead of a file.
            string info = DESEncrypt.Encrypt(Newtonsoft.Json.JsonConvert.SerializeObject(obj));
            Add(key, info);
        }
        /// <summary>
        /// 读取信息并解密
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string ReadToJsonAndDen(string key)
        {
            // Returns decrypted JSON text; callers deserialize it themselves.
            return DESEncrypt.Decrypt(Read(key));
        }



        #endregion
    }
}
