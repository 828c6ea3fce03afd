/*
 * Exposes the numeric limits of the floating-point types and of a 64-bit integer type as static
 * read-only fields, along with two small internal constants. The static constructor sets all of
 * them once.
 */
using System;

using Borland.Delphi.TextOutput;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    public sealed class Math
    {
        internal static readonly double C1;
        internal static readonly double C2;

        public static readonly float MinSingle;
        public static readonly float MaxSingle;
        public static readonly double MinDouble;
        public static readonly double MaxDouble;
        public static readonly double MinExtended;
        public static readonly double MaxExtended;
        public static readonly Int64 MinComp;
        public static readonly Int64 MaxComp;

        static Math(){
            C1 = 1e-15;
            C2 = 1e-12;

            // The Min limits of the floating types are their smallest positive values.
            MinSingle = float.Epsilon;
            MaxSingle = float.MaxValue;
            MinDouble = double.Epsilon;
            MaxDouble = double.MaxValue;
            // The extended limits reuse the double values, so they equal MinDouble and MaxDouble.
            MinExtended = double.Epsilon;
            MaxExtended = double.MaxValue;
            // MinComp is the negation of Int64.MaxValue, -9223372036854775807. That is one above
            // Int64.MinValue, so the range is symmetric.
            MinComp = -Int64.MaxValue;
            MaxComp = Int64.MaxValue;
        }
    }
}
