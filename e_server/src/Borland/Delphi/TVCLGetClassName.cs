/*
 * Delegate type mapping a Type and a suggested name to a string.
 */
using System;

namespace Borland.Delphi
{
    public delegate string TVCLGetClassName(Type AType, string ASuggestedName);
}
