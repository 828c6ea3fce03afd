namespace Borland.Delphi
{
    /// <summary>
    /// Gives the bounds of a UInt32 subrange and its base type.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class TUInt32SubrangeAttribute : System.Attribute
    {
        public TUInt32SubrangeAttribute(System.UInt32 AMin, System.UInt32 AMax, System.Type AType)
        {
        }
    }
}
