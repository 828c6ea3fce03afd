/*
 * Byte-sized enum with two line-break styles: LF as 0, CRLF as 1.
 */
namespace Borland.Delphi
{
    public enum TTextLineBreakStyle : byte
    {
        tlbsLF = 0,
        tlbsCRLF
    }
}
