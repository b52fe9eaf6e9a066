using System.Collections.Generic;
using Microsoft.Extensions.Localization;

namespace NavSmartLib.Shared.Localization
{
    /// <summary>
    /// The portal's texts from the resources of this library (Resources/Localization/NavLocalizer.resx,
    /// Turkish, the portal's one culture) through the host's localizer factory.
    /// </summary>
    public class NavLocalizer : INavLocalizer
    {
        private readonly IStringLocalizer _localizer;

        public NavLocalizer(IStringLocalizerFactory factory)
        {
            _localizer = factory.Create(typeof(NavLocalizer));
        }

        public LocalizedString this[string name] => _localizer[name];

        public LocalizedString this[string name, params object[] arguments] => _localizer[name, arguments];

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) => _localizer.GetAllStrings(includeParentCultures);
    }
}
