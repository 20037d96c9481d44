/*
 * Converts a nullable frame period to and from its short name. JSON null maps to null in both
 * directions, and text that cannot be parsed throws FormatException.
 */
using System;
using Core.Domain.Primitives;
using Newtonsoft.Json;

namespace Core.AlgoFormat.Serialization;

public class FramePeriodConverter : JsonConverter<FramePeriod?>
{
    public override void WriteJson(JsonWriter writer, FramePeriod? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        writer.WriteValue(value.Value.ToShortName());
    }

    public override FramePeriod? ReadJson(JsonReader reader, Type objectType, FramePeriod? existingValue,
        bool hasExistingValue, JsonSerializer serializer)
    {
        // A null token reads back as null, whatever value the property held before.
        if (reader.Value == null)
        {
            return null;
        }

        if (reader.Value is string shortName && FramePeriod.TryParse(shortName, out var value))
        {
            return value;
        }

        // Non-string tokens, such as numbers, also reach this throw.
        throw new FormatException();
    }
}
