// Stand-in for DevExpress.XtraEditors.Mask: the input mask of a text editor.
namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric }

    public class MaskProperties
    {
        public string EditMask { get; set; } = string.Empty;
        public MaskType MaskType { get; set; }
    }
}
