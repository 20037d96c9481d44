/*
 * Disposable context that takes entry and reference assemblies, each by file path or raw bytes,
 * and exposes the entry assembly.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionContext : IDisposable
{
    IReflectionAssemblyProxy EntryAssembly { get; }

    void AddEntryAssembly(string assemblyPath);

    void AddEntryAssembly(byte[] assemblyRaw);

    void AddReferenceAssembly(string assemblyPath);

    void AddReferenceAssembly(byte[] assemblyRaw);
}
