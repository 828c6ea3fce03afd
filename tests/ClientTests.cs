/*
 * Runs the built client against a listener this test owns on port 1368. The client must print each
 * line the server sends, send each typed line without its line end, and stop at "exit". When
 * nothing listens, it must print the socket error and end by itself.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Tests
{
    [Collection("port 1368")]
    public class ClientTests
    {
        [Fact]
        public void ShowsWhatTheServerSendsAndSendsTypedLinesUntilExit()
        {
            var listener = new TcpListener(IPAddress.Loopback, 1368);
            listener.Start();
            try
            {
                // Started only after listener.Start, so the client's connect finds the port open.
                using var client = new RunningProgram("e_client");
                using TcpClient connection = listener.AcceptTcpClient();
                connection.GetStream().Write(Encoding.ASCII.GetBytes("#7 : relayed\r\n"));
                client.WaitFor("^#7 : relayed$");
                client.Input.Write("hello\nworld\r\nexit\nafter\n");
                client.Input.Close();
                connection.ReceiveTimeout = 20000;
                // ReadToEnd returns only once the client closes the connection, so "after" must
                // never arrive. The 20-second receive timeout turns a hang into a failure.
                Assert.Equal("helloworld", new StreamReader(connection.GetStream(), Encoding.ASCII).ReadToEnd());
                client.WaitForExit();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PrintsTheErrorWhenNothingListens()
        {
            using var client = new RunningProgram("e_client");
            Assert.StartsWith("SocketException: ", client.WaitForExit());
        }
    }
}
