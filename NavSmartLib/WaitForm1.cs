using DevExpress.XtraSplashScreen;

namespace NavSmartLib
{
    /// <summary>The "please wait" window shown while a long task runs.</summary>
    public partial class WaitForm1 : WaitForm
    {
        public WaitForm1()
        {
            InitializeComponent();
        }
    }
}
