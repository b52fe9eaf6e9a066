// Stand-in for DevExpress.XtraEditors.Repository: the Properties object of each editor, passing
// the settings the Designer files make on to the WinForms control underneath.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly TextBox _owner;

        public RepositoryItemTextEdit(TextBox owner) { _owner = owner; }

        public char PasswordChar { get => _owner.PasswordChar; set => _owner.PasswordChar = value; }
        public int MaxLength { get => _owner.MaxLength; set => _owner.MaxLength = value; }
        public FormatInfo EditFormat { get; } = new FormatInfo();
        /// <summary>
        /// EditFormat and Mask are stored only and never reach the TextBox, so input is neither
        /// masked nor formatted as it would be in DevExpress.
        /// </summary>
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox _owner;
        private string _caption;

        /// <summary>A check box editor of grid cells, with no control of its own.</summary>
        public RepositoryItemCheckEdit() { }

        public RepositoryItemCheckEdit(CheckBox owner) { _owner = owner; }

        public string Caption
        {
            get => _owner?.Text ?? _caption;
            set { _caption = value; if (_owner != null) _owner.Text = value; }
        }

        public StyleIndeterminate NullStyle { get; set; }
    }

    /// <summary>A grid cell editor with buttons beside its text.</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public event ButtonPressedEventHandler ButtonClick;

        public void RaiseButtonClick(object sender, EditorButton button) => ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
    }

    /// <summary>The items (text and value) of an image combo box or grid cell editor.</summary>
    public class RepositoryItemImageComboBox : RepositoryItem
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public int DropDownRows { get; set; } = 7;
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowFocused { get; set; } = true;
        public string NullText { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowMenu { get; set; } = true;
        public DefaultBoolean ShowZoomSubMenu { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly ComboBox _owner;

        public RepositoryItemComboBox(ComboBox owner) { _owner = owner; }

        public ComboBox.ObjectCollection Items => _owner.Items;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public TextEditStyles TextEditStyle
        {
            get => _owner.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard;
            set => _owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(EditorButton button) => ButtonClick?.Invoke(_owner, new ButtonPressedEventArgs(button));
    }
}
