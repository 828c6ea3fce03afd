// Stand-in for the Win32 user32 call that SysUtils.InitSysLocale makes; this machine has no
// user32, so no middle-east or DBCS support is reported.
namespace Borland.Vcl.Units
{
    /// <summary>
    /// Stand-in for the Windows unit's user32 imports.
    /// </summary>
    public sealed class Windows
    {
        /// <summary>
        /// Answers 0 (not enabled) for every metric.
        /// </summary>
        public static System.Int32 GetSystemMetrics(System.Int32 nIndex)
        {
            return 0;
        }
    }
}
