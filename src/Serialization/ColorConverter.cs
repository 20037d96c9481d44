/*
 * Converts Color values to and from JSON strings in RGBA hex form.
 */
using System;
using Core.Domain.Primitives;
using Newtonsoft.Json;

namespace Core.AlgoFormat.Serialization;

internal class ColorConverter : JsonConverter<Color>
{
    public override void WriteJson(JsonWriter writer, Color value, JsonSerializer serializer)
    {
        writer.WriteValue(value.ToRgbaHex());
    }

    public override Color ReadJson(JsonReader reader, Type objectType, Color existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        // A token that is not a string becomes null here, and that null is passed to ParseRgbaHex
        // unchanged.
        return Color.ParseRgbaHex((reader.Value as string)!);
    }
}
