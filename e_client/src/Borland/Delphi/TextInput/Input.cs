namespace Borland.Delphi.TextInput
{
    /// <summary>
    /// Delphi's standard input text file, read from the console a line at a time.
    /// </summary>
    public sealed class Input
    {
        /// <summary>
        /// Whether the current line was read and only its line end is left.
        /// </summary>
        private static System.Boolean AtLineEnd;

        /// <summary>
        /// Returns the characters up to the line end and leaves the line end unread; "" at the
        /// end of input.
        /// </summary>
        public static System.String ReadWideString()
        {
            if (AtLineEnd)
                return "";
            AtLineEnd = true;
            return System.Console.In.ReadLine() ?? "";
        }

        /// <summary>
        /// Skips past the line end (CR LF or LF), reading the line first when it is still unread.
        /// </summary>
        public static void ReadLn()
        {
            if (!AtLineEnd)
                System.Console.In.ReadLine();
            AtLineEnd = false;
        }
    }
}
