/*
 * An attribute argument set by name; MemberName holds the field or property name.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionNamedArgumentProxy : IReflectionArgumentProxy
{
    string MemberName { get; }
}
