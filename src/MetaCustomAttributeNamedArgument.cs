/*
 * Extends the attribute argument with the name of the member it assigns, which starts empty.
 */
using System;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaCustomAttributeNamedArgument : MetaCustomAttributeArgument {
    public MetaCustomAttributeNamedArgument() {
      Name = string.Empty;
    }

    public string Name { get; init; }
  }
}
