using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CKSync2.Tests
{
    public class GatewayTests
    {
        public GatewayTests()
        {
            Ui.Reset();
        }

        [Fact]
        public void AGoodLoginGetsTheAnswerAsJson()
        {
            CKResponse response = Ui.Run(() => CKRequest.Send("LoadCKWriteableGroups"));
            Assert.True(response.isOK());
            Assert.Equal("{\"1\":\"Gottesdienste\",\"2\":\"Jugend\"}", response.JSON);
        }

        [Fact]
        public void AnErrorFromTheGatewayIsShownWithItsMessage()
        {
            CKResponse? response = null;
            // BeginInvoke queues Send on the UI thread and returns at once, so the test thread
            // stays free to answer the dialog that the error brings up.
            Ui.Main.BeginInvoke(new Action(() => response = CKRequest.Send("DeleteCKEvent", "EventID=999")));
            Assert.Equal(new[] { "ACHTUNG Fehler von CKalender" }, Ui.Person("OK"));
            // The response is awaited only after the dialog has been answered, since response is
            // still unset while the dialog is open.
            Ui.WaitUntil(() => response != null);
            Assert.Equal("Termin 999 nicht gefunden!", response!.Error);
        }

        [Fact]
        public void RequestsGoThroughTheProxyFromTheSettingsWithItsCredentials()
        {
            using (Proxy proxy = new Proxy())
            {
                // The gateway URL is a static setting shared by all tests, so it is saved here and
                // restored in finally, even when an assertion fails.
                string gatewayURL = CKInit.CK_SYNC_GATEWAY_URL;
                // dieser Name ist nur über den Proxy zu erreichen
                CKInit.CK_SYNC_GATEWAY_URL = "http://ckalender.test/";
                try
                {
                    Ui.Run(() =>
                    {
                        Ui.Einstellungen.tbProxyURL.Text = "http://127.0.0.1";
                        Ui.Einstellungen.tbProxyPort.Text = proxy.Port.ToString();
                        Ui.Einstellungen.tbProxyNutzername.Text = "gemeinde";
                        Ui.Einstellungen.tbProxyPasswort.Text = "geheim";
                    });
                    Ui.Click("cbCKtoOL");
                    // Ticking cbCKtoOL loads the readable groups; the wait lasts until three of
                    // them are selected, and only then are the recorded credentials checked.
                    Ui.WaitUntil(() => Ui.Run(() => Ui.Get<ListBox>("lbCKReadableGroups").SelectedItems.Count) == 3);
                    Assert.Contains("gemeinde:geheim", proxy.Credentials);
                }
                finally
                {
                    CKInit.CK_SYNC_GATEWAY_URL = gatewayURL;
                }
            }
        }

        // Ein Proxy auf diesem Rechner: verlangt Anmeldedaten (Basic) und reicht jede Anfrage an den
        // Gateway-Stand-in weiter
        private sealed class Proxy : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which Port later reads back from the bound
            /// endpoint.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Credentials = new List<string>();

            public Proxy()
            {
                listener.Start();
                // The thread runs in the background so that it cannot keep the test process alive;
                // Dispose stops the listener, which makes AcceptTcpClient throw and ends the loop.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            private void Serve()
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    using (client)
                    {
                        NetworkStream stream = client.GetStream();
                        string head = "";
                        // The head is read one byte at a time up to the blank line, so no byte of
                        // the body is consumed along with it.
                        while (!head.EndsWith("\r\n\r\n"))
                        {
                            head += (char)stream.ReadByte();
                        }
                        string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
                        string? authorization = lines.FirstOrDefault(line => line.StartsWith("Proxy-Authorization: Basic "));
                        string? contentLength = lines.FirstOrDefault(line => line.StartsWith("Content-Length: "));
                        // 16 is the length of "Content-Length: "; without that header the body is
                        // empty.
                        byte[] body = new byte[contentLength == null ? 0 : int.Parse(contentLength.Substring(16))];
                        // Read may return fewer bytes than asked for, so the loop continues until
                        // the whole body has arrived.
                        for (int read = 0; read < body.Length;)
                        {
                            read += stream.Read(body, read, body.Length - read);
                        }
                        byte[] answer = new byte[0];
                        // Without Proxy-Authorization the client gets 407 and the Basic challenge,
                        // which makes it send the request again with credentials.
                        string status = "407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"Gemeinde\"";
                        if (authorization != null)
                        {
                            // 27 is the length of "Proxy-Authorization: Basic "; the Base64 rest
                            // decodes to user:password, for example "gemeinde:geheim", and the
                            // body is then posted on to the gateway.
                            Credentials.Add(Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(27))));
                            answer = new WebClient().UploadData("http://127.0.0.1:" + Ui.GatewayPort + "/", body);
                            status = "200 OK";
                        }
                        // Content-Length tells the client where the answer ends, and Connection:
                        // close matches the handling of exactly one request per connection.
                        byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(response, 0, response.Length);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }
    }
}
