using System.Collections.Generic;
using TelleRel.Common.Models;

namespace TelleRel.Common
{
    public static class WebConstants
    {
        /// <summary>The named HttpClient the screens call the portal's own API with.</summary>
        public const string NavHttpClient = "NavHttpClient";

        /// <summary>The languages the bridge signs in with (the login validator's six codes).</summary>
        public static List<Culture> SupportedCultures { get; } = new()
        {
            new Culture { Code = "tr", BridgeLanguageCode = "TRTR", DisplayName = "Türkçe" },
            new Culture { Code = "en", BridgeLanguageCode = "ENUS", DisplayName = "English" },
            new Culture { Code = "fa", BridgeLanguageCode = "FAIR", DisplayName = "فارسی" },
            new Culture { Code = "ar", BridgeLanguageCode = "ARJO", DisplayName = "العربية" },
            new Culture { Code = "ru", BridgeLanguageCode = "RURU", DisplayName = "Русский" },
            new Culture { Code = "az", BridgeLanguageCode = "AZAZ", DisplayName = "Azərbaycanca" },
        };
    }

    public static class LocalStorageConstants
    {
        /// <summary>Key of the access token in the browser's protected local storage.</summary>
        public const string Token = "token";
    }
}
