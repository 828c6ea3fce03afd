/*
 * Delegate type for a callback taking one object and returning nothing.
 */
namespace Borland.Delphi
{
    public delegate void TVCLFreeNotify(object AInstance);
}
