/*
 * Grid of user models loaded through DynamicModelHelper, with directory-type entries filtered out.
 * Edit opens UserModelsDesigner on the current row. The list is reloaded with reNew true only when
 * the designer returns OK; the first load on Load passes false.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using NavSmartLib.Helper;

namespace NavSmartLib.Management
{
    /// <summary>The user models; Edit opens the chosen one in the model designer and lists them again.</summary>
    public class UserModelsForm : XtraForm
    {
        private readonly GridControl gridControl;

        public UserModelsForm()
        {
            gridControl = BrowserLayout.AddGrid(this, "UserModelsForm", "Kullanıcı Modelleri", BrowserLayout.Button("btnEdit", "Düzenle", (s, e) =>
            {
                // Ignores the click when no row is current or the row isn't a DynamicModelRec.
                if (!(gridControl.CurrentRow?.DataBoundItem is DynamicModelRec model)) return;
                using (var designer = new UserModelsDesigner(model))
                {
                    if (designer.ShowDialog() == DialogResult.OK) refreshList(true);
                }
            }), BrowserLayout.Button("btnClose", "Kapat"));
            Load += (s, e) => refreshList(false);
        }

        private void refreshList(bool reNew)
        {
            // RPG_TYPE is converted to int before the comparison, so it must hold a numeric value;
            // ToList hands the grid a materialized list.
            gridControl.DataSource = new DynamicModelHelper().getDynamicModels(reNew).Where(m => System.Convert.ToInt32(m.RPG_TYPE) != (int)DynaminModelType.DIRECTORY).ToList();
        }
    }
}
