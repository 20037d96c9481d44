using System;
using System.Diagnostics.CodeAnalysis;
using Core.Domain.Primitives;
using Newtonsoft.Json;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaCapability {
    /// <summary>
    /// Equality between capability records compares only this value.
    /// </summary>
    public MetaCapabilityType CapabilityType { get; init; }
  }
}
