/*
 * Describes a custom attribute by its type's full name, its positional constructor arguments and
 * its named arguments. Both arrays default to empty, so a default instance enumerates as having no
 * arguments.
 */
using System;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaCustomAttribute {

    public MetaCustomAttribute() {
      TypeFullName = string.Empty;
      CtorArguments = Array.Empty<MetaCustomAttributeArgument>();
      NamedArguments = Array.Empty<MetaCustomAttributeNamedArgument>();
    }

    public string TypeFullName { get; init; }
    public MetaCustomAttributeArgument[] CtorArguments { get; init; }
    public MetaCustomAttributeNamedArgument[] NamedArguments { get; init; }
  }

}
