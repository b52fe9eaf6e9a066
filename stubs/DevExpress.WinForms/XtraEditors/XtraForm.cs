// Stand-in for DevExpress.XtraEditors.XtraForm: a Form whose icon is set through IconOptions.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() { IconOptions = new FormIconOptions(this); }

        public FormIconOptions IconOptions { get; }

        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class FormIconOptions
    {
        private readonly Form _owner;

        public FormIconOptions(Form owner) { _owner = owner; }

        public bool ShowIcon { get => _owner.ShowIcon; set => _owner.ShowIcon = value; }

        /// <summary>A missing icon (null) leaves the form's default one.</summary>
        public Icon Icon
        {
            get => _owner.Icon;
            set { if (value != null) _owner.Icon = value; }
        }
    }
}
