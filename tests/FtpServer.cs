/*
 * Runs a real FTP daemon on loopback as a class fixture for the FTP tests. It creates a
 * per-process root folder, makes sure a local account exists with that folder as its home, writes
 * a config file beside the folder, starts the daemon in the foreground, and polls the control port
 * until it accepts a connection. Dispose kills the daemon and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Debian's vsftpd on 127.0.0.1 in passive mode, serving a test folder to a local account;
/// started before the FTP tests and stopped after them (needs root to make the account).
/// </summary>
public class FtpServer : IDisposable
{
    public const string Host = "127.0.0.1";
    public const int Port = 2121;
    public const string User = "ftptest";
    public const string Password = "ftptest-secret";
    /// <summary>
    /// The process id in the name keeps concurrent runs from sharing a folder.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "ftptest-" + Process.GetCurrentProcess().Id);
    readonly Process server;

    public FtpServer()
    {
        Directory.CreateDirectory(Root);
        Run("chmod", "777 " + Root);
        // id exits nonzero when the account is missing, so useradd runs only the first time;
        // usermod then points the home at this run's folder.
        if (Run("id", User) != 0)
            Run("useradd", "-M -s /bin/sh -d " + Root + " " + User);
        Run("usermod", "-d " + Root + " " + User);
        Run("sh", "-c \"echo " + User + ":" + Password + " | chpasswd\"");
        string conf = Path.Combine(Root, "..", "ftptest-" + Process.GetCurrentProcess().Id + ".conf");
        File.WriteAllText(conf, "listen=YES\nlisten_address=" + Host + "\nlisten_port=" + Port
            + "\nlocal_enable=YES\nwrite_enable=YES\npasv_enable=YES\npasv_address=" + Host
            + "\npasv_min_port=2122\npasv_max_port=2140\nseccomp_sandbox=NO\nisolate=NO\nisolate_network=NO\nbackground=NO\n");
        server = Process.Start(new ProcessStartInfo("vsftpd", conf) { UseShellExecute = false });
        // Fifty tries 100 ms apart give the daemon about five seconds to start listening.
        for (int i = 0; i < 50; i++)
        {
            try { using (new TcpClient(Host, Port)) return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new Exception("vsftpd did not start");
    }

    static int Run(string file, string args)
    {
        // Standard error is redirected so the tools' messages stay off the test output; only the
        // exit code is returned.
        using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true }))
        {
            p.WaitForExit();
            return p.ExitCode;
        }
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
        Directory.Delete(Root, true);
    }
}
