/*
 * Tests the FTP client's static API against the fixture daemon and against a small scripted
 * server. The constructor connects before each test and Dispose disconnects after it, so the
 * client's single static connection is shared state; tests that connect elsewhere replace that
 * connection. Serve takes a free loopback port and answers one client on a background thread,
 * shaping its replies to reach the client's refusal paths and a slow data transfer.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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

    /// <summary>
    /// A one-client server on 127.0.0.1 for what vsftpd won't do: with no listing it refuses PASV;
    /// with an empty one it refuses NLST; else it sends the listing's pieces a pause apart.
    /// </summary>
    static int Serve(params string[] listing)
    {
        // Port 0 lets the system choose a free port, which is read back and returned after the
        // thread starts.
        TcpListener control = new TcpListener(IPAddress.Loopback, 0);
        control.Start();
        new Thread(() =>
        {
            try
            {
                using (TcpClient client = control.AcceptTcpClient())
                {
                    StreamReader input = new StreamReader(client.GetStream());
                    StreamWriter output = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    output.WriteLine("220 ready");
                    // The data listener starts only on PASV. Its port is split into high and low
                    // bytes for the 227 reply: port 50000 gives 195,80, because 195*256+80 =
                    // 50000.
                    TcpListener data = new TcpListener(IPAddress.Loopback, 0);
                    // Reads until the client closes. Any command not scripted, including PASV when
                    // the listing is null, gets 502, except QUIT, which gets 221.
                    for (string command; (command = input.ReadLine()) != null; )
                    {
                        if (command.StartsWith("USER"))
                            output.WriteLine("331 password");
                        else if (command.StartsWith("PASS"))
                            output.WriteLine("230 in");
                        else if (command == "PASV" && listing != null)
                        {
                            data.Start();
                            int port = ((IPEndPoint)data.LocalEndpoint).Port;
                            output.WriteLine("227 Entering Passive Mode (127,0,0,1," + port / 256 + "," + port % 256 + ")");
                        }
                        else if (command == "NLST" && listing.Length > 0)
                        {
                            output.WriteLine("150 here");
                            using (TcpClient d = data.AcceptTcpClient())
                                foreach (string piece in listing)
                                {
                                    d.GetStream().Write(Encoding.ASCII.GetBytes(piece), 0, piece.Length);
                                    // The pause between pieces means the client must keep reading
                                    // until the data connection closes, instead of taking only the
                                    // first chunk.
                                    Thread.Sleep(300);
                                }
                            output.WriteLine("226 done");
                        }
                        else
                            output.WriteLine(command.StartsWith("QUIT") ? "221 bye" : "502 refused");
                    }
                }
            }
            catch (Exception) { }
            // Stopping the listener after the single session means no second client is ever
            // accepted.
            control.Stop();
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)control.LocalEndpoint).Port;
    }

    [Fact]
    public void ListingWaitsForAllItsDataAndARefusalThrows()
    {
        FTP.Connect(FtpServer.Host, Serve("a.txt\r\n", "b.txt\r\n"), "u", "p", 1);
        // Splitting "a.txt\r\nb.txt\r\n" on line breaks leaves a trailing empty entry, so three
        // items come back.
        Assert.Equal(new[] { "a.txt", "b.txt", "" }, FTP.GetFileList());

        FTP.Connect(FtpServer.Host, Serve(), "u", "p", 1);
        // An empty listing makes NLST get 502, and the exception message names that command.
        Assert.Contains("NLST", Assert.Throws<Exception>(() => FTP.GetFileList()).Message);

        // Passing null as the whole params array makes listing null, so PASV is refused.
        FTP.Connect(FtpServer.Host, Serve(null), "u", "p", 1);
        Assert.Contains("PASV", Assert.Throws<Exception>(() => FTP.GetFileList()).Message);
    }

    [Fact]
    public void ConnectLogsInAndWrongPasswordIsRefused()
    {
        Assert.True(FTP.Connected);
        // The failed login's exception names PASS. The test's own disconnect still runs afterwards
        // in Dispose.
        Exception e = Assert.Throws<Exception>(() => FTP.Connect(FtpServer.Host, FtpServer.Port, FtpServer.User, "wrong", 4));
        Assert.Contains("PASS", e.Message);
    }

    [Fact]
    public void ListsNamesAndLongLines()
    {
        File.WriteAllText(Path.Combine(server.Root, "list.txt"), "x");
        Assert.Contains("list.txt", FTP.GetFileList());
        // Long-format lines start with "-" for a regular file and end with the name.
        Assert.Contains(FTP.GetFullFileList(), l => l.StartsWith("-") && l.EndsWith(" list.txt"));
    }

    [Fact]
    public void DownloadsAndUploads()
    {
        File.WriteAllText(Path.Combine(server.Root, "down.txt"), "one\ntwo\n");
        string local = Path.GetTempFileName();
        FTP.DownloadFile("down.txt", local);
        // The downloaded text comes back with each LF turned into CRLF.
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
        // The trailing empty entry is filtered out before comparing.
        Assert.Equal(new[] { "new.txt" }, FTP.GetFileList().Where(n => n != "").ToArray());
        FTP.DeleteFile("new.txt");
        Assert.False(File.Exists(Path.Combine(server.Root, "made", "new.txt")));
        Assert.Throws<Exception>(() => FTP.ChangeDirectory("missing"));
        FTP.Disconnect();
        Assert.False(FTP.Connected);
    }
}
