// Stand-in for DevExpress.XtraEditors.Controls editor buttons: the buttons a button editor shows
// beside its text, and the event their press raises.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo, Left, Right, Ellipsis }

    public enum TextEditStyles { Standard, DisableTextEditor }

    public class EditorButtonImageOptions { }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }

        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        /// <summary>
        /// This stub keeps only the caption, enabled, visible, tag and super tip arguments; width,
        /// side, image, shortcut, appearances and tool tip are dropped, while DevExpress keeps them
        /// on the button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip,
            ToolTipAnchor toolTipAnchor) : this(kind)
        {
            Caption = caption;
            Enabled = enabled;
            Visible = visible;
            Tag = tag;
            SuperTip = superTip;
        }

        public ButtonPredefines Kind { get; }
        public string Caption { get; set; } = string.Empty;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
