#nullable enable
namespace Core.AlgoFormat
{
    using System;

    /// <summary>
    /// Record equality compares each property with its default comparer, so the array properties
    /// (Levels, Lines, Clouds, Parameters, Capabilities, CustomAttributes, Sets) match only when
    /// they are the same array instance. Two metas built with equal but separate arrays are not
    /// equal. Every array defaults to an empty array rather than null, Guid to Guid.Empty, Group to
    /// MetaGroup.Custom and TimeZone to "UTC", so an initializer may leave any of them out.
    /// ShortName has no initializer, so it is null unless set. A `with` copy is shallow and shares
    /// these arrays with its source, so writing into an element shows in both.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{FriendlyName}")]
    public record MetaType
    {
        /// <summary>
        /// Gets or initializes flags of the object
        /// </summary>
        public MetaFlags Flags { get; init; }
        
        /// <summary>
        /// Gets or initializes the unique identifier of the object
        /// </summary>
        public Guid Guid { get; init; } = Guid.Empty;
        
        /// <summary>
        /// Gets or initializes the group of the type
        /// </summary>
        public MetaGroup Group { get; init; } = MetaGroup.Custom;
        
        /// <summary>
        /// Gets the friendly name of the object
        /// </summary>
        public string FriendlyName { get; init; } = string.Empty;
        
        /// <summary>
        /// Gets or initializes the short name of the object
        /// </summary>
        public string ShortName { get; init; }
        
        /// <summary>
        /// Gets or initializes the name of the type
        /// </summary>
        public string TypeName { get; init; } = string.Empty;
        
        /// <summary>
        /// Gets or initializes the assembly name of the type
        /// </summary>
        public string AssemblyName { get; init; } = string.Empty;
        
        /// <summary>
        /// Gets or initializes the time zone used
        /// </summary>
        public string TimeZone { get; init; } = "UTC";
        
        /// <summary>
        /// Gets or initializes whether the object is drawn on the same pane as price or not
        /// </summary>
        public bool IsOverlay { get; init; }
        
        /// <summary>
        /// Gets or initializes the value indicating whether this meta represents a percentage value object
        /// </summary>
        public bool IsPercentage { get; init; }
        
        /// <summary>
        /// Gets or initializes the scale precision used for output
        /// </summary>
        public int? ScalePrecision { get; init; }
        
        /// <summary>
        /// Gets or initializes the levels
        /// </summary>
        public double[] Levels { get; init; } = Array.Empty<double>();
        
        /// <summary>
        /// Gets or initializes the suggested symbol
        /// </summary>
        public string? DefaultSymbolName { get; init; }
        
        /// <summary>
        /// Gets or initializes the suggested time frame.
        /// </summary>
        public string? DefaultTimeFrame { get; init; }
        
        /// <summary>
        /// Gets or initializes the YouTube video metadata
        /// </summary>
        public MetaVideo? Video { get; init; }
        
        /// <summary>
        /// Gets or initializes the lines
        /// </summary>
        public MetaLine[] Lines { get; init; } = Array.Empty<MetaLine>();
        
        /// <summary>
        /// Gets or initializes the clouds
        /// </summary>
        public MetaCloud[] Clouds { get; init; } = Array.Empty<MetaCloud>();
        
        /// <summary>
        /// Gets or initializes the parameters of the indicator
        /// </summary>
        public MetaParameter[] Parameters { get; init; } = Array.Empty<MetaParameter>();

        /// <summary>
        /// Gets or initializes the capabilities
        /// </summary>
        public MetaCapability[] Capabilities { get; init; } = Array.Empty<MetaCapability>();
        
        /// <summary>
        /// Gets or initializes custom attributes
        /// </summary>
        public MetaCustomAttribute[] CustomAttributes { get; init; } = Array.Empty<MetaCustomAttribute>();
        
        /// <summary>
        /// Gets or initializes the sets this type belongs to
        /// </summary>
        public MetaSet[] Sets { get; init; } = Array.Empty<MetaSet>();
        
        /// <summary>
        /// Gets or initializes a value indicating whether indicators requested by this AutomaticTrader indicator should
        /// be added to the chart or not
        /// </summary>
        public bool AddIndicatorsToChart { get; init; }
    }
}
