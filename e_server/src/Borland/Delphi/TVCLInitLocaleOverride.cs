/*
 * Delegate type for a callback with no parameters and no result.
 */
namespace Borland.Delphi
{
    public delegate void TVCLInitLocaleOverride();
}
