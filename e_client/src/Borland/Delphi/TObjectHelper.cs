namespace Borland.Delphi
{
    /// <summary>
    /// TObject methods for any object, taking it as the first parameter.
    /// </summary>
    public sealed class TObjectHelper
    {
        /// <summary>
        /// Returns the short class name of AObject, without its namespace.
        /// </summary>
        public static System.String ClassName(System.Object AObject)
        {
            return AObject.GetType().Name;
        }
    }
}
