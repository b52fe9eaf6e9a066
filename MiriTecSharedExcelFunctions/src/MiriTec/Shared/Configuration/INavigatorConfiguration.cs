/*
 * Read-only settings contract: ERP, master and snapshot database connection strings, an ERP
 * database name, a certificate, server and bridge service addresses, Tiger and Dorlevel REST
 * settings, and an ErpType value.
 */
using System.Security.Cryptography.X509Certificates;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.ErpRestModels.Dorlevel;
using NavSmartLib.Shared.Models.ErpRestModels.Tiger;

namespace MiriTec.Shared.Configuration;

public interface INavigatorConfiguration
{
    string ConnectionString { get; }
    string ErpDatabaseName { get; }
    string MasterDatabaseConnectionString { get; }
    string SnapshotDatabaseConnectionString { get; }
    X509Certificate2 Certificate { get; }
    string ServerAddress { get; }
    string BridgeServiceAddress { get; }
    TigerRestSettings TigerRestSettings { get; }
    DorlevelRestSettings DorlevelRestSettings { get; }
    ErpType ErpType { get; }
}
