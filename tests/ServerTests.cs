/*
 * Runs the built server and talks to it over loopback on port 1368, reading its console log, where
 * a slot's hash prints as a possibly negative integer. One test follows two clients through
 * messages, a normal close and a reset. The other opens and closes 400 connections at once and
 * expects a close line for each.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    [Collection("port 1368")]
    public class ServerTests
    {
        private static StreamReader Reader(TcpClient client)
        {
            // A 20-second receive timeout makes a missing reply fail the test instead of blocking
            // it.
            client.ReceiveTimeout = 20000;
            return new StreamReader(client.GetStream(), Encoding.ASCII);
        }

        private static void Send(TcpClient client, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            client.GetStream().Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void RelaysEachClientsLatestMessageToTheOthers()
        {
            using var server = new RunningProgram("e_server");
            server.WaitFor(@"^#-?\d+ En attente de conexion$");

            using var a = new TcpClient("127.0.0.1", 1368);
            string hashA = server.WaitFor(@"^#(-?\d+) connecté !$")[0].Groups[1].Value;
            // After each accepted client a fresh slot waits, so the waiting lines grow by one per
            // connection.
            server.WaitFor(" En attente de conexion$", 2);
            using var b = new TcpClient("127.0.0.1", 1368);
            string hashB = server.WaitFor(@"^#(-?\d+) connecté !$", 2)[1].Groups[1].Value;
            server.WaitFor(" En attente de conexion$", 3);

            // A's message is stored; A gets B's latest text, still empty.
            Send(a, "message-A1");
            server.WaitFor("^#" + hashA + " Recu : message-A1$");
            Assert.Equal("#" + hashB + " : ", Reader(a).ReadLine());

            // Under 8 characters, B's first send waits for the next one.
            Send(b, "hi");
            // The pause keeps "hi" and "there!!" in separate reads, so the server meets the short
            // piece alone.
            Thread.Sleep(300);
            Send(b, "there!!");
            StreamReader readerB = Reader(b);
            Assert.Equal("#" + hashA + " : message-A1", readerB.ReadLine());
            server.WaitFor("^#" + hashB + " Recu : hithere!!$");
            Assert.DoesNotContain("Recu : hi\n", server.Output);

            b.Close();
            server.WaitFor("^#" + hashB + " fermé$");

            // A connection reset ends A's slot the same way, and the server goes on.
            a.Client.Close(0);
            server.WaitFor("^#" + hashA + " fermé$");
            using var c = new TcpClient("127.0.0.1", 1368);
            server.WaitFor(@"^#-?\d+ connecté !$", 3);
        }

        [Fact]
        public void KeepsEverySlotWhenClientsComeAndGoAtOnce()
        {
            using var server = new RunningProgram("e_server");
            server.WaitFor(" En attente de conexion$");

            // Twenty workers each open and close twenty connections, 400 in all, the count waited
            // for below.
            Enumerable.Range(0, 20).AsParallel().WithDegreeOfParallelism(20).ForAll(n =>
            {
                for (int k = 0; k < 20; k++)
                    new TcpClient("127.0.0.1", 1368).Close();
            });
            server.WaitFor(" fermé", 400);
        }
    }
}
