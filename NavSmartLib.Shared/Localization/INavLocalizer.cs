using Microsoft.Extensions.Localization;

namespace NavSmartLib.Shared.Localization
{
    /// <summary>The portal's texts by key (e.g. "WebReport.NotFound"), in the request's culture.</summary>
    public interface INavLocalizer : IStringLocalizer
    {
    }
}
