// Stand-in for DevExpress.XtraEditors.ImageComboBoxEdit and PictureEdit: a drop-down list of
// items whose EditValue is the chosen item's value, and a picture box whose EditValue is its image.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ImageComboBoxEdit : ComboBox
    {
        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemImageComboBox();
            Properties.Items.CollectionChanged += (s, e) =>
            {
                Items.Clear();
                foreach (var item in Properties.Items)
                    Items.Add(item);
            };
        }

        public RepositoryItemImageComboBox Properties { get; }

        /// <summary>The chosen item's value; setting it chooses the item with that value.</summary>
        public object EditValue
        {
            get => (SelectedItem as ImageComboBoxItem)?.Value;
            set
            {
                foreach (ImageComboBoxItem item in Properties.Items)
                    if (Equals(item.Value, value)) { SelectedItem = item; return; }
                SelectedIndex = -1;
            }
        }
    }

    public class PictureEdit : PictureBox
    {
        public PictureEdit() { SizeMode = PictureBoxSizeMode.Zoom; }

        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();

        public object EditValue { get => Image; set => Image = value as Image; }
    }
}
