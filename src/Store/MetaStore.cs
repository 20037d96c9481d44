namespace Core.AlgoFormat.Store;

/// <summary>
/// Store details of a bundle; it holds no members yet.
/// </summary>
[Serializable]
public record MetaStore;
