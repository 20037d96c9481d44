/*
 * Reads a named custom attribute argument from JSON. It reuses the positional-argument reader for
 * the type name and value, then adds the Name property. Writing is disabled, so default
 * serialization writes these objects.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.AlgoFormat.Serialization;

internal class CustomAttributeNamedArgumentConverter : JsonConverter<MetaCustomAttributeNamedArgument>
{
    public override bool CanWrite => false;

    public override void WriteJson(JsonWriter writer, MetaCustomAttributeNamedArgument value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override MetaCustomAttributeNamedArgument ReadJson(JsonReader reader, Type objectType,
        MetaCustomAttributeNamedArgument existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        var jObject = JObject.Load(reader);
        var argument = CustomAttributeArgumentConverter.ReadMetaCustomAttributeArgument(jObject);
        return new MetaCustomAttributeNamedArgument
        {
            Name = jObject.GetValue(nameof(MetaCustomAttributeNamedArgument.Name))!.ToString(),
            TypeFullName = argument.TypeFullName,
            Value = argument.Value
        };
    }
}
