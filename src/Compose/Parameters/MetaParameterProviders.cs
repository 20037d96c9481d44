/*
 * Turns a property and its parameter attribute into a MetaParameter record for one parameter kind.
 * The shared base sets the common fields, lets a subclass add type-specific fields, and then
 * parses DefaultValue last against that finished record. Each named argument is read as a raw
 * object and parsed through the record's own ParseTypedValue. A missing or unparsable value falls
 * back to a per-kind default. The kinds differ only in their fallback default and, for double, int
 * and enum, in the extra fields they fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.AlgoFormat.Compose.ReflectionProxy;
using Core.Domain.Primitives;

namespace Core.AlgoFormat.Compose.Parameters;

/// <summary>
/// Builds one MetaParameter description from a property and its parameter attribute.
/// </summary>
internal interface IMetaParameterProvider
{
    MetaParameter Compose();
}

/// <summary>
/// Shared composition for every parameter kind; TMetaParameter needs a parameterless constructor
/// because Compose creates it with new.
/// </summary>
internal abstract class MetaParameterProviderBase<TValue, TMetaParameter> : IMetaParameterProvider
    where TMetaParameter : MetaParameter<TValue>, new()
{
    private readonly IReflectionCustomAttributeProxy _parameterAttribute;
    private readonly MetaParameterType _parameterType;
    private readonly IReflectionPropertyProxy _property;

    protected MetaParameterProviderBase(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute,
        MetaParameterType parameterType)
    {
        _property = property;
        _parameterType = parameterType;
        _parameterAttribute = parameterAttribute;
    }

    /// <summary>
    /// The order matters: type-specific fields such as Step, MinValue and MaxValue are set before
    /// DefaultValue is parsed, because ParseTypedValue runs on the instance that already carries
    /// them.
    /// </summary>
    public MetaParameter Compose()
    {
        // The property name is passed as the default, which is used in place of the first
        // constructor argument.
        TMetaParameter metaParameter = new TMetaParameter
        {
            ParameterType = _parameterType,
            PropertyName = _property.Name,
            FriendlyName = _parameterAttribute.GetCtorArgumentValue(0, _property.Name),
            GroupName = GetGroupName(_parameterAttribute)
        };
        // Records are immutable and with makes a copy, so the returned record is the one carried
        // on, not metaParameter.
        TMetaParameter specificParameter = WithTypeSpecific(metaParameter);
        // When parsing fails, for example DefaultValue 0 with MinValue 1 on an int parameter, the
        // fallback is stored as it is, without being parsed or range-checked.
        return specificParameter with
        {
            DefaultValue = GetParameterTypedValue("DefaultValue", GetFallbackDefaultValue(), specificParameter)
        };
    }

    /// <summary>
    /// Bool, color, frame period, series and string parameters keep this and add no fields.
    /// </summary>
    protected virtual TMetaParameter WithTypeSpecific(TMetaParameter metaParameter) => metaParameter;

    /// <summary>
    /// Used when the DefaultValue argument is missing or fails to parse.
    /// </summary>
    protected abstract TValue GetFallbackDefaultValue();

    /// <summary>
    /// Reads a named argument as a raw object and converts it with the parameter's own parser. A
    /// missing argument, or any exception from parsing, yields the fallback.
    /// </summary>
    protected TValue GetParameterTypedValue(
        string argumentName,
        TValue fallbackValue,
        TMetaParameter parameter)
    {
        // Reading it as object lets any argument type reach the parser. For example, an int
        // argument 5 on a double parameter is converted with Convert.ChangeType to 5.0.
        object? argumentRawValue = _parameterAttribute.GetNamedArgumentValue<object?>(argumentName, null);

        if (argumentRawValue == null)
        {
            return fallbackValue;
        }

        // Every exception is caught, so a range rejection, a failed cast or a format error all
        // become the fallback.
        try
        {
            return parameter.ParseTypedValue(argumentRawValue);
        }
        catch
        {
            return fallbackValue;
        }
    }

    /// <summary>
    /// A group name made only of whitespace counts as no group and becomes null; other names are
    /// stored trimmed.
    /// </summary>
    private static string? GetGroupName(IReflectionCustomAttributeProxy parameterAttribute)
    {
        // For example, " Risk " becomes "Risk", while "   " trims to an empty string and is then
        // stored as null.
        string? groupName =
            parameterAttribute.GetNamedArgumentValue<string?>("Group", null)?.Trim();

        return groupName is null || string.IsNullOrWhiteSpace(groupName) ? null : groupName;
    }
}

/// <summary>
/// Bool and string use the plain MetaParameter&lt;T&gt; record, whose parse returns a T directly or
/// converts it with the invariant culture.
/// </summary>
internal sealed class MetaBoolParameterProvider : MetaParameterProviderBase<bool, MetaParameter<bool>>
{
    public MetaBoolParameterProvider(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.Boolean)
    {
    }

    protected override bool GetFallbackDefaultValue() => false;
}

internal sealed class MetaColorParameterProvider : MetaParameterProviderBase<Color, MetaColorParameter>
{
    public MetaColorParameterProvider(IReflectionPropertyProxy property, IReflectionCustomAttributeProxy
        parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.Color)
    {
    }

    protected override Color GetFallbackDefaultValue() => Color.Empty;
}

internal sealed class MetaDoubleParameterProvider : MetaParameterProviderBase<double, MetaDoubleParameter>
{
    public MetaDoubleParameterProvider(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.Double)
    {
    }

    /// <summary>
    /// Step, MinValue and MaxValue are parsed against the incoming record, whose range is still the
    /// full double range. They are therefore never checked against each other, so MinValue may end
    /// up above MaxValue.
    /// </summary>
    protected override MetaDoubleParameter WithTypeSpecific(MetaDoubleParameter metaParameter)
    {
        // With no attribute values the range is the full span of double and the step is 0.1.
        return metaParameter with
        {
            Step = GetParameterTypedValue("Step", 0.1, metaParameter),
            MinValue = GetParameterTypedValue("MinValue", double.MinValue, metaParameter),
            MaxValue = GetParameterTypedValue("MaxValue", double.MaxValue, metaParameter)
        };
    }

    protected override double GetFallbackDefaultValue() => 0.0;
}

internal sealed class MetaEnumParameterProvider : MetaParameterProviderBase<long, MetaEnumParameter>
{
    /// <summary>
    /// Read once in the constructor; both the listed values and the fallback default come from this
    /// list, in its order.
    /// </summary>
    private readonly IList<KeyValuePair<long, string>> _enumValues;

    public MetaEnumParameterProvider(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.Enum) => _enumValues = property.PropertyType.GetEnumValues();

    /// <summary>
    /// Each key and name pair becomes one MetaEnumValue, kept in the order the property type
    /// returns them.
    /// </summary>
    protected override MetaEnumParameter WithTypeSpecific(MetaEnumParameter metaParameter) =>
        metaParameter with
        {
            EnumValues = _enumValues.Select(p => new MetaEnumValue
            {
                Value = p.Key,
                Name = p.Value
            }).ToArray()
        };

    /// <summary>
    /// The fallback default is the first declared enum value, or 0 when the enum has no values.
    /// </summary>
    protected override long GetFallbackDefaultValue() => _enumValues.Count > 0 ? _enumValues[0].Key : 0L;
}

internal sealed class MetaFramePeriodParameterProvider :
    MetaParameterProviderBase<FramePeriod, MetaFramePeriodParameter>
{
    public MetaFramePeriodParameterProvider(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.TimeFrame)
    {
    }

    /// <summary>
    /// The fallback period is one hour, short name "h1".
    /// </summary>
    protected override FramePeriod GetFallbackDefaultValue() => FramePeriod.Hour;
}

internal sealed class MetaIntParameterProvider : MetaParameterProviderBase<int, MetaIntParameter>
{
    public MetaIntParameterProvider(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.Integer)
    {
    }

    protected override MetaIntParameter WithTypeSpecific(MetaIntParameter metaParameter)
    {
        // A parsed Step of 0 or -3 is raised to 1, and an unparsable Step falls back to 1.
        // MinValue and MaxValue get no such clamp.
        return metaParameter with
        {
            Step = Math.Max(1, GetParameterTypedValue("Step", 1, metaParameter)),
            MinValue = GetParameterTypedValue("MinValue", int.MinValue, metaParameter),
            MaxValue = GetParameterTypedValue("MaxValue", int.MaxValue, metaParameter)
        };
    }

    protected override int GetFallbackDefaultValue() => 0;
}

internal sealed class MetaSeriesParameterProvider :
    MetaParameterProviderBase<DataSeriesIdentity, MetaSeriesParameter>
{
    public MetaSeriesParameterProvider(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.DataSeries)
    {
    }

    /// <summary>
    /// The fallback series is the standard Close series.
    /// </summary>
    protected override DataSeriesIdentity GetFallbackDefaultValue() => DataSeriesIdentity.CloseIdentity;
}

internal sealed class MetaStringParameterProvider : MetaParameterProviderBase<string, MetaParameter<string>>
{
    public MetaStringParameterProvider(
        IReflectionPropertyProxy property,
        IReflectionCustomAttributeProxy parameterAttribute)
        : base(property, parameterAttribute, MetaParameterType.String)
    {
    }

    /// <summary>
    /// The fallback is the empty string, not null.
    /// </summary>
    protected override string GetFallbackDefaultValue() => string.Empty;
}
