// Stand-in for DevExpress.XtraEditors.Controls.EditorButtonCollection: the buttons of a button
// editor; the editor is told when they change so it can show them.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonCollection : ObservableCollection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons)
                Add(button);
        }
    }
}
