/*
 * Describes an applied attribute by its type's full name, positional constructor arguments and
 * named arguments.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionCustomAttributeProxy
{
    string AttributeTypeFullName { get; }

    IList<IReflectionArgumentProxy> ConstructorArguments { get; }

    IList<IReflectionNamedArgumentProxy> NamedArguments { get; }
}
