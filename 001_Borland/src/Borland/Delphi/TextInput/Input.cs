namespace Borland.Delphi.TextInput
{
    /// <summary>
    /// Delphi's standard input text file, read from the console a line at a time.
    /// </summary>
    public sealed class Input
    {
        /// <summary>
        /// What is left of the current line before its line end; null once the line end is skipped.
        /// </summary>
        private static System.String Line;

        /// <summary>
        /// Returns the characters up to the line end and leaves the line end unread; "" at the
        /// end of input.
        /// </summary>
        public static System.String ReadWideString()
        {
            System.String S = Line ?? System.Console.In.ReadLine() ?? "";
            Line = "";
            return S;
        }

        /// <summary>
        /// Skips past the line end (CR LF or LF), reading the line first when it is still unread.
        /// </summary>
        public static void ReadLn()
        {
            if (Line == null)
                System.Console.In.ReadLine();
            Line = null;
        }
    }
}
