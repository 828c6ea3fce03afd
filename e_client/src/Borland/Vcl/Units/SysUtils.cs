/*
 * Holds process-wide locale, date/time, currency, platform and path settings as static fields, and
 * fills them from the current thread's culture, the OS version and System.IO.Path. The static
 * constructor runs Initialize, which records the platform data first, then the path characters,
 * then calls GetFormatSettings, whose InitSysLocale step depends on the platform fields.
 * ConvertClrDateTimeFormat rewrites .NET date/time patterns into the format syntax these fields
 * use. A locale-override routine is not run here; it is handed to another unit as a callback. That
 * routine reads a per-application language from the registry and applies it to the thread's UI
 * culture.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Borland.Delphi;
using Borland.Delphi.TextOutput;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units
{
    public sealed class SysUtils
    {

        /// <summary>
        /// Milliseconds in a day: 24 × 60 × 60 × 1000 = 86,400,000, kept as both a float and an
        /// int.
        /// </summary>
        private const System.Single FMSecsPerDay = 86400000f;
        private const System.Int32 IMSecsPerDay = 86400000;

        public static System.Byte CurrencyDecimals;

        public static System.Byte CurrencyFormat;
        public static System.String CurrencyString;

        public static System.String DateSeparator;

        public static System.String ThousandSeparator;
        public static System.String DecimalSeparator;

        public static System.Char DriveDelim;

        public static System.String EmptyStr = "";
        public static System.String EmptyWideStr = "";

        public static System.String HexDisplayPrefix = "$";

        public static System.String ListSeparator;

        public static System.Byte NegCurrFormat;

        public static System.Char PathDelim;

        public static System.Char PathSep;

        public static Borland.Vcl.Units.TSysLocale SysLocale;

        public static Int32 Win32BuildNumber;
        public static String Win32CSDVersion = string.Empty;
        public static Int32 Win32MajorVersion;
        public static Int32 Win32MinorVersion;

        /// <summary>
        /// Holds the integer value of Environment.OSVersion.Platform once InitPlatformId has run,
        /// and 0 before that.
        /// </summary>
        public static Int32 Win32Platform = 0;
        public static System.UInt16 TwoDigitYearCenturyWindow = 50;
        public static System.String ShortDateFormat;
        public static System.String LongDateFormat;
        public static System.String TimeSeparator;
        public static System.String TimeAMString;
        public static System.String TimePMString;
        public static System.String ShortTimeFormat;
        public static System.String LongTimeFormat;
        /// <summary>
        /// Sized for the 12 months and 7 days that GetFormatSettings copies; it writes into these
        /// arrays in place rather than replacing them.
        /// </summary>
        public static System.String[] ShortMonthNames = new System.String[12];
        public static System.String[] LongMonthNames = new System.String[12];
        public static System.String[] ShortDayNames = new System.String[7];
        public static System.String[] LongDayNames = new System.String[7];

        /// <summary>
        /// Indexed first by leap year (0 for a common year, 1 for a leap year, where February has
        /// 29 days) and then by month, 0 to 11.
        /// </summary>
        public static readonly System.UInt16[][] MonthDays = new System.UInt16[][] {
            new System.UInt16[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 },
            new System.UInt16[] { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 }
        };

        internal static readonly System.String[] BoolStrs = new System.String[] { "0", "-1" };

        /// <summary>
        /// These tables map an integer mode to the .NET enum at that position, so the order of
        /// entries is the mapping. ShareModes gives None for both index 0 and index 1.
        /// </summary>
        internal static readonly System.IO.FileAccess[] AccessModes = new System.IO.FileAccess[] {
            System.IO.FileAccess.Read, System.IO.FileAccess.Write, System.IO.FileAccess.ReadWrite
        };

        internal static readonly System.IO.FileShare[] ShareModes = new System.IO.FileShare[] {
            System.IO.FileShare.None, System.IO.FileShare.None, System.IO.FileShare.Read,
            System.IO.FileShare.Write, System.IO.FileShare.ReadWrite
        };

        internal static readonly System.IO.SeekOrigin[] SeekOrigins = new System.IO.SeekOrigin[] {
            System.IO.SeekOrigin.Begin, System.IO.SeekOrigin.Current, System.IO.SeekOrigin.End
        };

        /// <summary>
        /// Null until InitLocaleOverride runs. Once it is set, that routine returns at once on
        /// later calls.
        /// </summary>
        internal static System.Globalization.CultureInfo OverrideUICulture = null;

        static SysUtils()
        {
            Initialize();
        }

        /// <summary>
        /// Doubles each QuoteChar inside S and wraps the result in QuoteChar. Walking from the end
        /// means each insert only shifts characters already visited. Example: S = it's with ' gives
        /// 'it''s'.
        /// </summary>
        public static System.String QuotedStr(System.String S, System.Char QuoteChar)
        {
            StringBuilder sb = new StringBuilder(S);
            for (System.Int32 i = sb.Length - 1; i >= 0; i--)
            {
                if (sb[i] == QuoteChar)
                    sb.Insert(i, QuoteChar);
            }
            sb.Insert(0, QuoteChar);
            sb.Append(QuoteChar);
            return sb.ToString();
        }

        public static System.String IntToStr(System.Int32 Value)
        {
            return System.Convert.ToString(Value);
        }

        /// <summary>
        /// Appends S and returns I + 1, so each call consumes exactly one source character even
        /// when S is longer, as when t becomes a/p.
        /// </summary>
        internal static System.Int32 AddStringToFormat(StringBuilder SB, System.Int32 I, System.String S)
        {
            SB.Append(S);
            return I + 1;
        }

        /// <summary>
        /// Converts a .NET DateTimeFormatInfo pattern into this unit's format syntax. Null or empty
        /// input gives an empty string. A one-character input is treated as a .NET standard format
        /// specifier: it is either mapped to the stored format fields or expanded by recursion from
        /// the culture's full pattern. Longer input is rewritten one character at a time.
        /// </summary>
        public static System.String ConvertClrDateTimeFormat(System.String Format)
        {
            System.Int32 len = Format == null ? 0 : Format.Length;
            if (len == 0)
                return "";

            // The one-letter cases that return ShortDateFormat and similar fields read those
            // static fields as they stand, so before GetFormatSettings has assigned them they
            // return null. Unknown letters give an empty string.
            if (len == 1)
            {
                System.Globalization.DateTimeFormatInfo info = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat;
                switch (Format[0])
                {
                    case 'd':
                        return ShortDateFormat;
                    case 'D':
                        return LongDateFormat;
                    case 'f':
                        return System.String.Concat(LongDateFormat, " ", ShortTimeFormat);
                    case 'F':
                    case 'U':
                        return System.String.Concat(LongDateFormat, " ", LongTimeFormat);
                    case 'g':
                        return System.String.Concat(ShortDateFormat, " ", ShortTimeFormat);
                    case 'G':
                        return "c";
                    case 'M':
                    case 'm':
                        return ConvertClrDateTimeFormat(info.MonthDayPattern);
                    case 'R':
                    case 'r':
                        return ConvertClrDateTimeFormat(info.RFC1123Pattern);
                    case 's':
                        return ConvertClrDateTimeFormat(info.SortableDateTimePattern);
                    case 't':
                        return ShortTimeFormat;
                    case 'T':
                        return LongTimeFormat;
                    case 'u':
                        return ConvertClrDateTimeFormat(info.UniversalSortableDateTimePattern);
                    case 'Y':
                    case 'y':
                        return ConvertClrDateTimeFormat(info.YearMonthPattern);
                    default:
                        return "";
                }
            }

            // i is 1-based: Format[i - 1] is the current character and Format[i] is the next, so
            // the test i < len checks that a next character exists.
            StringBuilder sb = new StringBuilder(len);
            System.Int32 i = 1;
            while (i <= len)
            {
                System.Char ch = Format[i - 1];
                switch (ch)
                {
                    // % and z are dropped from the output.
                    case '%':
                    case 'z':
                        i++;
                        break;
                    // A quoted literal is copied together with its quotes. If no closing quote
                    // follows, copying stops at the end of the string and no quote is added.
                    case '\'':
                        i = AddStringToFormat(sb, i, "'");
                        while (i <= len && Format[i - 1] != '\'')
                            i = AddStringToFormat(sb, i, Format[i - 1].ToString());
                        if (i <= len)
                            i = AddStringToFormat(sb, i, "'");
                        break;
                    // A backslash escapes the next character, which is emitted quoted, so \h
                    // becomes 'h'. A trailing backslash is copied unchanged.
                    case '\\':
                        if (i < len)
                        {
                            sb.Append(QuotedStr(Format[i].ToString(), '\''));
                            i += 2;
                        }
                        else
                        {
                            i = AddStringToFormat(sb, i, "\\");
                        }
                        break;
                    // Lowercase m (minutes in .NET) becomes n, while uppercase M falls to the
                    // default branch and is copied. Example: h:mm tt becomes h:nn ampm.
                    case 'm':
                        i = AddStringToFormat(sb, i, "n");
                        break;
                    // Any run of f characters collapses to a single zzz.
                    case 'f':
                        sb.Append("zzz");
                        while (i <= len && Format[i - 1] == 'f')
                            i++;
                        break;
                    // tt becomes ampm, and a single t becomes a/p.
                    case 't':
                        if (i < len && Format[i] == 't')
                        {
                            sb.Append("ampm");
                            i += 2;
                        }
                        else
                        {
                            i = AddStringToFormat(sb, i, "a/p");
                        }
                        break;
                    // A single y followed by another character becomes yy; otherwise every y in
                    // the run is copied, so yyyy stays yyyy.
                    case 'y':
                        if (i < len && Format[i] != 'y')
                        {
                            i = AddStringToFormat(sb, i, "yy");
                        }
                        else
                        {
                            while (i <= len && Format[i - 1] == 'y')
                                i = AddStringToFormat(sb, i, "y");
                        }
                        break;
                    default:
                        i = AddStringToFormat(sb, i, ch.ToString());
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Starts from the default IDs 1033, 9 and 1, then overwrites DefaultLCID with the current
        /// culture's LCID when that LCID is nonzero.
        /// </summary>
        internal static void InitSysLocale()
        {
            SysLocale.DefaultLCID = 1033;
            SysLocale.PriLangID = 9;
            SysLocale.SubLangID = 1;
            System.UInt32 lcid = (System.UInt32)System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
            if (lcid != 0u)
                SysLocale.DefaultLCID = (System.Int32)lcid;
            // The cast keeps the low 16 bits of the LCID: its low 10 bits become PriLangID and its
            // top 6 bits become SubLangID. Example: 1033 & 1023 = 9 and 1033 >> 10 = 1, which
            // match the defaults.
            System.UInt16 langId = (System.UInt16)lcid;
            if (langId != 0)
            {
                SysLocale.PriLangID = langId & 1023;
                SysLocale.SubLangID = langId >> 10;
            }
            // Reads Win32Platform and Win32MajorVersion, so InitPlatformId must run first. With
            // PlatformID 2 (Win32NT) and a major version above 4, both flags are set without
            // querying system metrics.
            if (Win32Platform == 2 && Win32MajorVersion > 4)
            {
                SysLocale.MiddleEast = true;
                SysLocale.FarEast = true;
            }
            else
            {
                SysLocale.MiddleEast = Windows.GetSystemMetrics(74) != 0;
                SysLocale.FarEast = Windows.GetSystemMetrics(42) != 0;
            }
        }

        /// <summary>
        /// Refills the currency, number, date and time settings from the current thread's culture
        /// at call time, so calling it again after CurrentCulture changes picks up the new values.
        /// </summary>
        public static void GetFormatSettings()
        {
            InitSysLocale();
            System.Globalization.NumberFormatInfo numberFormat = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
            CurrencyString = numberFormat.CurrencySymbol;
            // The pattern indexes and the digit count are narrowed to byte.
            CurrencyFormat = (System.Byte)numberFormat.CurrencyPositivePattern;
            NegCurrFormat = (System.Byte)numberFormat.CurrencyNegativePattern;
            ThousandSeparator = numberFormat.NumberGroupSeparator;
            DecimalSeparator = numberFormat.NumberDecimalSeparator;
            CurrencyDecimals = (System.Byte)numberFormat.CurrencyDecimalDigits;

            System.Globalization.DateTimeFormatInfo dateFormat = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat;
            DateSeparator = dateFormat.DateSeparator;
            ShortDateFormat = ConvertClrDateTimeFormat(dateFormat.ShortDatePattern);
            LongDateFormat = ConvertClrDateTimeFormat(dateFormat.LongDatePattern);
            TimeSeparator = dateFormat.TimeSeparator;
            TimeAMString = dateFormat.AMDesignator;
            TimePMString = dateFormat.PMDesignator;
            ShortTimeFormat = ConvertClrDateTimeFormat(dateFormat.ShortTimePattern);
            LongTimeFormat = ConvertClrDateTimeFormat(dateFormat.LongTimePattern);
            // The .NET month-name arrays have 13 entries; only the first 12 are copied.
            for (System.Int32 i = 0; i < 12; i++)
            {
                ShortMonthNames[i] = dateFormat.AbbreviatedMonthNames[i];
                LongMonthNames[i] = dateFormat.MonthNames[i];
            }
            for (System.Int32 i = 0; i < 7; i++)
            {
                ShortDayNames[i] = dateFormat.AbbreviatedDayNames[i];
                LongDayNames[i] = dateFormat.DayNames[i];
            }
            ListSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
        }

        /// <summary>
        /// Stores the OS platform and version parts as integers. The service-pack string is read
        /// only for platform values 1 and 2; otherwise it stays empty.
        /// </summary>
        internal static void InitPlatformId()
        {
            Win32Platform = (System.Int32)System.Environment.OSVersion.Platform;
            System.Version version = System.Environment.OSVersion.Version;
            Win32MajorVersion = version.Major;
            Win32MinorVersion = version.Minor;
            Win32BuildNumber = version.Build;
            if (Win32Platform == 1 || Win32Platform == 2)
                Win32CSDVersion = System.Environment.OSVersion.ServicePack;
        }

        internal static void InitFileChars()
        {
            PathDelim = System.IO.Path.DirectorySeparatorChar;
            DriveDelim = System.IO.Path.VolumeSeparatorChar;
            PathSep = System.IO.Path.PathSeparator;
        }

        /// <summary>
        /// Maps a language string to a culture by its three-letter Windows language name, ignoring
        /// case. A 3-character string must match a specific culture in full, while any other length
        /// is compared on its first two characters against neutral cultures. Returns the first
        /// match in enumeration order, or null for null, empty or unmatched input.
        /// </summary>
        internal static System.Globalization.CultureInfo FindCultureByLanguage(System.String Lang)
        {
            if (!System.String.IsNullOrEmpty(Lang))
            {
                if (Lang.Length == 3)
                {
                    foreach (System.Globalization.CultureInfo culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
                    {
                        if (System.String.Compare(culture.ThreeLetterWindowsLanguageName, Lang, true) == 0)
                            return culture;
                    }
                }
                else
                {
                    foreach (System.Globalization.CultureInfo culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures))
                    {
                        if (System.String.Compare(culture.ThreeLetterWindowsLanguageName, 0, Lang, 0, 2, true) == 0)
                            return culture;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs only as the callback registered in Initialize, not from this unit's own startup.
        /// </summary>
        internal static void InitLocaleOverride()
        {
            if (OverrideUICulture != null)
                return;

            // Registry read access is asserted for the lookups and revoked in the finally block,
            // so it does not outlast this method even if a lookup throws. A SecurityException is
            // ignored and leads to the fallback at the end.
            System.Security.Permissions.RegistryPermission permission = new System.Security.Permissions.RegistryPermission(System.Security.Permissions.RegistryPermissionAccess.Read, "\\");
            try
            {
                permission.Assert();
                try
                {
                    // Keys are tried in a fixed order: a Locales key under the current user, the
                    // same key under the local machine, then a second Locales key under the
                    // current user. The first one that opens is used.
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\CodeGear\\Locales", false);
                    if (key == null)
                        key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\CodeGear\\Locales", false);
                    if (key == null)
                        key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Borland\\Locales", false);
                    if (key != null)
                    {
                        // The application path used as the value name comes from the process main
                        // module when there is no entry assembly, and from the entry assembly's
                        // location otherwise.
                        System.Boolean noEntryAssembly = System.Reflection.Assembly.GetEntryAssembly() == null;
                        System.String appPath;
                        if (noEntryAssembly)
                            appPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                        else
                            appPath = System.Reflection.Assembly.GetEntryAssembly().Location;

                        // A value named after the application takes precedence, and the key's
                        // default value is the fallback. The key is closed before the string is
                        // used.
                        System.Object value = key.GetValue(appPath);
                        if (value == null)
                            value = key.GetValue(System.String.Empty);
                        key.Close();

                        System.String lang = value as System.String;
                        if (!System.String.IsNullOrEmpty(lang))
                        {
                            // Only when there is no entry assembly is the string first matched as
                            // a language name. Otherwise, or if that match finds nothing, it is
                            // parsed as a culture name, and any parsing error leaves the override
                            // null.
                            if (noEntryAssembly)
                                OverrideUICulture = FindCultureByLanguage(lang);
                            if (OverrideUICulture == null)
                            {
                                try
                                {
                                    OverrideUICulture = new System.Globalization.CultureInfo(lang);
                                }
                                catch (System.Exception)
                                {
                                }
                            }
                        }
                    }
                }
                finally
                {
                    System.Security.CodeAccessPermission.RevertAssert();
                }
            }
            catch (System.Security.SecurityException)
            {
            }

            // When no override was found, the current UI culture is stored, so the early return at
            // the top skips the registry on later calls. A culture that was found is applied to
            // the thread only if it differs from the current one.
            if (OverrideUICulture == null)
                OverrideUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            else if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(OverrideUICulture))
                System.Threading.Thread.CurrentThread.CurrentUICulture = OverrideUICulture;
        }

        /// <summary>
        /// Order matters: the platform fields must be set before GetFormatSettings, whose
        /// InitSysLocale step reads them. The locale override is only registered here, not run.
        /// </summary>
        public static void Initialize()
        {
            Borland.Delphi.Units.System.TraditionalClassNames = true;
            Borland.Delphi.Units.System.VCLInitLocaleOverride = new Borland.Delphi.TVCLInitLocaleOverride(InitLocaleOverride);
            InitPlatformId();
            InitFileChars();
            GetFormatSettings();
        }
    }
}
