/*
 * Declares a lookup by class and name that reports success and yields a MemberInfo.
 */
using System.Reflection;
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
    public interface IProxySystemSupport
    {
        bool GetMethodAddress([TAliasType(typeof(TClass))] TClass AClass, [In] string AName, out MemberInfo ACode);
    }
}
