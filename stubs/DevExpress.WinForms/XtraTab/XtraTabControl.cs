// Stand-in for DevExpress.XtraTab: a TabControl whose pages can be disabled or hidden.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set => SelectedTab = value;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class XtraTabPage : TabPage
    {
        private TabControl _hiddenFrom;
        private int _hiddenIndex;

        public bool PageEnabled { get => Enabled; set => Enabled = value; }

        /// <summary>A hidden page leaves its tab control and goes back to its place when shown again.</summary>
        public bool PageVisible
        {
            get => _hiddenFrom == null;
            set
            {
                if (!value && _hiddenFrom == null && Parent is TabControl owner)
                {
                    _hiddenIndex = owner.TabPages.IndexOf(this);
                    _hiddenFrom = owner;
                    owner.TabPages.Remove(this);
                }
                else if (value && _hiddenFrom != null)
                {
                    _hiddenFrom.TabPages.Insert(System.Math.Min(_hiddenIndex, _hiddenFrom.TabPages.Count), this);
                    _hiddenFrom = null;
                }
            }
        }
    }
}
