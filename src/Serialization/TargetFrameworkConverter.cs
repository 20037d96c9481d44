/*
 * Writes a target framework as its moniker string. On reading, it resolves the moniker with
 * TryResolveByMoniker and throws FormatException for values that are not strings or cannot be
 * resolved.
 */
using System;
using Core.Domain.Primitives;
using Newtonsoft.Json;

namespace Core.AlgoFormat.Serialization;

internal class TargetFrameworkConverter : JsonConverter<TargetFramework>
{
    public override void WriteJson(JsonWriter writer, TargetFramework value, JsonSerializer serializer)
    {
        writer.WriteValue(value.Moniker);
    }

    public override TargetFramework ReadJson(JsonReader reader, Type objectType, TargetFramework existingValue,
        bool hasExistingValue, JsonSerializer serializer)
    {
        if (reader.Value is string moniker && TargetFramework.TryResolveByMoniker(moniker, out var value))
        {
            return value;
        }

        // Null and non-string tokens reach this throw as well as unknown monikers.
        throw new FormatException();
    }
}
