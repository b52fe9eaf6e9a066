// Stand-in for DevExpress.Utils display/edit formats: the format an editor shows its value in.
namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric }

    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;
        public FormatType FormatType { get; set; }
    }
}
