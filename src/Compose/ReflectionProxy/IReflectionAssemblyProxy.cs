/*
 * Describes an assembly by its name and the types it defines.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionAssemblyProxy
{
    string AssemblyName { get; }

    IList<IReflectionTypeProxy> DefinedTypes { get; }
}
