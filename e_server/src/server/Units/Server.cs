/*
 * Runs a TCP relay on port 1368 in which each connection is served by its own thread, held in a
 * slot of the shared Slots array. Init starts listening and creates the first slot. Each slot's
 * thread blocks accepting a client, then adds a fresh slot so that another connection can be
 * accepted. Threads find their slot by a hash, because DelSlot compacts the array and shifts
 * indexes. Text a client sends is stored in its slot, and that client is sent the latest stored
 * text of every other connected slot.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace server.Units
{
    public sealed class server
    {
        public static TcpListener Listener;

        /// <summary>
        /// Grows by one in AddSlot and shrinks by one in DelSlot, each time through a newly built
        /// array.
        /// </summary>
        public static TSlot[] Slots;

        // Held while Slots or one of its slots is changed, so that threads lose no slot.
        public static readonly object SlotsLock = new object();

        public static void Init()
        {
            Listener = new TcpListener(IPAddress.Any, 1368);
            Listener.Start();
            AddSlot();
        }

        public static void AddSlot()
        {
            lock (SlotsLock)
            {
                // The new slot goes at the end: with 2 slots, index is 2 and a 3-element array
                // receives the old entries first.
                int index = Slots != null ? Slots.Length : 0;
                var newArray = new TSlot[index + 1];
                if (Slots != null)
                    Array.Copy(Slots, newArray, Slots.Length);
                Slots = newArray;

                // The thread is started before Data and Free are set; it waits for the lock to
                // mark its slot in use.
                Slots[index].T = new Thread(Client);
                // The hash is the slot's lasting identity and is passed to the thread, since its
                // index can change when earlier slots are removed.
                Slots[index].Hash = Slots[index].GetHashCode();
                Slots[index].T.Start(Slots[index].Hash);

                Slots[index].Data = "";
                Slots[index].Free = true;
            }
        }

        public static void DelSlot(int Hash)
        {
            lock (SlotsLock)
            {
                // Looks up the current index by hash, because earlier removals may have moved the
                // slot.
                int ID = GetID(Hash);
                Slots[ID].T = null; // Free
                Slots[ID].Hash = 0;
                Slots[ID].Data = null; // Free
                Slots[ID].Free = true;

                // Moves the last entry into the freed position and drops the final element:
                // removing index 1 of [A,B,C] gives [A,C,C], then [A,C]. Slot order is not kept.
                Slots[ID] = Slots[Slots.Length - 1];
                var newArray = new TSlot[Slots.Length - 1];
                Array.Copy(Slots, newArray, newArray.Length);
                Slots = newArray;
            }
        }

        /// <summary>
        /// Scans from index 0 for the first matching hash and returns -1 when none matches. Element
        /// 0 is read before the length check, so at least one slot must exist.
        /// </summary>
        public static int GetID(int Hash)
        {
            int result = -1;
            int i = 0;
            do
            {
                if (Slots[i].Hash == Hash)
                {
                    result = i;
                    break;
                }
                i++;
            } while (i != Slots.Length);
            return result;
        }

        public static void Client(object OHash)
        {
            var Buffer = new byte[257];
            int Hash = (int)OHash;

            Console.Write("#");
            Console.Write(Hash);
            Console.Write(" En attente de conexion");
            Console.WriteLine();

            // Blocks until a client connects; until then the slot stays marked free.
            TcpClient Client = Listener.AcceptTcpClient();
            lock (SlotsLock) Slots[GetID(Hash)].Free = false;

            Console.Write("#");
            Console.Write(Hash);
            Console.Write(" connecté !");
            Console.WriteLine();

            // Keeps a waiting slot available while this thread serves its client.
            AddSlot();

            var SocketData = Client.GetStream();
            try
            {
                // A first read of 0 bytes means the client closed without sending, so the loop is
                // skipped.
                int Read = SocketData.Read(Buffer, 0, Buffer.Length);
                if (Read != 0)
                {
                    string Data = "";
                    do
                    {
                        Data += Encoding.ASCII.GetString(Buffer, 0, Read);
                        // Chunks accumulate until there are at least 8 characters: reads of 5 and
                        // then 4 bytes give a 9-character message, which is stored, relayed and
                        // then cleared.
                        if (Data.Length >= 8)
                        {
                            Console.Write("#");
                            Console.Write(Hash);
                            Console.Write(" Recu : ");
                            Console.Write(Data);
                            Console.WriteLine();

                            lock (SlotsLock) Slots[GetID(Hash)].Data = Data;

                            // Slots is read once, as AddSlot and DelSlot may replace it meanwhile.
                            TSlot[] Current = Slots;
                            for (int i = 0; i < Current.Length; i++)
                            {
                                // Skips the sender and any slot still waiting for a connection.
                                if ((Current[i].Hash != Hash) && (Current[i].Free == false))
                                {
                                    Console.Write("#");
                                    Console.Write(Current[i].Hash);
                                    Console.Write(" : ");
                                    Console.Write(Current[i].Data);
                                    Console.WriteLine();
                                    // Each line starts with the other slot's hash and ends with
                                    // CRLF.
                                    var SendingValue = Encoding.ASCII.GetBytes("#" + Current[i].Hash + " : " + Current[i].Data + "\r\n");
                                    SocketData.Write(SendingValue, 0, SendingValue.Length);
                                }
                            }

                            Data = "";
                        }

                        // The loop ends when the client closes its side and Read returns 0.
                        Read = SocketData.Read(Buffer, 0, Buffer.Length);
                    } while (Read != 0);
                }
            }
            catch (IOException)
            {
                // A connection dropped without a close ends as a close does.
            }

            Console.Write("#");
            Console.Write(Hash);
            Console.Write(" fermé");
            Console.WriteLine();

            Client.Close();
            // Removes the slot only after the client is closed.
            DelSlot(Hash);
        }
    }
}
