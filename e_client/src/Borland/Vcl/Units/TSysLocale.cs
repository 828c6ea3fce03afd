namespace Borland.Vcl.Units
{
    /// <summary>
    /// SysUtils locale record: the default locale id, its language ids and the script support.
    /// </summary>
    public struct TSysLocale
    {
        public System.Int32 DefaultLCID;
        public System.Int32 PriLangID;
        public System.Int32 SubLangID;
        public System.Boolean FarEast;
        public System.Boolean MiddleEast;
    }
}
