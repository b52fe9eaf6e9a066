namespace NavSmartLib.Shared.Cryptography.Contracts
{
    /// <summary>Protection of the settings file; registered for the services that ask for it.</summary>
    public interface IConfigFileProtectionProvider
    {
    }
}
