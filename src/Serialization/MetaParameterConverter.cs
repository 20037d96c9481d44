using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.AlgoFormat.Serialization;

/// <summary>
/// Read-only converter: a parameter is written with default serialization, which writes the
/// record's own properties, and read back here into the record its ParameterType names.
/// </summary>
internal class MetaParameterConverter : JsonConverter
{
    public override bool CanWrite => false;

    /// <summary>
    /// Only the abstract type is handled, so the concrete records read with default serialization.
    /// </summary>
    public override bool CanConvert(Type objectType) => objectType == typeof(MetaParameter);

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
        JsonSerializer serializer)
    {
        var jObject = JObject.Load(reader);
        var parameterType = jObject.GetValue(nameof(MetaParameter.ParameterType))!.ToObject<MetaParameterType>(serializer);
        var recordType = parameterType switch
        {
            MetaParameterType.Integer => typeof(MetaIntParameter),
            MetaParameterType.Double => typeof(MetaDoubleParameter),
            MetaParameterType.String => typeof(MetaParameter<string>),
            MetaParameterType.Boolean => typeof(MetaParameter<bool>),
            MetaParameterType.DataSeries => typeof(MetaSeriesParameter),
            MetaParameterType.TimeFrame => typeof(MetaFramePeriodParameter),
            MetaParameterType.Enum => typeof(MetaEnumParameter),
            MetaParameterType.Color => typeof(MetaColorParameter),
            _ => throw new FormatException($"Parameter type \"{parameterType}\" is not supported.")
        };

        return jObject.ToObject(recordType, serializer);
    }
}
