namespace client.Units {
    using Borland.Delphi.TextInput;
    using Borland.Delphi.TextOutput;
    using Borland.Delphi.Units;
    using Borland.Delphi;
    using System.Net.Sockets;
    using System.Text;


    public sealed class client {
        public static TcpClient tcpclient;
        public static NetworkStream NS;

        public static void Init() {
            // Connects on construction; if nothing listens on this loopback port, the exception
            // reaches Run's handler.
            tcpclient = new TcpClient("127.0.0.1", 1368);
            NS = tcpclient.GetStream();
            lol();
        }
        public static void lol() {
            string password = "";
            while (tcpclient.Connected) {
                password = Input.ReadWideString();
                Input.ReadLn();

                if (password == "exit") break;

                // ASCII encoding turns non-ASCII characters into '?'. No terminator is added, so
                // lines reach the server back to back.
                byte[] buff = Encoding.ASCII.GetBytes(password);

                NS.Write(buff, 0, buff.Length);
            }
        }

    }
}
