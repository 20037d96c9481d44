/*
 * Newtonsoft.Json converter that writes a SemanticVersion as its ToString text and reads it back
 * through SemanticVersion.Parse.
 */
using System;
using Newtonsoft.Json;

namespace Core.AlgoFormat.Serialization;

/// <summary>
/// Stores a version as its "1.2.3" text.
/// </summary>
internal class BundleVersionConverter : JsonConverter<SemanticVersion>
{
    public override void WriteJson(JsonWriter writer, SemanticVersion value, JsonSerializer serializer)
    {
        writer.WriteValue(value.ToString());
    }

    public override SemanticVersion ReadJson(JsonReader reader, Type objectType, SemanticVersion existingValue,
        bool hasExistingValue, JsonSerializer serializer)
    {
        // A token that is not a string gives null here, and that null goes to Parse.
        return SemanticVersion.Parse((reader.Value as string)!);
    }
}
