/*
 * Immutable serializable record grouping header values, a metadata store and an array of types.
 * The parameterless constructor gives every member except Flags a non-null empty or minimum
 * default, so an object initializer can override just some of them.
 */
using System;
using Core.AlgoFormat.Store;
using Core.Domain.Primitives;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaBundle {
    public MetaBundle() {
      ApiVersion = SemanticVersion.Empty;
      Timestamp = DateTime.MinValue;
      TargetFramework = TargetFramework.Unknown;
      Store = new MetaStore();
      Types = Array.Empty<MetaType>();
    }

    public SemanticVersion ApiVersion { get; init; }
    public DateTime Timestamp { get; init; }
    public MetaFlags Flags { get; init; }
    public TargetFramework TargetFramework { get; init; }
    public MetaStore Store { get; init; }
    public MetaType[] Types { get; init; }
  }
}
