/*
 * Checks SysUtils on fixed inputs. Initialize takes separators, formats, names and locale ids from
 * the current culture. ConvertClrDateTimeFormat turns CLR date-time patterns into Delphi's
 * letters, and two helpers quote strings and format integers.
 */
using System.Globalization;
using Borland.Vcl.Units;
using Xunit;

namespace Tests
{
    public class SysUtilsTests
    {
        [Fact]
        public void InitializeReadsTheCurrentCulture()
        {
            // The culture is restored in finally, so a failed assertion does not leave de-AT in
            // place for later code on this thread.
            CultureInfo saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            try
            {
                SysUtils.Initialize();
                Assert.Equal(",", SysUtils.DecimalSeparator);
                Assert.Equal("€", SysUtils.CurrencyString);
                Assert.Equal(2, SysUtils.CurrencyDecimals);
                Assert.Equal(".", SysUtils.DateSeparator);
                Assert.Equal("dd.MM.yyyy", SysUtils.ShortDateFormat);
                // Delphi writes minutes as nn, so the culture's HH:mm:ss comes back with nn.
                Assert.Equal("HH:nn:ss", SysUtils.LongTimeFormat);
                Assert.Equal("Jänner", SysUtils.LongMonthNames[0]);
                Assert.Equal("Dezember", SysUtils.LongMonthNames[11]);
                Assert.Equal("Sonntag", SysUtils.LongDayNames[0]);
                Assert.Equal(";", SysUtils.ListSeparator);
                // 0x0C07: primary language 7 in the low 10 bits, sub language 3 above them.
                Assert.Equal(0x0C07, SysUtils.SysLocale.DefaultLCID);
                Assert.Equal(7, SysUtils.SysLocale.PriLangID);
                Assert.Equal(3, SysUtils.SysLocale.SubLangID);
                Assert.False(SysUtils.SysLocale.FarEast);
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        /// <summary>
        /// mm becomes nn, fff becomes zzz and tt becomes ampm. Null and a lone h give "", while G
        /// gives c. The % and z drop out, and quoted text is kept. An unclosed quote is copied as
        /// is, and a backslash escape becomes a quoted letter. A single t becomes a/p, so ttt
        /// becomes ampm then a/p.
        /// </summary>
        [Theory]
        [InlineData("dd/MM/yyyy HH:mm:ss.fff tt", "dd/MM/yyyy HH:nn:ss.zzz ampm")]
        [InlineData(null, "")]
        [InlineData("h", "")]
        [InlineData("G", "c")]
        [InlineData("%d z", "d ")]
        [InlineData("h 'h m' m", "h 'h m' n")]
        [InlineData("h 'm", "h 'm")]
        [InlineData("\\h h", "'h' h")]
        [InlineData("h\\", "h\\")]
        [InlineData("h t ttt", "h a/p ampma/p")]
        [InlineData("y/M", "yy/M")]
        [InlineData("yy M y", "yy M y")]
        public void ConvertClrDateTimeFormatRules(string clr, string expected)
        {
            Assert.Equal(expected, SysUtils.ConvertClrDateTimeFormat(clr));
        }

        [Fact]
        public void QuotedStrDoublesQuotesAndIntToStrConverts()
        {
            // The text is wrapped in the given quote character, and each quote inside is doubled.
            Assert.Equal("'it''s'", SysUtils.QuotedStr("it's", '\''));
            Assert.Equal("-42", SysUtils.IntToStr(-42));
        }
    }
}
