/*
 * Writes a data series identity as its friendly name. On reading, it accepts only strings that
 * TryGetStandard resolves to a standard identity and throws FormatException for anything else.
 */
using System;
using Core.Domain.Primitives;
using Newtonsoft.Json;

namespace Core.AlgoFormat.Serialization;

internal class DataSeriesIdentityConverter : JsonConverter<DataSeriesIdentity>
{
    public override void WriteJson(JsonWriter writer, DataSeriesIdentity value, JsonSerializer serializer)
    {
        writer.WriteValue(value.FriendlyName);
    }

    public override DataSeriesIdentity ReadJson(JsonReader reader, Type objectType,
        DataSeriesIdentity existingValue,
        bool hasExistingValue, JsonSerializer serializer)
    {
        if (reader.Value is string shortName && DataSeriesIdentity.TryGetStandard(shortName, out var value))
        {
            return value.Value;
        }

        // Non-string tokens, including null, also end up here.
        throw new FormatException();
    }
}
