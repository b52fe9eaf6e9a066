namespace NavSmartLib.Helper
{
    /// <summary>A string a form hands back to its caller.</summary>
    public class StringPassClass
    {
        public string StrVal { get; set; }
    }
}
