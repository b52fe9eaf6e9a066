using NavSmartLib.Shared.Cryptography.Contracts;

namespace NavSmartLib.Shared.Cryptography
{
    /// <summary>
    /// The settings file is kept as NavSmartConfig saves it; nothing in the programs asks this
    /// provider to protect or unprotect it.
    /// </summary>
    public class ConfigFileProtectionProvider : IConfigFileProtectionProvider
    {
    }
}
