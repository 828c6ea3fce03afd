using System.IO;

namespace Borland.Delphi
{
    /// <summary>
    /// Delphi text file, writing through a TextWriter.
    /// </summary>
    public class Text
    {
        private readonly TextWriter Writer;

        public Text(TextWriter AWriter)
        {
            Writer = AWriter;
        }

        /// <summary>
        /// Writes S right-aligned in Width characters, or as is when it is longer.
        /// </summary>
        public Text WriteWideString(string S, int Width)
        {
            Writer.Write(S.PadLeft(Width));
            return this;
        }

        public Text WriteLn()
        {
            Writer.WriteLine();
            return this;
        }
    }
}
