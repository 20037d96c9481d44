/*
 * Reads attribute data from proxies: an attribute is found on a member by its type's full name,
 * then a named or positional argument is fetched and cast to the requested type. The caller's
 * fallback is returned when the argument is missing, null or of another type. The enum and color
 * helpers build on the named lookup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Domain.Primitives;

namespace Core.AlgoFormat.Compose.ReflectionProxy;

public static class ReflectionProxyExtensions
{
    public static bool TryGetCustomAttribute(
        this IReflectionMemberProxy @this,
        string attributeTypeFullName,
        [NotNullWhen(true)] out IReflectionCustomAttributeProxy? attribute)
    {
        // When the same attribute type is applied more than once, the first one listed wins; with
        // no match, attribute stays null and the method returns false.
        attribute = @this.GetCustomAttributes()
            .FirstOrDefault(a => a.AttributeTypeFullName == attributeTypeFullName);

        return attribute != null;
    }

    public static T? GetNamedArgumentValue<T>(
        this IReflectionCustomAttributeProxy attribute,
        string argumentName,
        T? fallbackValue = default)
    {
        // SingleOrDefault throws InvalidOperationException if two named arguments share
        // argumentName.
        var argument = attribute.NamedArguments.SingleOrDefault(p => p.MemberName == argumentName);

        return argument != null
            ? GetArgumentTypedValue(argument, fallbackValue)
            : fallbackValue;
    }

    public static T? GetCtorArgumentValue<T>(
        this IReflectionCustomAttributeProxy attribute,
        int argumentIndex,
        T? fallbackValue)
    {
        return argumentIndex < attribute.ConstructorArguments.Count
            ? GetArgumentTypedValue(attribute.ConstructorArguments[argumentIndex], fallbackValue)
            : fallbackValue;
    }

    public static T GetNamedEnumArgumentValue<T>(
        this IReflectionCustomAttributeProxy attribute,
        string argumentName,
        T fallbackValue)
        where T : struct
    {
        var value = attribute.GetNamedArgumentValue(argumentName, fallbackValue);

        // Values T does not declare fall back: for a [Flags] enum with members 1 and 2, the
        // combined value 3 is not defined, so fallbackValue is returned.
        return Enum.IsDefined(typeof(T), value)
            ? value
            : fallbackValue;
    }

    public static Color GetNamedColorArgumentValue(
        this IReflectionCustomAttributeProxy attribute,
        string argumentName,
        string? fallbackColorName = null)
    {
        // fallbackColorName has two roles: it is the string used when the argument is absent or
        // not a string, and it is passed to TryParse. The Boolean result is ignored, so colorValue
        // is returned in either case.
        Color.TryParse(
            attribute.GetNamedArgumentValue(argumentName, fallbackColorName) ?? string.Empty,
            fallbackColorName,
            out Color colorValue);

        return colorValue;
    }

    private static T? GetArgumentTypedValue<T>(
        this IReflectionArgumentProxy argument,
        T? fallbackValue)
    {
        var value = argument.GetValue();

        switch (value)
        {
            case T typedValue:
                return typedValue;
            case null:
                return fallbackValue;
            default:
                try
                {
                    // Reached when the value is non-null but not a T, for example a boxed int 5
                    // with T long. The cast throws InvalidCastException, which is swallowed, so
                    // fallbackValue is returned.
                    return (T)value;
                }
                catch (InvalidCastException)
                {
                }
                break;
        }

        return fallbackValue;
    }
}
