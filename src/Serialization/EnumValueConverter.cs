/*
 * Stores an array of enum members as a single JSON object. Each property name is a member name and
 * each property value is that member's number. Members are written in array order and read back in
 * property order.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.AlgoFormat.Serialization;

internal class EnumValueConverter : JsonConverter<MetaEnumValue[]>
{
    public override void WriteJson(JsonWriter writer, MetaEnumValue[]? value, JsonSerializer serializer)
    {
        // A null array is rejected rather than written as a JSON null.
        if (value == null)
        {
            throw new InvalidOperationException();
        }

        writer.WriteStartObject();
        foreach (var enumValue in value)
        {
            writer.WritePropertyName(enumValue.Name);
            writer.WriteValue(enumValue.Value);
        }

        writer.WriteEndObject();
    }

    public override MetaEnumValue[]? ReadJson(JsonReader reader, Type objectType, MetaEnumValue[]? existingValue,
        bool hasExistingValue,
        JsonSerializer serializer)
    {
        var jsonEnumValues = JObject.Load(reader).Properties().ToArray();
        var enumValues = new MetaEnumValue[jsonEnumValues.Length];

        for (var i = 0; i < jsonEnumValues.Length; i++)
        {
            var enumValue = jsonEnumValues[i];
            enumValues[i] =
                new MetaEnumValue
                {
                    Name = enumValue.Name,
                    Value = enumValue.Value.Value<long>()
                };
        }

        return enumValues;
    }
}
