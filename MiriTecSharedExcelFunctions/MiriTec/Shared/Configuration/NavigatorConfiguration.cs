/*
 * Reads the settings file once in the constructor into a DbConfigCls and derives everything else
 * from it. That covers the SQL Server connection strings for the Navigator, master and snapshot
 * databases, the server and bridge addresses, an optional certificate, and the two ERP REST
 * settings objects. Properties built from _config are recomputed on each read, while Certificate
 * and both REST settings are fixed at construction. Edits to the file after construction are not
 * seen.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Data.SqlClient;
using NavSmartLib.DbConfig;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Helpers.Contracts;
using NavSmartLib.Shared.Models.ErpRestModels.Dorlevel;
using NavSmartLib.Shared.Models.ErpRestModels.Tiger;
using Newtonsoft.Json;

namespace MiriTec.Shared.Configuration;

/// <summary>
/// The settings NavSmartConfig saves (DbConfigCls.FilePath), read once: the Navigator database,
/// the web and bridge addresses, the ERP REST service and the ERP kind. A missing file gives the
/// defaults of DbConfigCls.
/// </summary>
public class NavigatorConfiguration : INavigatorConfiguration
{
    /// <summary>The database the snapshot service creates for the report snapshots.</summary>
    private const string SnapshotDatabaseName = "PRINELIN_SNAPSHOTS";

    private readonly DbConfigCls _config;

    public NavigatorConfiguration(ICertificateHelper certificateHelper)
    {
        var path = DbConfigCls.FilePath;
        // A missing file, or JSON that deserializes to null, falls back to a new DbConfigCls.
        // Unreadable or malformed content makes ReadAllText or JsonConvert throw, so construction
        // fails.
        _config = (File.Exists(path) ? JsonConvert.DeserializeObject<DbConfigCls>(File.ReadAllText(path)) : null) ?? new DbConfigCls();
        // The certificate helper is asked only when IsHttps is set, so Certificate is null
        // otherwise.
        Certificate = _config.IsHttps ? certificateHelper.GetCertificate(_config.Thumbprint) : null;
        TigerRestSettings = new TigerRestSettings
        {
            Url = _config.ErpRestServiceAddress,
            Username = _config.ErpUsername,
            Password = _config.ErpPassword
        };
        // Both settings objects share ErpRestServiceAddress, ErpUsername and ErpPassword. Only
        // this one also carries ErpFirmNumber as BranchCode and the ERP database name and
        // credentials.
        DorlevelRestSettings = new DorlevelRestSettings
        {
            Url = _config.ErpRestServiceAddress,
            BranchCode = _config.ErpFirmNumber,
            DatabaseName = _config.ErpDatabaseName,
            DatabaseUser = _config.ErpDatabaseUser,
            DatabasePassword = _config.ErpDatabasePassword,
            Username = _config.ErpUsername,
            Password = _config.ErpPassword
        };
    }

    /// <summary>
    /// The three connection strings differ only in the catalog: DbName, "master" or the snapshot
    /// database.
    /// </summary>
    public string ConnectionString => BuildConnectionString(_config.DbName);
    public string ErpDatabaseName => _config.ErpDatabaseName;
    public string MasterDatabaseConnectionString => BuildConnectionString("master");
    public string SnapshotDatabaseConnectionString => BuildConnectionString(SnapshotDatabaseName);
    public X509Certificate2 Certificate { get; }
    public string ServerAddress => $"{(_config.IsHttps ? "https" : "http")}://{_config.Address}:{_config.Port}";
    /// <summary>
    /// Always http, whatever IsHttps says, and on ErpBridgeServicePort rather than Port.
    /// </summary>
    public string BridgeServiceAddress => $"http://{_config.Address}:{_config.ErpBridgeServicePort}";
    public TigerRestSettings TigerRestSettings { get; }
    public DorlevelRestSettings DorlevelRestSettings { get; }
    public ErpType ErpType => _config.ErpType;

    /// <summary>
    /// Null server, database, user or password values become empty strings before they reach the
    /// builder, and each call builds a new string.
    /// </summary>
    private string BuildConnectionString(string database) => new SqlConnectionStringBuilder
    {
        DataSource = _config.SqlServerName ?? string.Empty,
        InitialCatalog = database ?? string.Empty,
        UserID = _config.UserName ?? string.Empty,
        Password = _config.Password ?? string.Empty,
        Encrypt = SqlConnectionEncryptOption.Optional
    }.ConnectionString;
}
