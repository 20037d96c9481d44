/*
 * Describes a type through its Guid, modifier and kind flags, names, owning assembly and
 * attributes; other types are referenced by full-name strings, and GetEnumValues returns pairs
 * keyed by long with string values.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionTypeProxy : IReflectionMemberProxy
{
    Guid Guid { get; }

    bool IsStatic { get; }

    bool IsPublic { get; }

    bool IsClass { get; }

    bool IsAbstract { get; }

    bool IsGenericType { get; }

    bool IsNested { get; }

    bool IsEnum { get; }

    string Name { get; }

    string FullName { get; }

    string AssemblyFullName { get; }

    bool IsBasedOn(string typeFullName);

    IList<IReflectionPropertyProxy> GetProperties();

    IList<IReflectionPropertyProxy> GetAllProperties();

    IList<KeyValuePair<long, string>> GetEnumValues();
}
