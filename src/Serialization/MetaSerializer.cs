/*
 * Offers one shared serializer for metadata objects. Its output is indented and uses ISO dates; it
 * keeps nulls and default values, writes no type names, and applies converters for the domain
 * value types. The byte-array helpers wrap the stream methods around in-memory streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Core.AlgoFormat.Serialization;

public class MetaSerializer : IMetaSerializer
{
    /// <summary>
    /// The constructor is private, so every caller shares this one configured instance.
    /// </summary>
    public static readonly IMetaSerializer Instance = new MetaSerializer();

    private readonly JsonSerializer _jsonSerializer;

    private MetaSerializer()
    {
        var settings
            = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                TypeNameHandling = TypeNameHandling.None,
                Formatting = Formatting.Indented,
                DefaultValueHandling = DefaultValueHandling.Include,
                NullValueHandling = NullValueHandling.Include,
                Converters = new List<JsonConverter>
                {
                    new StringEnumConverter(),
                    new MetaParameterConverter(),
                    new ColorConverter(),
                    new TargetFrameworkConverter(),
                    new FramePeriodConverter(),
                    new DataSeriesIdentityConverter(),
                    new EnumValueConverter(),
                    new CustomAttributeNamedArgumentConverter(),
                    new CustomAttributeArgumentConverter(),
                    new BundleVersionConverter()
                }
            };

        // JsonSerializer.Create copies the settings into the serializer, so the settings object is
        // not used after this point.
        _jsonSerializer = JsonSerializer.Create(settings);
    }

    public void Serialize(object metadata, Stream stream)
    {
        // Disposing the writer flushes the JSON and also closes the caller's stream, so the stream
        // cannot be used after this call.
        using var streamWriter = new StreamWriter(stream);
        _jsonSerializer.Serialize(streamWriter, metadata);
    }

    public byte[] SerializeToBytes(object metadata)
    {
        using var stream = new MemoryStream();
        Serialize(metadata, stream);
        // MemoryStream.ToArray still returns the written bytes even though Serialize has already
        // closed the stream.
        return stream.ToArray();
    }

    public TMetadata Deserialize<TMetadata>(Stream stream)
    {
        // Disposing the readers also closes the caller's stream.
        using var streamReader = new StreamReader(stream);
        using var jsonTextReader = new JsonTextReader(streamReader);

        // A null result, for example from a JSON null literal, is reported as an error instead of
        // being returned.
        return _jsonSerializer.Deserialize<TMetadata>(jsonTextReader)
               ?? throw new InvalidOperationException("Unable to deserialize metadata input stream");
    }

    public TMetadata DeserializeFromBytes<TMetadata>(byte[] bytes)
    {
        using var stream = new MemoryStream(bytes);
        return Deserialize<TMetadata>(stream);
    }
}
