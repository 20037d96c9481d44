/*
 * One attribute argument: its type's full name, which starts empty, and a boxed value that may be
 * null.
 */
using System;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaCustomAttributeArgument {
    public MetaCustomAttributeArgument() {
      TypeFullName = string.Empty;
    }

    public string TypeFullName { get; init; }
    public object? Value { get; init; }

  }
}
