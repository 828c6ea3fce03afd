/*
 * Declares one parameterless method, BeforeFree, returning nothing.
 */
namespace Borland.Delphi
{
    public interface IFreeNotify
    {
        void BeforeFree();
    }
}
