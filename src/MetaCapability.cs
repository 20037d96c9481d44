/*
 * Serializable record holding a single capability type, settable only during initialization.
 */
using System;

namespace Core.AlgoFormat {
  [Serializable]
  public record MetaCapability {
    public MetaCapabilityType CapabilityType { get; init; }
  }
}
