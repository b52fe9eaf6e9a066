// Stand-in for the plain DevExpress.XtraEditors controls: label, button, group box and panel as
// their WinForms counterparts, with the appearance, image and border settings the Designer files make.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public LabelAutoSizeMode AutoSizeMode
        {
            get => AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None;
            // Horizontal and Vertical both just turn on AutoSize and read back as Default, whereas
            // DevExpress grows the label in one direction only.
            set => AutoSize = value != LabelAutoSizeMode.None;
        }
    }

    public class SimpleButton : Button
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private string _toolTipText;

        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles ButtonStyle { get; set; }
        public SimpleButtonImageOptions ImageOptions { get; }

        public string ToolTip
        {
            get => _toolTipText;
            set { _toolTipText = value; _toolTip.SetToolTip(this, value); }
        }
    }

    public class SimpleButtonImageOptions
    {
        private readonly Button _owner;

        public SimpleButtonImageOptions(Button owner) { _owner = owner; }

        public Image Image { get => _owner.Image; set => _owner.Image = value; }
        /// <summary>
        /// Location is stored only here; the image keeps the button's own alignment.
        /// </summary>
        public ImageLocation Location { get; set; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public new BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default;
            // Every border style but NoBorder becomes FixedSingle here and reads back as Default.
            set => base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>DevExpress's message box: the WinForms one.</summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
    }
}
