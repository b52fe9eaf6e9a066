/*
 * Stores Quartz job data as JSON while still reading data held in binary form. Every write goes
 * through the JSON serializer. A read tries JSON first and falls back to the binary serializer
 * only when the JSON reader throws.
 */
using Newtonsoft.Json;
using Quartz.Simpl;
using Quartz.Spi;

namespace TelleRel.Core.Scheduler;

public class MigratorSerializer : IObjectSerializer
{
    private readonly BinaryObjectSerializer _binarySerializer;
    private readonly JsonObjectSerializer _jsonSerializer;

    public MigratorSerializer()
    {
        _binarySerializer = new BinaryObjectSerializer();
        _jsonSerializer = new JsonObjectSerializer();
    }

    public void Initialize()
    {
        _binarySerializer.Initialize();
        _jsonSerializer.Initialize();
    }

    public byte[] Serialize<T>(T obj) where T : class
    {
        return _jsonSerializer.Serialize(obj);
    }

    public T DeSerialize<T>(byte[] data) where T : class
    {
        try
        {
            return _jsonSerializer.DeSerialize<T>(data);
        }
        catch (JsonReaderException)
        {
            // Only a JsonReaderException takes this path. Any other failure from the JSON
            // serializer still propagates.
            return _binarySerializer.DeSerialize<T>(data);
        }
    }
}
