/*
 * Exercises RegistryTool on the live registry: it adds, reads and deletes a plain value, and
 * checks that JSON comes back through ReadToJsonAndDen while the raw value differs. The autorun
 * test reads HKEY_LOCAL_MACHINE Run directly, expecting the executable's file name to map to its
 * full path until DeleteAutoRun.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using WelroNia;
using Xunit;

public class RegistryToolTests
{
    [Fact]
    public void AddReadDelete()
    {
        RegistryTool.Add("regtool-text", "值 value");
        Assert.Equal("值 value", RegistryTool.Read("regtool-text"));
        RegistryTool.Delete("regtool-text");
        Assert.Null(RegistryTool.Read("regtool-text"));
    }

    [Fact]
    public void JsonIsKeptEncrypted()
    {
        UseLog log = new UseLog { CanUseNum = 5 };
        string json = JsonConvert.SerializeObject(log);
        RegistryTool.WriteWithJsonAndEn(log, "regtool-json");
        Assert.Equal(json, RegistryTool.ReadToJsonAndDen("regtool-json"));
        Assert.NotEqual(json, RegistryTool.Read("regtool-json"));
    }

    [Fact]
    public void AutoRunIsAddedAndDeleted()
    {
        string name = Path.GetFileName(Application.ExecutablePath);
        const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        RegistryTool.AddAutoRun();
        Assert.Equal(Application.ExecutablePath, Registry.LocalMachine.OpenSubKey(run).GetValue(name));
        RegistryTool.DeleteAutoRun();
        Assert.Null(Registry.LocalMachine.OpenSubKey(run).GetValue(name));
    }

    [Fact]
    public void KeysAndValuesAreFound()
    {
        // Removing the program's key first (false means a missing key is no error) makes
        // IsRegeditKeyExit start false, whatever earlier tests left behind.
        Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\FenveNo\" + Path.GetFileNameWithoutExtension(Application.ExecutablePath), false);
        Assert.False(RegistryTool.IsRegeditKeyExit());
        RegistryTool.Add("DKSet", "1");
        // Once DKSet is added, the name fenveno is expected to exist, while an unknown name stays
        // false.
        Assert.True(RegistryTool.IsRegeditItemExist("fenveno"));
        Assert.False(RegistryTool.IsRegeditItemExist("regtool-no-such-key"));
        Assert.True(RegistryTool.IsRegeditKeyExit());
        RegistryTool.Delete("DKSet");
        // Deleting only DKSet is expected to make IsRegeditKeyExit false again, so that check
        // hinges on this value rather than on the key alone.
        Assert.False(RegistryTool.IsRegeditKeyExit());
    }
}
