using Core.AlgoFormat.Compose.ReflectionProxy;

namespace Core.AlgoFormat.Tests;

// The caller's part of composing: small in-memory proxies of a compiled assembly. The tests and
// the example share this file.

/// <summary>A constructor argument; its type name is taken from the value.</summary>
public record ArgumentProxy(object? Value) : IReflectionArgumentProxy
{
    public string ArgumentTypeFullName { get; init; } = Value?.GetType().FullName ?? "System.Object";

    public object? GetValue() => Value;
}

/// <summary>A named argument of an attribute.</summary>
public record NamedArgumentProxy(string MemberName, object? Value) : ArgumentProxy(Value), IReflectionNamedArgumentProxy;

/// <summary>An attribute with constructor arguments and named arguments.</summary>
public record AttributeProxy(string AttributeTypeFullName, params object?[] CtorValues) : IReflectionCustomAttributeProxy
{
    public IList<IReflectionArgumentProxy> ConstructorArguments { get; init; } =
        CtorValues.Select(v => (IReflectionArgumentProxy)new ArgumentProxy(v)).ToList();

    public IList<IReflectionNamedArgumentProxy> NamedArguments { get; init; } = new List<IReflectionNamedArgumentProxy>();

    /// <summary>Adds a named argument, as an attribute's "Name = value" does.</summary>
    public AttributeProxy With(string name, object? value)
        => this with { NamedArguments = NamedArguments.Append(new NamedArgumentProxy(name, value)).ToList() };
}

/// <summary>A property of a type.</summary>
public record PropertyProxy(string Name, TypeProxy PropertyType, params AttributeProxy[] Attributes) : IReflectionPropertyProxy
{
    public bool IsStatic { get; init; }

    public bool IsPublic { get; init; } = true;

    IReflectionTypeProxy IReflectionPropertyProxy.PropertyType => PropertyType;

    public IList<IReflectionCustomAttributeProxy> GetCustomAttributes() => Attributes.ToList<IReflectionCustomAttributeProxy>();
}

/// <summary>A type: by default a public, concrete, top-level class.</summary>
public record TypeProxy(string FullName, params AttributeProxy[] Attributes) : IReflectionTypeProxy
{
    public Guid Guid { get; init; }
    public bool IsStatic { get; init; }
    public bool IsPublic { get; init; } = true;
    public bool IsClass { get; init; } = true;
    public bool IsAbstract { get; init; }
    public bool IsGenericType { get; init; }
    public bool IsNested { get; init; }
    public bool IsEnum { get; init; }
    public string Name => FullName[(FullName.LastIndexOf('.') + 1)..];
    public string AssemblyFullName { get; init; } = "Demo, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null";
    public string BaseTypeFullName { get; init; } = "System.Object";
    public PropertyProxy[] Properties { get; init; } = Array.Empty<PropertyProxy>();
    public KeyValuePair<long, string>[] EnumValues { get; init; } = Array.Empty<KeyValuePair<long, string>>();

    public bool IsBasedOn(string typeFullName) => BaseTypeFullName == typeFullName;

    public IList<IReflectionPropertyProxy> GetProperties() => Properties.Where(p => p.IsPublic).ToList<IReflectionPropertyProxy>();

    public IList<IReflectionPropertyProxy> GetAllProperties() => Properties.ToList<IReflectionPropertyProxy>();

    public IList<KeyValuePair<long, string>> GetEnumValues() => EnumValues;

    public IList<IReflectionCustomAttributeProxy> GetCustomAttributes() => Attributes.ToList<IReflectionCustomAttributeProxy>();
}

/// <summary>An assembly holding the given types.</summary>
public record AssemblyProxy(string AssemblyName, params TypeProxy[] Types) : IReflectionAssemblyProxy
{
    public IList<IReflectionTypeProxy> DefinedTypes => Types.ToList<IReflectionTypeProxy>();
}

/// <summary>A context whose entry assembly is already loaded; it loads no files or bytes.</summary>
public record ContextProxy(IReflectionAssemblyProxy EntryAssembly) : IReflectionContext
{
    public void AddEntryAssembly(string assemblyPath) => throw new NotSupportedException();

    public void AddEntryAssembly(byte[] assemblyRaw) => throw new NotSupportedException();

    public void AddReferenceAssembly(string assemblyPath) => throw new NotSupportedException();

    public void AddReferenceAssembly(byte[] assemblyRaw) => throw new NotSupportedException();

    public void Dispose()
    {
    }
}
