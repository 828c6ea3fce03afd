/*
 * Connects by TCP to a fixed local endpoint, then runs two loops over one shared stream. A
 * background thread prints received bytes as ASCII text, while the calling thread reads console
 * lines and writes them as ASCII until exit is typed or the connection drops. Init must run first,
 * because both loops use the static fields it sets.
 */
namespace client.Units {
    using Borland.Delphi.TextInput;
    using Borland.Delphi.TextOutput;
    using Borland.Delphi.Units;
    using Borland.Delphi;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;


    public sealed class client {
        public static TcpClient tcpclient;
        public static NetworkStream NS;

        public static void Init() {
            tcpclient = new TcpClient("127.0.0.1", 1368);
            NS = tcpclient.GetStream();
            // Shows what the server sends while lines are typed.
            new Thread(Receive) { IsBackground = true }.Start();
            SendLines();
        }
        public static void Receive() {
            byte[] buff = new byte[257];
            try {
                int Read;
                // Read returns 0 when the peer closes the connection, which ends the loop.
                while ((Read = NS.Read(buff, 0, buff.Length)) != 0)
                    Output.WriteWideString(Encoding.ASCII.GetString(buff, 0, Read), 0);
            }
            catch (IOException) {
                // The connection is gone; the next write in SendLines reports it.
            }
        }
        public static void SendLines() {
            string line = "";
            while (tcpclient.Connected) {
                line = Input.ReadWideString();
                Input.ReadLn();

                // The word exit itself is not sent.
                if (line == "exit") break;

                // No line terminator is added, so the server receives only the typed characters.
                byte[] buff = Encoding.ASCII.GetBytes(line);

                NS.Write(buff, 0, buff.Length);
            }
        }

    }
}
