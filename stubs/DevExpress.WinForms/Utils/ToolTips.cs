// Stand-in for DevExpress.Utils tool tips, appearances and key shortcuts: plain holders of what
// the Designer files set.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipAnchor { Default }

    public class SuperToolTip
    {
        public List<ToolTipTitleItem> Items { get; } = new List<ToolTipTitleItem>();
    }

    public class ToolTipTitleItem
    {
        public string Text { get; set; }
    }

    public class SerializableAppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }

        public Keys Key { get; }
    }
}
