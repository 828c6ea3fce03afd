using System.Threading;

namespace server.Units
{
    /// <summary>
    /// One listening or connected client: its thread, hash key, latest message and whether it
    /// still waits for a client. T stays first: the struct's hash comes from it.
    /// </summary>
    public struct TSlot
    {
        public Thread T;
        public int Hash;
        public string Data;
        public bool Free;
    }
}
