// Stand-in for the plain DevExpress.XtraEditors controls: label, button, group box and panel as
// their WinForms counterparts.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class SimpleButton : Button { }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
