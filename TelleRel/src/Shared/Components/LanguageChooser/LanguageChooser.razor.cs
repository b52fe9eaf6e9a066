using DevExpress.Blazor;
namespace TelleRel.Shared.Components.LanguageChooser
{
    public partial class LanguageChooser : LanguageChooserBase
    {
    }
}
