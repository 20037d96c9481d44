/*
 * Serializable record describing two named lines, one colour each, and a shared opacity.
 */
using System;
using Core.Domain.Primitives;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaCloud {

    public string Line1Name { get; init; }
    public string Line2Name { get; init; }

    public MetaCloud() {
      Line1Name = string.Empty;
      Line2Name = string.Empty;
      Color1 = Color.Empty;
      Color2 = Color.Empty;
      // Opacity starts at 1 rather than the double default of 0; names start empty and colours as
      // Color.Empty.
      Opacity = 1;
    }

    public Color Color1 { get; init; }
    public Color Color2 { get; init; }
    public double Opacity { get; init; }

  }
}
