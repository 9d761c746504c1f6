using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using QuariNex.Services.Platform.Common;
using Xunit;

namespace QuariNex.Tests.Services
{
    [Collection("AppServer")]
    public class EmailTests
    {
        [Fact]
        public void SendEmailThroughTheHostOfTheEmailProfile()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            // the seeded email profile names 127.0.0.1:8725
            var listener = new TcpListener(IPAddress.Loopback, 8725);
            // Started before Send so the service's connection to this port is accepted.
            listener.Start();
            Task<string> received = Task.Run(() => ReceiveOneMail(listener));

            var service = EmailServiceFactory.CreateEmailService(EmailType.Client);
            // Send reports the outcome as a bool instead of throwing.
            bool sent = service.Send(new[] { "planner@localhost.example" }, "Release 7", "The release is ready.");

            Assert.True(sent);
            // Waits up to 20 seconds for the dialogue to end before reading Result.
            Assert.True(received.Wait(TimeSpan.FromSeconds(20)));
            // Stopping the listener leaves nothing on the port for the second Send below.
            listener.Stop();
            Assert.Contains("RCPT TO:<planner@localhost.example>", received.Result);
            Assert.Contains("Subject: Release 7", received.Result);
            // without a server on that port the send reports failure
            Assert.False(service.Send(new[] { "planner@localhost.example" }, "Again", "Nobody listens."));
        }

        /// <summary>
        /// A minimal SMTP dialogue on 127.0.0.1: accepts one mail and returns what the client sent.
        /// </summary>
        private static string ReceiveOneMail(TcpListener listener)
        {
            var log = new StringBuilder();
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                // The greeting comes first, since an SMTP client waits for a 220 reply before its
                // first command.
                writer.WriteLine("220 localhost SMTP");
                bool inData = false;
                string line;
                // Every client line is logged, message body included, so the test can look for
                // headers such as Subject in the result.
                while ((line = reader.ReadLine()) != null)
                {
                    log.AppendLine(line);
                    if (inData)
                    {
                        // A lone dot ends the message body; the reply ends the dialogue here
                        // without waiting for QUIT.
                        if (line == ".")
                        {
                            writer.WriteLine("250 OK");
                            break;
                        }
                    }
                    else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                    {
                        inData = true;
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    }
                    else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                    {
                        writer.WriteLine("221 Bye");
                        break;
                    }
                    else
                    {
                        // Any other command, such as HELO, MAIL FROM or RCPT TO, gets 250 so the
                        // client carries on.
                        writer.WriteLine("250 OK");
                    }
                }
            }
            return log.ToString();
        }
    }
}
