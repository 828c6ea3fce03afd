/*
 * Delegate type for a parameterless handler that returns no value.
 */
namespace Borland.Delphi
{
    public delegate void _FinalizeHandler();
}
