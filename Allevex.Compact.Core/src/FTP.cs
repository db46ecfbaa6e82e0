/*
 * Runs a single static FTP session: one control socket and a connected flag are shared by every
 * operation, so only one session exists at a time. Connect opens the socket, reads the greeting
 * and logs in with USER and PASS. After that, each command goes through SendRequest, which writes
 * one CRLF-terminated line and reads one reply through ReceiveFtpResponse. Transfers first open a
 * passive data socket, then send the command, move the data over that socket and close it, and
 * only then read the final reply from the control channel. Failures are thrown as exceptions
 * carrying the server's reply text, and a reply code of 0 means nothing arrived within the
 * timeout.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;
using System.Threading;
namespace Allevex.Compact.Core
{
    public class FTP
    {
        /// <summary>
        /// Receive timeout in milliseconds. Connect sets it, and the polling loops split it into
        /// 100 ms ticks, so 20000 gives 200 ticks.
        /// </summary>
        static int timeout = 0;
        /// <summary>
        /// Used when Connect is given 0 seconds.
        /// </summary>
        static int timeoutDefault = 20000;

        /// <summary>
        /// Control-channel socket used by every command; Connect replaces it each time it is
        /// called.
        /// </summary>
        static Socket socket = null;
        static bool connected = false;

        public static bool Connected
        {
            get { return connected; }
        }

        /// <summary>
        /// Called first by each public command except Connect and Disconnect; it throws until
        /// Connect has finished logging in.
        /// </summary>
        private static void CheckConnect()
        {
            if (!connected)
            {
                throw new Exception("Соединение закрыто");
            }
        }

        /// <summary>
        /// Treats host as a literal IP address, or failing that resolves it through DNS and takes
        /// the first address. It then tries to connect up to 15 times with a one-second pause
        /// between attempts, so an unreachable endpoint takes about 14 seconds before the last
        /// error is rethrown with the address and port.
        /// </summary>
        private static Socket OpenSocket(string host, int port)
        {
            // определяем IP-адрес
            IPAddress ip;
            try
            {
                ip = IPAddress.Parse(host);
            }
            catch
            {
                try
                {
                    // The first address may be IPv4 or IPv6; the socket below is created with that
                    // address's family.
                    ip = Dns.GetHostEntry(host).AddressList[0];
                }
                catch (Exception e)
                {
                    throw new Exception("Не могу найти " + host + "\r\n" + e.Message);
                }
            }

            // определяем эндпойнт-инфо для соединения
            IPEndPoint ep = new IPEndPoint(ip, port);

            // создаем сокет и подключаемся
            Socket sock = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            for (int i = 0; i < 15; i++)
            {
                try
                {
                    sock.Connect(ep);
                    break;
                }
                catch (Exception e)
                {
                    // Only the fifteenth failed attempt (i = 14) closes the socket and gives up.
                    if (i < 14)
                    {
                        // ждем секунду
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        sock.Close();
                        throw new Exception("Не могу подключиться к " + ip + ":" + port.ToString() + "\r\n" + e.Message);
                    }
                }
            }

            return sock;
        }

        /// <summary>
        /// Sends PASV on the control channel and connects to the address and port in the reply.
        /// Callers do this before RETR, STOR, LIST or NLST so that the server is already listening
        /// when the transfer command arrives.
        /// </summary>
        private static Socket OpenDataSocket()
        {
            Socket sock = null;
            try
            {
                FtpResponse resp = SendRequest("PASV");
                if (resp.Code == 0)
                {
                    throw new Exception("Не могу открыть канал передачи данных. Сервер не отвечает.");
                }
                else if (resp.Code != 227)
                {
                    throw new Exception("Не могу открыть канал передачи данных. PASV-ответ: " + resp.Text);
                }
                else
                {
                    // извлекаем из FTP-ответа IP и порт
                    // ответ сервера имеет вид
                    // xxx Entering Passive Mode (d,d,d,d,d,d)
                    int begin = resp.Text.IndexOf('(');
                    int end = resp.Text.IndexOf(')');
                    // Takes the text between the parentheses: "(192,168,1,5,19,137)" splits into
                    // six pieces.
                    string ip_port = resp.Text.Substring(begin + 1, end - begin - 1);
                    string[] pieces = ip_port.Split(',');
                    try
                    {
                        // Each of the six fields must parse as an integer; a missing or
                        // non-numeric piece is reported as a format error that includes the PASV
                        // reply.
                        int.Parse(pieces[0]);
                        int.Parse(pieces[1]);
                        int.Parse(pieces[2]);
                        int.Parse(pieces[3]);
                        int.Parse(pieces[4]);
                        int.Parse(pieces[5]);
                    }
                    catch
                    {
                        throw new Exception("Не могу открыть канал передачи данных. Неверный формат полученного IP. PASV-ответ: " + resp.Text);
                    }
                    string ip = pieces[0] + "." + pieces[1] + "." + pieces[2] + "." + pieces[3];
                    // The port is the high byte times 256 plus the low byte: 19*256+137 = 4993.
                    int port = int.Parse(pieces[4]) * 256 + int.Parse(pieces[5]);
                    sock = OpenSocket(ip, port);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return sock;
        }

        /// <summary>
        /// Reads one byte at a time and decodes it as ASCII. It first waits up to the timeout in
        /// 100 ms steps for data to appear; if none arrives, the result is an empty string. With
        /// signEnd set, as for control replies, it stops once the text ends with signEnd and
        /// nothing more is buffered. With signEnd null, as for data channels, it reads until the
        /// peer closes the connection (Receive returns 0) or no data arrives within the timeout.
        /// </summary>
        private static string ReceiveData(Socket socket, string signEnd)
        {
            string responce = "";
            try
            {
                int count = timeout / 100;
                for (int i = 0; (socket.Available == 0) && (i != count); i++)
                {
                    Thread.Sleep(100);
                }
                byte[] buffer = new byte[1];
                int bytes = 0;
                int totalBytes = 0;
                // Poll takes microseconds, hence timeout in ms times 1000. When signEnd is given,
                // only bytes already buffered are read.
                while ((socket.Available != 0) || (signEnd == null && socket.Poll(timeout * 1000, SelectMode.SelectRead)))
                {
                    bytes = socket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                    if (bytes == 0)
                    {
                        break;
                    }
                    totalBytes += bytes;
                    responce += Encoding.ASCII.GetString(buffer, 0, bytes);
                    // The Available check means that if more bytes are already waiting after a
                    // CRLF, they are read into the same string instead of being left for the next
                    // reply.
                    if ((!string.IsNullOrEmpty(signEnd)) && (responce.Length >= signEnd.Length)
                        && (responce.EndsWith(signEnd)) && (socket.Available == 0))
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return responce;
        }

        private static string ReceiveData(Socket socket)
        {
            return ReceiveData(socket, null);
        }

        /// <summary>
        /// Reads one control reply up to CRLF. An empty read becomes an FtpResponse with Code 0,
        /// which callers treat as the server not answering.
        /// </summary>
        private static FtpResponse ReceiveFtpResponse()
        {
            string response = ReceiveData(socket, "\r\n");
            return new FtpResponse(response);
        }

        /// <summary>
        /// Sends the file unchanged in 1 KB chunks. The caller closes the data socket afterwards,
        /// which tells the server in stream mode that the upload has ended.
        /// </summary>
        private static void SendDataFromFile(Socket socket, string fileName)
        {
            byte[] buffer = new byte[1024];
            using (FileStream reader = File.OpenRead(fileName))
            {
                while (true)
                {
                    int bytesRead = reader.Read(buffer, 0, buffer.Length);
                    if (bytesRead == 0)
                    {
                        break;
                    }
                    socket.Send(buffer, 0, bytesRead, SocketFlags.None);
                }
            }
        }

        /// <summary>
        /// Writes received data to a newly created file and rewrites line endings: each CR byte is
        /// dropped and each LF becomes CR LF, so a chunk can at most double, hence newBuffer is
        /// twice bytesRead. For example, receiving "a\r\nb\n" (5 bytes) writes "a\r\nb\r\n" (6
        /// bytes) and adds 5 to the total. The count returned is bytes received, not written. The
        /// loop ends after a full timeout with no data, or when fileSize is nonzero and the
        /// received count equals it exactly.
        /// </summary>
        private static int ReceiveDataToFile(Socket socket, string fileName, int fileSize)
        {
            int count = timeout / 100;
            int tik = 0;
            byte[] buffer = new byte[1024];
            int bytesRead = 0;
            int totalBytes = 0;
            using (FileStream writer = File.Create(fileName))
            {
                do
                {
                    // tik counts idle 100 ms ticks and is reset whenever data arrives, so the
                    // timeout limits each silence, not the whole transfer.
                    while ((socket.Available == 0) && (tik != count))
                    {
                        Thread.Sleep(100);
                        tik++;
                    }
                    while (socket.Available != 0)
                    {
                        tik = 0;
                        bytesRead = socket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                        byte[] newBuffer = new byte[bytesRead * 2];
                        int j = 0;
                        for (int i = 0; i < bytesRead; i++)
                        {
                            if (buffer[i] != 13)
                            {
                                if (buffer[i] == 10)
                                {
                                    newBuffer[j]  = 13;
                                    j++;
                                    newBuffer[j] = 10;
                                    j++;
                                }
                                else
                                {
                                    newBuffer[j] = buffer[i];
                                    j++;
                                }
                            }    
                        }
                        totalBytes += bytesRead;
                        writer.Write(newBuffer, 0, j);
                    }
                } while ((tik != count) && (fileSize == 0 || fileSize != totalBytes));
            }
            return totalBytes;
        }

        private static void ReceiveDataToFile(Socket socket, string fileName)
        {
            ReceiveDataToFile(socket, fileName, 0);
        }

        /// <summary>
        /// Rejects any command containing CR or LF, so one call cannot put a second command line on
        /// the control channel. It then sends the request plus CRLF and returns the next reply; a
        /// null request sends a bare CRLF.
        /// </summary>
        private static FtpResponse SendRequest(string request)
        {
            if (request != null && (request.IndexOf('\r') >= 0 || request.IndexOf('\n') >= 0))
            {
                throw new Exception("Недопустимые символы в команде.");
            }
            byte[] cmd = Encoding.ASCII.GetBytes((request + "\r\n").ToCharArray());
            socket.Send(cmd, 0, cmd.Length, SocketFlags.None);
            return ReceiveFtpResponse();
        }

        /// <summary>
        /// Closes any existing session first, showing errors from that step in a message box
        /// instead of throwing them. It converts timeout from seconds to milliseconds, with 0
        /// meaning the 20-second default. It then expects a 220 greeting. USER must return 230
        /// (logged in, no password needed) or 331 (password required), and after 331, PASS must
        /// return 202 or 230. Any other code closes the socket and throws, and connected becomes
        /// true only after every step succeeds.
        /// </summary>
        public static void Connect(string host, int port, string userName, string userPassword, int timeout)
        {
            if (connected)
            {
                try
                {
                    Disconnect();
                    socket.Close();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message ?? "");
                }
            }
            FTP.timeout = timeout * 1000;
            if (FTP.timeout == 0)
                FTP.timeout = timeoutDefault;

            socket = OpenSocket(host, port);
            FtpResponse resp = ReceiveFtpResponse();
            if (resp.Code == 0)
            {
                socket.Close();
                throw new Exception("Не могу подключиться. Сервер не отвечает.");
            }
            if (resp.Code != 220)
            {
                socket.Close();
                throw new Exception("Не могу подключиться. Сервер отклонил подключение. Ответ сервера: " + resp.Text);
            }
            resp = SendRequest("USER " + userName);
            if (resp.Code == 0)
            {
                socket.Close();
                throw new Exception("Не могу авторизоваться на сервере. Сервер не отвечает.");
            }
            if ((resp.Code != 331) && (resp.Code != 230))
            {
                socket.Close();
                throw new Exception("Не могу авторизоваться не сервере. Ошибка логина. USER-ответ: " + resp.Text);
            }
            if (resp.Code == 331)
            {
                resp = SendRequest("PASS " + userPassword);
                if (resp.Code == 0)
                {
                    socket.Close();
                    throw new Exception("Не могу авторизоваться на сервере. Сервер не отвечает.");
                }
                if ((resp.Code != 202) && (resp.Code != 230))
                {
                    socket.Close();
                    throw new Exception("Не могу авторизоваться не сервере. Ошибка пароля. PASS-ответ: " + resp.Text);
                }
            }
            connected = true;
        }

        /// <summary>
        /// Reads the QUIT reply before closing the socket; the flag is cleared only after both
        /// calls return.
        /// </summary>
        public static void Disconnect()
        {
            if (connected)
            {
                SendRequest("QUIT");
                socket.Close();
                connected = false;
            }
        }

        /// <summary>
        /// This method and the next three each send one command and throw, with the reply text, on
        /// any code other than their success code: 250 for CWD and DELE, 257 for MKD.
        /// </summary>
        public static void ChangeDirectory(string directory)
        {
            CheckConnect();

            FtpResponse resp = SendRequest("CWD " + directory);
            if (resp.Code == 0)
            {
                throw new Exception("Не могу выбрать директорию " + directory + ". Сервер не отвечает.");
            }
            else if (resp.Code != 250)
            {
                throw new Exception("Не могу выбрать директорию " + directory + ". CWD-ответ: " + resp.Text);
            }
        }

        public static void DeleteFile(string file)
        {
            CheckConnect();

            FtpResponse resp = SendRequest("DELE " + file);
            if (resp.Code == 0)
            {
                throw new Exception("Не могу удалить файл " + file + ". Сервер не отвечает.");
            }
            else if (resp.Code != 250)
            {
                throw new Exception("Не могу удалить файл " + file + ". DELE-ответ: " + resp.Text);
            }
        }

        public static void CreateDir(string dir)
        {
            CheckConnect();

            FtpResponse resp = SendRequest("MKD " + dir);
            if (resp.Code == 0)
            {
                throw new Exception("Не могу создать директорию " + dir + ". Сервер не отвечает.");
            }
            else if (resp.Code != 257)
            {
                throw new Exception("Не могу создать директорию " + dir + ". MKD-ответ: " + resp.Text);
            }
        }

        public static void RenameFile(string currentFileName, string newFileName)
        {
            CheckConnect();

            // RNTO is sent only after RNFR returns 350, the server's request for the new name.
            FtpResponse resp = SendRequest("RNFR " + currentFileName);
            if (resp.Code == 0)
            {
                throw new Exception("Не могу переименовать файл. Сервер не отвечает.");
            }
            else if (resp.Code != 350)
            {
                throw new Exception("Не могу переименовать файл. RNFR-ответ: " + resp.Text);
            }
            else
            {
                resp = SendRequest("RNTO " + newFileName);
                if (resp.Code == 0)
                {
                    throw new Exception("Не могу переименовать файл. Сервер не отвечает.");
                }
                else if (resp.Code != 250)
                {
                    throw new Exception("Не могу переименовать файл. RNTO-ответ: " + resp.Text);
                }
            }
        }

        /// <summary>
        /// Opens the passive channel before NLST, reads until the server closes it, and then reads
        /// the completion reply from the control channel. Names are split on LF after CR is
        /// removed, so a trailing newline leaves an empty last element. A final code of 0 (no
        /// completion reply within the timeout) is accepted, as are 226 and 250.
        /// </summary>
        public static string[] GetFileList()
        {
            CheckConnect();

            string[] files = null;
            FtpResponse response;
            Socket dataSocket = OpenDataSocket();
            try
            {
                response = SendRequest("NLST");
                if (response.Code == 0)
                {
                    throw new Exception("Не могу получить список файлов. Сервер не отвечает.");
                }
                else if ((response.Code != 150) && (response.Code != 125))
                {
                    throw new Exception("Не могу получить список файлов. NLST-ответ: " + response.Text);
                }
                else
                {
                    string buffer = ReceiveData(dataSocket).Replace("\r", "");
                    files = buffer.Split('\n');
                }
            }
            finally
            {
                // The data socket is closed even on error; the completion reply after this block
                // is read only when no exception was thrown.
                dataSocket.Close();
            }
            response = ReceiveFtpResponse();
            if ((response.Code != 226) && (response.Code != 250) && (response.Code != 0))
            {
                throw new Exception("Получение списка файлов завершилось неудачно. NLST-результат: " + response.Text);
            }
            return files;
        }

        /// <summary>
        /// Same flow as GetFileList but uses LIST, so each element is a server-formatted listing
        /// line rather than a bare name.
        /// </summary>
        public static string[] GetFullFileList()
        {
            CheckConnect();

            string[] files;
            FtpResponse response;
            Socket dataSocket = OpenDataSocket();
            try
            {
                response = SendRequest("LIST");
                if (response.Code == 0)
                {
                    throw new Exception("Не могу получить список файлов. Сервер не отвечает.");
                }
                else if ((response.Code != 150) && (response.Code != 125))
                {
                    throw new Exception("Не могу получить список файлов. LIST-ответ: " + response.Text);
                }
                else
                {
                    string buffer = ReceiveData(dataSocket).Replace("\r", "");
                    files = buffer.Split('\n');
                }
            }
            finally
            {
                dataSocket.Close();
            }
            response = ReceiveFtpResponse();
            if ((response.Code != 226) && (response.Code != 250) && (response.Code != 0))
            {
                throw new Exception("Получение списка файлов завершилось неудачно. LIST-результат: " + response.Text);
            }
            return files;
        }

        /// <summary>
        /// Deletes any existing local file, asks SIZE for the expected byte count, and then runs
        /// RETR over a passive channel. If fewer bytes than SIZE reported are received, the partial
        /// file is deleted and an exception is thrown.
        /// </summary>
        public static void DownloadFile(string remoteFileName, string localFileName)
        {
            CheckConnect();

            if (File.Exists(localFileName))
            {
                try
                {
                    File.Delete(localFileName);
                }
                catch (Exception e)
                {
                    throw new Exception("Не могу удалить файл " + localFileName + "\r\n" + e.Message);
                }
            }

            FtpResponse response = SendRequest("SIZE " + remoteFileName);
            if (response.Code == 0)
            {
                throw new Exception("Не могу получить размер файла " + remoteFileName +
                    ". Сервер не отвечает.");
            }
            if (response.Code != 213)
            {
                throw new Exception("Не могу получить размер файла " + remoteFileName +
                    ". SIZE-ответ: " + response.Text);
            }
            // Skips the three-digit code and the space: "213 1024\r\n" gives 1024. Convert.ToInt32
            // limits sizes to the int range.
            string tmp = response.Text.Substring(4);
            int fileSize = Convert.ToInt32(tmp.TrimEnd('\r', '\n'));
 
            Socket dataSocket = OpenDataSocket();
            try
            {
                response = SendRequest("RETR " + remoteFileName);
                if (response.Code == 0)
                {
                    throw new Exception("Не могу скачать файл " + remoteFileName + ". Сервер не отвечает.");
                }
                else if ((response.Code != 150) && (response.Code != 125))
                {
                    if (response.Code == 550)
                    {
                        throw new Exception("Не могу скачать файл " + remoteFileName +
                            ". Файл " + remoteFileName + " недоступен.");
                    }
                    throw new Exception("Не могу скачать файл " + remoteFileName + ". RETR-ответ: " +
                        response.Text);
                }
                else
                {
                    // Passing fileSize lets ReceiveDataToFile stop as soon as that many bytes have
                    // arrived instead of waiting out the timeout.
                    if (ReceiveDataToFile(dataSocket, localFileName, fileSize) < fileSize)
                    {
                        if (File.Exists(localFileName))
                        {
                            File.Delete(localFileName);
                        }
                        throw new Exception("Файл " + remoteFileName + " скачан не полностью.");
                    }
                }
            }
            finally
            {
                dataSocket.Close();
            }
            response = ReceiveFtpResponse();
            if ((response.Code != 226) && (response.Code != 250) && (response.Code != 0))
            {
                throw new Exception("Загрузка файла " + remoteFileName +
                    " завершилась неуадачно. RETR-результат: " + response.Text);
            }
        }

        /// <summary>
        /// Sends the file with STOR. The using block closes the data socket before the completion
        /// reply is read, because closing it is what ends the upload for the server.
        /// </summary>
        public static void UploadFile(string localFileName, string remoteFileName)
        {
            CheckConnect();

            if (!File.Exists(localFileName))
            {
                throw new Exception("Не могу найти файл '" + localFileName + "'\r\n");
            }
            FtpResponse response;
            using (Socket dataSocket = OpenDataSocket())
            {
                response = SendRequest("STOR " + remoteFileName);
                if (response.Code == 0)
                {
                    throw new Exception("Не могу отправить файл " + localFileName + ". Сервер не отвечает.");
                }
                else if ((response.Code != 150) && (response.Code != 125))
                {
                    throw new Exception("Не могу отправить файл " + localFileName + ". STOR-ответ: " +
                        response.Text);
                }
                else
                {
                    SendDataFromFile(dataSocket, localFileName);
                }
            }
            // As with downloads, a code of 0 is accepted alongside 226 and 250.
            response = ReceiveFtpResponse();
            if ((response.Code != 226) && (response.Code != 250) && (response.Code != 0))
            {
                throw new Exception("Отправка файла " + localFileName +
                    " завершилась неудачно. STOR-результат: " + response.Text);
            }
        }
    }


}
