// Stand-in for DevExpress.XtraEditors.TextEdit: a TextBox with EditValue and its change event;
// a numeric mask lets only digits be typed.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }

        public RepositoryItemTextEdit Properties { get; }

        public object EditValue { get => Text; set => Text = Convert.ToString(value); }

        public event EventHandler EditValueChanged;

        /// <summary>Raised as the text changes, with the text before and after.</summary>
        public event ChangingEventHandler EditValueChanging;

        private string _lastText = string.Empty;

        protected override void OnTextChanged(EventArgs e)
        {
            EditValueChanging?.Invoke(this, new ChangingEventArgs(_lastText, Text));
            _lastText = Text;
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Properties.Mask.MaskType == MaskType.Numeric && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
