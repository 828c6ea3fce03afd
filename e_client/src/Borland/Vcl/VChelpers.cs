/*
 * Declares a predicate delegate over two strings, and an unsigned enum whose subrange attributes
 * and members bound its values to 1 through Int32.MaxValue.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl
{
    public delegate System.Boolean TCompareTextProc(
        System.String AText,
        System.String AOther);

    [Borland.Delphi.TSubrange]
    [Borland.Delphi.TUInt32Subrange(1u, System.Int32.MaxValue, typeof(System.UInt32))]
    public enum TSoundexLength : System.UInt32
    {
        MinValue = 1u,
        MaxValue = System.Int32.MaxValue,
    }
}
