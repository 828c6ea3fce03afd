namespace Borland.Delphi
{
    /// <summary>
    /// Delphi class reference type (class of TObject).
    /// </summary>
    public class TClass
    {
    }
}
