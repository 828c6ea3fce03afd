namespace Borland.Delphi.Units
{
    /// <summary>
    /// Globals of the Delphi System unit.
    /// </summary>
    public sealed class System
    {
        public static bool IsConsole;

        public static bool TraditionalClassNames;

        public static TVCLInitLocaleOverride VCLInitLocaleOverride;
    }
}
