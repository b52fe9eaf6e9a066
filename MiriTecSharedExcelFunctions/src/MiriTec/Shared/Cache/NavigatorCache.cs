/*
 * Stores typed values in a distributed cache as UTF-8 JSON bytes and reads them back, with sync
 * and async get, set and remove. Every key-based call rejects null, empty or whitespace keys
 * before touching the cache. The seconds-based setters build entry options and hand off to the
 * options-based setters. Prefix listing bypasses the cache abstraction and queries the SQL Server
 * cache table named in the options directly, decoding each row's bytes the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.SqlServer;
using Microsoft.Extensions.Options;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.JsonConverters;

namespace MiriTec.Shared.Cache;

public interface INavigatorCache
{
    T Get<T>(string key);
    Task<T> GetAsync<T>(string key, CancellationToken ct = default);
    void Set<T>(string key, T value, double expiryInSeconds);
    Task SetAsync<T>(string key, T value, double expiryInSeconds, CancellationToken ct = default);
    void Set<T>(string key, T value, DistributedCacheEntryOptions options);
    Task SetAsync<T>(string key, T value, DistributedCacheEntryOptions options, CancellationToken ct = default);
    void Remove(string key);
    Task RemoveAsync(string key, CancellationToken ct = default);
    Task<IReadOnlyList<(string id, T value)>> GetListAsync<T>(string startsWith, CancellationToken ct = default);
}

public class NavigatorCache : INavigatorCache
{
    private readonly IDistributedCache _distributedCache;
    /// <summary>
    /// Supplies the connection string and table name used only by the direct prefix query; every
    /// other member goes through the distributed cache.
    /// </summary>
    private readonly SqlServerCacheOptions _options;

    public NavigatorCache(IDistributedCache distributedCache, IOptions<SqlServerCacheOptions> options)
    {
        _distributedCache = distributedCache;
        _options = options.Value;
    }

    public T Get<T>(string key)
    {
        if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));
        
        var value = _distributedCache.Get(key);
        // A missing key yields default(T): null for reference types, the zero value for value
        // types.
        if (value == null) return default;
        var stringValue = Encoding.UTF8.GetString(value, 0, value.Length);
        return stringValue.FromJson<T>();
    }

    public async Task<T> GetAsync<T>(string key, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));

        var value = await _distributedCache.GetAsync(key, ct);
        if (value == null) return default;
        var stringValue = Encoding.UTF8.GetString(value, 0, value.Length);
        // Unlike Get, an empty or whitespace payload also yields default, and deserialization is
        // given a NavObjectTemplateBaseConverter.
        return !string.IsNullOrWhiteSpace(stringValue) ? stringValue.FromJson<T>(new NavObjectTemplateBaseConverter()) : default;
    }

    public void Set<T>(string key, T value, DistributedCacheEntryOptions options)
    {
        if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));
        // A null value throws; for a value-type T this check never fires.
        if (value == null) throw new ArgumentNullException(nameof(value));
 
        var bytes =  Encoding.UTF8.GetBytes(value.ToJson());
        _distributedCache.Set(key, bytes, options);
    }

    public async Task SetAsync<T>(string key, T value, DistributedCacheEntryOptions options, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));
        if (value == null) throw new ArgumentNullException(nameof(value));

        // Any existing entry under the key is removed before the new bytes are written, so one
        // call is a fetch, an optional remove and a set, up to three cache round trips.
        var cachedValue = await _distributedCache.GetAsync(key, ct);
        if (cachedValue != null)
        {
            await _distributedCache.RemoveAsync(key, ct);
        }

        var bytes = Encoding.UTF8.GetBytes(value.ToJson());
        await _distributedCache.SetAsync(key, bytes, options, ct);
    }

    public void Set<T>(string key, T value, double expiryInSeconds)
    {
        // Absolute and sliding expiry use the same span, so the absolute time bounds the lifetime:
        // with 60, the entry is gone at most 60 seconds after this write, however often it is
        // read. DateTime.Now is local time and converts to an offset carrying the local zone.
        var options = new DistributedCacheEntryOptions
        {
            AbsoluteExpiration = DateTime.Now.AddSeconds(expiryInSeconds),
            SlidingExpiration = TimeSpan.FromSeconds(expiryInSeconds)
        };
        Set(key, value, options);
    }

    public async Task SetAsync<T>(string key, T value, double expiryInSeconds, CancellationToken ct = default)
    {
        var options = new DistributedCacheEntryOptions
        {
            AbsoluteExpiration = DateTime.Now.AddSeconds(expiryInSeconds),
            SlidingExpiration = TimeSpan.FromSeconds(expiryInSeconds)
        };
        await SetAsync(key, value, options, ct);
    }

    public void Remove(string key)
    {
        if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));

        _distributedCache.Remove(key);
    }

    public async Task RemoveAsync(string key, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));

        await _distributedCache.RemoveAsync(key, ct);
    }

    /// <summary>
    /// Validating here, outside the async method, makes a bad prefix throw at the call itself
    /// rather than inside the returned task.
    /// </summary>
    public Task<IReadOnlyList<(string id, T value)>> GetListAsync<T>(string startsWith, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(startsWith)) throw new ArgumentNullException(nameof(startsWith));

        return GetListInternalAsync<T>(startsWith, ct);
    }

    private async Task<IReadOnlyList<(string id, T value)>> GetListInternalAsync<T>(string startsWith, CancellationToken ct = default)
    {
        ct.ThrowIfCancellationRequested();
        await using var connection = new SqlConnection(_options.ConnectionString);
        // Only the prefix is passed as a parameter; the table name is inserted into the text from
        // the options.
        var query = $"SELECT Id, Value FROM {_options.TableName} WHERE Id LIKE @startsWith";

        await using var command = new SqlCommand(query, connection);
        // The prefix becomes a LIKE pattern: "user:" turns into "user:%", and any % or _ inside
        // the prefix also acts as a wildcard.
        command.Parameters.AddWithValue("@startsWith", $"{startsWith}%");

        await connection.OpenAsync(ct).ConfigureAwait(continueOnCapturedContext: false);

        await using var reader = await command.ExecuteReaderAsync(ct).ConfigureAwait(continueOnCapturedContext: false);

        var result = new List<(string id, T value)>();

        // Each row's Id and Value bytes are read by column name and decoded with FromJson and no
        // converter, in the order the reader returns the rows.
        while (await reader.ReadAsync(ct).ConfigureAwait(continueOnCapturedContext: false))
        {
            var id = await reader.GetFieldValueAsync<string>("Id", ct).ConfigureAwait(continueOnCapturedContext: false);
            var value = await reader.GetFieldValueAsync<byte[]>("Value", ct).ConfigureAwait(continueOnCapturedContext: false);
            var valueStr = Encoding.UTF8.GetString(value, 0, value.Length);
            result.Add((id, valueStr.FromJson<T>()));
        }
        return result;
    }
}
