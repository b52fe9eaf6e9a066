namespace NavSmartLib.Helper
{
    public static class ObjectExtensions
    {
        /// <summary>Whether the reference is set (not null).</summary>
        public static bool Assigned(this object value)
        {
            return value != null;
        }
    }
}
