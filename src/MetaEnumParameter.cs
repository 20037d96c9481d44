/*
 * Parameter restricted to a declared set of long values. Parsing runs the base conversion first,
 * then rejects any result that no EnumValues entry holds.
 */
using System;
using System.Linq;

namespace Core.AlgoFormat {
  [Serializable]
  public sealed record MetaEnumParameter : MetaParameter<long> {
    public MetaEnumParameter() {
      EnumValues = Array.Empty<MetaEnumValue>();
    }


    public MetaEnumValue[] EnumValues { get; init; }

    public override long ParseTypedValue(object value) {
      var typedValue = base.ParseTypedValue(value);
      // When EnumValues is empty, All returns true, so every value throws; duplicate entries do
      // not change the outcome.
      if (EnumValues.All(p => p.Value != typedValue)) {
        throw new ArgumentOutOfRangeException(PropertyName, value, "Unexpected parameter value");
      }
      return typedValue;
    }


  }
}
