using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace NavSmartLib
{
    /// <summary>The layout of the add-in's list windows: a grid over a row of buttons.</summary>
    internal static class BrowserLayout
    {
        /// <summary>Lays the form out as a grid (named gridControl) above the buttons, the last of which closes the window.</summary>
        public static GridControl AddGrid(XtraForm form, string name, string caption, params SimpleButton[] buttons)
        {
            form.Name = name;
            form.Text = caption;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = new Size(640, 400);
            var grid = new GridControl { Name = "gridControl", Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                buttons[i].Size = new Size(110, 26);
                bar.Controls.Add(buttons[i]);
            }
            buttons[buttons.Length - 1].DialogResult = DialogResult.Cancel;
            form.CancelButton = buttons[buttons.Length - 1];
            form.Controls.Add(grid);
            form.Controls.Add(bar);
            return grid;
        }

        /// <summary>A drop-down list above the grid, to choose what the grid shows.</summary>
        public static ComboBoxEdit AddChooser(XtraForm form, string name, EventHandler chosen)
        {
            var combo = new ComboBoxEdit { Name = name, Dock = DockStyle.Top };
            combo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            combo.SelectedIndexChanged += chosen;
            form.Controls.Add(combo);
            combo.SendToBack();
            return combo;
        }

        public static SimpleButton Button(string name, string text, EventHandler click = null)
        {
            var button = new SimpleButton { Name = name, Text = text };
            if (click != null) button.Click += click;
            return button;
        }
    }
}
