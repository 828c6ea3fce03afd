namespace Borland.Delphi
{
    /// <summary>
    /// Marks a type declared as a Delphi subrange.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class TSubrangeAttribute : System.Attribute
    {
    }
}
