/*
 * Declares the interfaces, the enum and the delegate types that other units use for callbacks and
 * hooks. It holds no logic.
 */
namespace Borland.Delphi
{
    using System;

    public interface IFreeNotify
    {
        void BeforeFree();
    }

    public interface IProxySystemSupport
    {
        Boolean GetMethodAddress(
                                 [TAliasType(typeof(TClass))]
                                 TClass AClass,
                                 String AName,
                                 out System.Reflection.MemberInfo ACode);
    }

    public interface ITextDeviceFactory
    {
        Int32 Open(Text t, UInt16 Mode);
        Int32 Close(Text t);
    }

    /// <summary>
    /// It is byte-sized, so tlbsLF is 0 and tlbsCRLF is 1.
    /// </summary>
    public enum TTextLineBreakStyle : byte
    {
        tlbsLF,
        tlbsCRLF,
    }

    public delegate void TVCLFreeNotify(Object AInstance);

    public delegate String TVCLGetClassName(
        System.Type AType,
        String ASuggestedName);

    /// <summary>
    /// SysUtils.Initialize assigns its InitLocaleOverride routine to a field of this type.
    /// </summary>
    public delegate void TVCLInitLocaleOverride();

    public delegate void _FinalizeHandler();
}
