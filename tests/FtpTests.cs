using System;
using System.IO;
using System.Linq;
using Allevex.Compact.Core;
using Xunit;

public class FtpTests : IClassFixture<FtpServer>, IDisposable
{
    readonly FtpServer server;

    public FtpTests(FtpServer server)
    {
        this.server = server;
        FTP.Connect(FtpServer.Host, FtpServer.Port, FtpServer.User, FtpServer.Password, 1);
    }

    public void Dispose()
    {
        FTP.Disconnect();
    }

    [Fact]
    public void ConnectLogsInAndWrongPasswordIsRefused()
    {
        Assert.True(FTP.Connected);
        Exception e = Assert.Throws<Exception>(() => FTP.Connect(FtpServer.Host, FtpServer.Port, FtpServer.User, "wrong", 4));
        Assert.Contains("PASS", e.Message);
    }

    [Fact]
    public void ListsNamesAndLongLines()
    {
        File.WriteAllText(Path.Combine(server.Root, "list.txt"), "x");
        Assert.Contains("list.txt", FTP.GetFileList());
        Assert.Contains(FTP.GetFullFileList(), l => l.StartsWith("-") && l.EndsWith(" list.txt"));
    }

    [Fact]
    public void DownloadsAndUploads()
    {
        File.WriteAllText(Path.Combine(server.Root, "down.txt"), "one\ntwo\n");
        string local = Path.GetTempFileName();
        FTP.DownloadFile("down.txt", local);
        Assert.Equal("one\r\ntwo\r\n", File.ReadAllText(local));

        File.WriteAllText(local, "sent");
        FTP.UploadFile(local, "up.txt");
        Assert.Equal("sent", File.ReadAllText(Path.Combine(server.Root, "up.txt")));
        File.Delete(local);
    }

    [Fact]
    public void ManagesFoldersAndFiles()
    {
        File.WriteAllText(Path.Combine(server.Root, "old.txt"), "x");
        FTP.CreateDir("made");
        Assert.True(Directory.Exists(Path.Combine(server.Root, "made")));
        FTP.RenameFile("old.txt", "made/new.txt");
        FTP.ChangeDirectory("made");
        Assert.Equal(new[] { "new.txt" }, FTP.GetFileList().Where(n => n != "").ToArray());
        FTP.DeleteFile("new.txt");
        Assert.False(File.Exists(Path.Combine(server.Root, "made", "new.txt")));
        Assert.Throws<Exception>(() => FTP.ChangeDirectory("missing"));
        FTP.Disconnect();
        Assert.False(FTP.Connected);
    }
}
