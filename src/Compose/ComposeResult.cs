namespace Core.AlgoFormat.Compose;

/// <summary>
/// The composed algo types and the warnings raised while composing them.
/// </summary>
public record ComposeResult(MetaType[] MetaTypes, MetaWarning[] Warnings);
