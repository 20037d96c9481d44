/*
 * Describes a property: name, static and public flags, type, and attributes.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionPropertyProxy : IReflectionMemberProxy
{
    string Name { get; }

    bool IsStatic { get; }

    bool IsPublic { get; }

    IReflectionTypeProxy PropertyType { get; }
}
