/*
 * Sets the Delphi runtime's console flag, then starts the TCP server through its Init method.
 */
using server.Units;

namespace e_server.Units
{
    /// <summary>
    /// Main entry point
    /// </summary>
    public sealed class e_server
    {
        public static void Main()
        {
            Borland.Delphi.Units.System.IsConsole = true;
            server.Units.server.Init();
        }
    }
}
