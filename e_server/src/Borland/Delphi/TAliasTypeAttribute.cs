using System;

namespace Borland.Delphi
{
    /// <summary>
    /// Marks a parameter or member as declared with the Delphi alias type AType.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TAliasTypeAttribute : Attribute
    {
        public TAliasTypeAttribute(Type AType)
        {
        }
    }
}
