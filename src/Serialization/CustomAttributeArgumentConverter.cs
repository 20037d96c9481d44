/*
 * Reads custom attribute arguments from JSON by choosing a CLR type from the stored type name and
 * the shape of the value, then converting the value to that type. CanWrite is false, so the
 * serializer writes these objects with its default handling. ReadMetaCustomAttributeArgument is
 * static so the named-argument converter can reuse it.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.AlgoFormat.Serialization;

internal class CustomAttributeArgumentConverter : JsonConverter<MetaCustomAttributeArgument>
{
    public override bool CanWrite => false;

    public override void WriteJson(JsonWriter writer, MetaCustomAttributeArgument value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override MetaCustomAttributeArgument ReadJson(JsonReader reader, Type objectType,
        MetaCustomAttributeArgument existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        var jObject = JObject.Load(reader);
        return ReadMetaCustomAttributeArgument(jObject);
    }

    internal static MetaCustomAttributeArgument ReadMetaCustomAttributeArgument(JObject jObject)
    {
        var typeName = jObject.GetValue(nameof(MetaCustomAttributeArgument.TypeFullName))?.Value<string>();
        var jValue = jObject.GetValue(nameof(MetaCustomAttributeArgument.Value));
        // A missing, unresolvable or unsupported type name falls back to string, or to string[]
        // when the value is a JSON array.
        var type = GetArgumentType(typeName, jValue);

        var value = jValue?.ToObject(type);
        // When conversion yields null, an array type with a non-empty token is rebuilt element by
        // element, and any other token is read as a plain string.
        if (value == null)
        {
            if (type.IsArray && !string.IsNullOrEmpty(jValue?.ToString()))
            {
                var elementType = type.GetElementType() ?? typeof(string);
                // Each element is converted separately, so the result is an object array rather
                // than an array of the element type.
                value = ((JArray)jValue!).Children().Select(c => c.ToObject(elementType)).ToArray();
            }
            else
            {
                value = jValue?.Value<string>();
            }
        }

        return new MetaCustomAttributeArgument
        {
            TypeFullName = typeName,
            Value = value
        };
    }

    private static Type GetArgumentType(string? typeFullName, JToken? argumentValue)
    {
        // Type.GetType returns null for a name it cannot resolve, and that case goes to the
        // fallback below. For example, no name with the value [1,2] gives string[].
        var type = typeFullName == null ? null : Type.GetType(typeFullName);
        if (type == null || !IsAttributeArgumentType(type))
        {
            if (argumentValue is not JArray)
            {
                return typeof(string);
            }

            type = typeof(string[]);
        }

        return type;
    }

    private static bool IsAttributeArgumentType(Type type)
    {
        // Only one-dimensional arrays whose element type is itself allowed and is not an array
        // qualify, so jagged and multidimensional arrays fall back to strings.
        if (type.IsArray)
        {
            var elementType = type.GetElementType();
            return type.GetArrayRank() == 1 && elementType != null && !elementType.IsArray &&
                   IsAttributeArgumentType(elementType);
        }

        // Primitives, enums, string, Type and object are the allowed scalar argument types.
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Type) ||
               type == typeof(object);
    }
}
