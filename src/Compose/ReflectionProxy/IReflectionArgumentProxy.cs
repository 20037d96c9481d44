/*
 * Attribute argument: its type's full name and a value that may be null.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionArgumentProxy
{
    string ArgumentTypeFullName { get; }

    object? GetValue();
}
