/*
 * Checks FileTool round trips: text written under a name reads back and is stored as NAME.d in the
 * startup folder, and a name never written reads as an empty string. A JSON object read through
 * ReadToJsonAndDen matches, but the raw file does not.
 */
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using WelroNia;
using WelroNia.IOTool;
using Xunit;

public class FileToolTests
{
    [Fact]
    public void WriteFileThenReadFileInProgramFolder()
    {
        FileTool.WriteFile("文本 text", "filetool-text");
        Assert.Equal("文本 text", FileTool.ReadFile("filetool-text"));
        Assert.True(File.Exists(Path.Combine(Application.StartupPath, "filetool-text.d")));
        Assert.Equal("", FileTool.ReadFile("filetool-never-written"));
    }

    [Fact]
    public void JsonIsKeptEncrypted()
    {
        UseLog log = new UseLog { CanUseNum = 7 };
        string json = JsonConvert.SerializeObject(log);
        FileTool.WriteWithJsonAndEn(log, "filetool-json");
        Assert.Equal(json, FileTool.ReadToJsonAndDen("filetool-json"));
        Assert.NotEqual(json, FileTool.ReadFile("filetool-json"));
    }
}
