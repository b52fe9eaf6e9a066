// Stand-in for DevExpress.XtraEditors.ComboBoxEdit: a ComboBox whose extra editor buttons (all but
// the drop-down one) are small buttons at its right edge raising Properties.ButtonClick.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ComboBox
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
            // The buttons are rebuilt only when the collection changes, so later edits to an
            // existing EditorButton's Caption, Enabled or Visible are not shown here, unlike
            // DevExpress, which updates the button.
            Properties.Buttons.CollectionChanged += (s, e) => ShowButtons();
        }

        public RepositoryItemComboBox Properties { get; }

        private void ShowButtons()
        {
            foreach (var old in Controls.OfType<Button>().ToArray())
                Controls.Remove(old);
            foreach (var editorButton in Properties.Buttons)
            {
                if (editorButton.Kind == ButtonPredefines.Combo || !editorButton.Visible)
                    continue;
                var button = new Button
                {
                    Text = editorButton.Caption,
                    Image = editorButton.Kind == ButtonPredefines.Left ? LeftArrow() : null,
                    Enabled = editorButton.Enabled,
                    BackColor = SystemColors.Control,
                    TabStop = false
                };
                button.Click += (s, e) => Properties.RaiseButtonClick(editorButton);
                if (editorButton.SuperTip != null && editorButton.SuperTip.Items.Count > 0)
                    _toolTip.SetToolTip(button, editorButton.SuperTip.Items[0].Text);
                Controls.Add(button);
            }
            PlaceButtons();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceButtons();
        }

        /// <summary>The glyph of a Left button: a small triangle pointing left.</summary>
        private static Bitmap LeftArrow()
        {
            var bitmap = new Bitmap(7, 7);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.FillPolygon(Brushes.Black, new[] { new Point(5, 0), new Point(5, 6), new Point(2, 3) });
            return bitmap;
        }

        /// <summary>Lines the extra buttons up from the drop-down arrow leftwards.</summary>
        private void PlaceButtons()
        {
            var right = Width - SystemInformation.VerticalScrollBarWidth - 2;
            foreach (var button in Controls.OfType<Button>())
            {
                button.Size = new Size(Height - 4, Height - 4);
                right -= button.Width;
                button.Location = new Point(right, 2);
            }
        }
    }
}
