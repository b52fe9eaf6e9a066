namespace NavSmartLib.Helper
{
    /// <summary>A number a form hands back to its caller.</summary>
    public class IntPassClass
    {
        public int IntVal { get; set; }
    }
}
