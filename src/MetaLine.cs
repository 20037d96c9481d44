using Core.Domain.Primitives;

namespace Core.AlgoFormat;

/// <summary>
/// An output line of an indicator and how it is drawn.
/// </summary>
[Serializable]
public record MetaLine
{
    public string PropertyName { get; init; } = string.Empty;
    public string Name { get; init; } = string.Empty;
    public bool IsUsedInAutoScale { get; init; }
    public float Thickness { get; init; }
    public MetaLineStyle Style { get; init; }
    public Color Color { get; init; }
    public MetaPlotType PlotType { get; init; }
    public bool IsColorCustomizable { get; init; }
}
