/*
 * Pairs one allowed long value with its name, which defaults to empty.
 */
using System;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaEnumValue {
    public MetaEnumValue() {
      Name = string.Empty;
    }

    public long Value { get; init; }
    public string Name { get; init; }

  }


}
