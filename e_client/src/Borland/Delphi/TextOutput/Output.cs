namespace Borland.Delphi.TextOutput
{
    /// <summary>
    /// Delphi's standard output text file, written to the console.
    /// </summary>
    public sealed class Output
    {
        private static readonly Borland.Delphi.Text ConsoleText = new Borland.Delphi.Text(System.Console.Out);

        public static Borland.Delphi.Text WriteWideString(System.String S, System.Int32 Width)
        {
            return ConsoleText.WriteWideString(S, Width);
        }
    }
}
