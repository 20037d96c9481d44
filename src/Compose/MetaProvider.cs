/*
 * Builds metadata records for the algo types in an entry assembly, reading everything through
 * reflection proxies and matching types and attributes by full-name strings. ComposeTypesInternal
 * keeps each public, concrete, non-static, non-generic, non-nested class whose marker attribute
 * agrees with its base type, and hands it to ExtractType. ExtractType gathers lines, parameters,
 * clouds, levels, capabilities and custom attributes through static helpers, then checks each
 * configured set file against the parsed parameters. Invalid declarations stop composition with a
 * BundleException, while non-public parameters only add warnings to one list shared by all types.
 * Unless AllowInternals is set, exactly one algo type is required.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using Core.AlgoFormat.Bundle;
using Core.AlgoFormat.Compose.Parameters;
using Core.AlgoFormat.Compose.ReflectionProxy;
using Core.AlgoFormat.Serialization;
using Core.AlgoFormat.Sets;

namespace Core.AlgoFormat.Compose
{
    public class MetaProvider : IMetaProvider
    {
        /// <summary>
        /// When true, ComposeTypes accepts any number of algo types, including none, and the group,
        /// short name, video and friendly-name helpers read their extra attributes.
        /// </summary>
        public bool AllowInternals { get; set; }
        /// <summary>
        /// Paths of set files; each one becomes a MetaSet on every composed type, so an empty array
        /// adds no sets and leaves the SetsIncluded flag unset.
        /// </summary>
        public string[] ParameterSets { get; set; } = Array.Empty<string>();
        /// <summary>
        /// When true, static properties marked as parameters or outputs are accepted instead of
        /// rejected with NotSupportedPropertyModifier.
        /// </summary>
        public bool AllowStaticProperties { get; set; }

        public ComposeResult ComposeTypes(IReflectionContext context)
        {
            // Composition runs first, so declaration errors in any type surface before the count
            // check below.
            var result = ComposeTypesInternal(context);
            // With internals allowed, the count is not checked at all, so an assembly with zero or
            // several algo types passes.
            if (!this.AllowInternals)
            {
                var count = result.MetaTypes.Count();
                if (count < 1)
                {
                    throw new BundleException(BundleErrorCode.AlgoTypeNotFound, "Assembly must contain algo type.");
                }

                if (count > 1)
                {
                    throw new BundleException(BundleErrorCode.TooManyAlgoTypesFound, "Assembly must contain single algo type.");
                }
            }

            return result;
        }

        private ComposeResult ComposeTypesInternal(IReflectionContext context)
        {
            // Warnings are collected across all types into one list and returned alongside the
            // types, rather than thrown.
            var metaTypes = new List<MetaType>();
            var warnings = new List<MetaWarning>();
            foreach (var type in context.EntryAssembly.DefinedTypes)
            {
                // Types that fail TryGetFlags are skipped silently; only matching types can throw
                // during extraction.
                if (TryGetFlags(type, out var attribute, out var flags))
                {
                    var metaType = this.ExtractType(type, attribute, flags, warnings);
                    metaTypes.Add(metaType);
                }
            }

            return new ComposeResult(metaTypes.ToArray(), warnings.ToArray());
        }

        private MetaType ExtractType(IReflectionTypeProxy type, IReflectionCustomAttributeProxy attribute, MetaFlags flags, List<MetaWarning> warnings)
        {
            // Read once here because both GetLines, for auto-rescale, and the IsOverlay field of
            // the result depend on it.
            var isOverlay = attribute.GetNamedArgumentValue(AttributePropertyNames.IndicatorAttribute.IsOverlay, false);

            // The lazy iterators are materialized here so their BundleExceptions are thrown inside
            // ExtractType, and so the clouds below are checked against a fixed set of line names.
            var lines = GetLines(isOverlay, type, attribute, AllowStaticProperties).ToArray();
            // Parameters must be an array before the sets are built, since GetSet checks and
            // parses every set file against this exact list.
            var parameters = GetParameters(type, AllowStaticProperties).ToArray();

            var addIndicators = attribute.GetNamedArgumentValue(AttributePropertyNames.RobotAttribute.AddIndicators, false);

            // Add a warning for each non-public parameter
            ValidateNonPublicParameters(type, this.AllowStaticProperties, warnings);

            // Each set file is read and validated in order; the first invalid file throws and
            // stops composition of this type.
            var sets = ParameterSets.Select(f => GetSet(f, parameters)).ToArray();
            if (sets.Length > 0)
            {
                flags |= MetaFlags.SetsIncluded;
            }

            // Initializers run in the order written, so an invalid time zone, level list or cloud
            // reference is found in that order when several are wrong.
            return new MetaType()
            {
                Flags = flags,
                AssemblyName = type.AssemblyFullName,
                TypeName = type.FullName,
                Guid = type.Guid,

                Group = GetGroup(type, AllowInternals),
                ShortName = GetShortName(type, AllowInternals),
                FriendlyName = GetFriendlyName(type, attribute, AllowInternals),
                Video = GetVideo(type, AllowInternals),

                TimeZone = GetTimeZone(attribute),
                ScalePrecision = attribute.GetNamedArgumentValue<int?>(AttributePropertyNames.IndicatorAttribute.ScalePrecision, null),
                IsOverlay = isOverlay,
                IsPercentage = attribute.GetNamedArgumentValue(AttributePropertyNames.IndicatorAttribute.IsPercentage, false),

                Capabilities = GetCapabilities(attribute).ToArray(),
                Levels = GetLevels(type).ToArray(),
                Lines = lines,
                Clouds = GetClouds(lines, type).ToArray(),
                Parameters = parameters,
                CustomAttributes = GetCustomAttributes(type).ToArray(),
                Sets = sets,

                AddIndicatorsToChart = addIndicators,
                DefaultSymbolName = attribute.GetNamedArgumentValue<string>(AttributePropertyNames.RobotAttribute.DefaultSymbolName),
                DefaultTimeFrame = attribute.GetNamedArgumentValue<string>(AttributePropertyNames.RobotAttribute.DefaultTimeFrame)
            };
        }

        private void ValidateNonPublicParameters(IReflectionTypeProxy type, bool allowStaticProperties, List<MetaWarning> warnings)
        {
            // Reads GetAllProperties, whereas GetParameters reads GetProperties; a non-public
            // parameter that GetProperties also returns makes GetParameters throw before this
            // check runs.
            foreach (var reflectionPropertyProxy in type.GetAllProperties())
            {
                if (reflectionPropertyProxy.TryGetCustomAttribute(MetaTypeNames.ParameterAttributeFullName, out _))
                {
                    if (!reflectionPropertyProxy.IsPublic)
                    {
                        warnings.Add(new MetaWarning(
                            "CT0112",
                            $"Parameter \"{reflectionPropertyProxy.Name}\" of \"{type.Name}\" has private modifier. All parameters must be public."
                        ));
                    }
                }
            }
        }

        /// <summary>
        /// Copies every type-level attribute outside WellKnownAttributes, so attributes already
        /// turned into dedicated fields, such as levels or clouds, are not stored twice.
        /// </summary>
        private static IEnumerable<MetaCustomAttribute> GetCustomAttributes(IReflectionTypeProxy type)
            => from cAttr in type.GetCustomAttributes()
               where !MetaTypeNames.WellKnownAttributes.Contains(cAttr.AttributeTypeFullName)
               select new MetaCustomAttribute()
               {
                   // Constructor arguments keep their positional order; named arguments keep their
                   // member name with each value.
                   TypeFullName = cAttr.AttributeTypeFullName,
                   CtorArguments = (from a in cAttr.ConstructorArguments
                                    select new MetaCustomAttributeArgument()
                                    {
                                        TypeFullName = a.ArgumentTypeFullName,
                                        Value = a.GetValue()
                                    }).ToArray(),
                   NamedArguments = (from a in cAttr.NamedArguments
                                     select new MetaCustomAttributeNamedArgument()
                                     {
                                         Name = a.MemberName,
                                         TypeFullName = a.ArgumentTypeFullName,
                                         Value = a.GetValue()
                                     }).ToArray()
               };

        /// <summary>
        /// Lazy iterator: the modifier and type checks throw only when ExtractType enumerates it,
        /// and only properties carrying the parameter attribute are considered.
        /// </summary>
        private static IEnumerable<MetaParameter> GetParameters(IReflectionTypeProxy type, bool allowStaticProperties)
        {
            foreach (var pp in type.GetProperties())
            {
                if (pp.TryGetCustomAttribute(MetaTypeNames.ParameterAttributeFullName, out var paramAttribute))
                {
                    // Non-public parameters are always rejected; static ones are rejected unless
                    // AllowStaticProperties is set.
                    if (!pp.IsPublic || (pp.IsStatic && !allowStaticProperties))
                    {
                        throw new BundleException(
                            BundleErrorCode.NotSupportedPropertyModifier,
                            $"Invalid property \"{type.FullName}.{pp.Name}\" declaration."
                        );
                    }

                    // The enum guard comes first, so any enum property gets the enum provider
                    // whatever its full name; other types must match one of the listed full names
                    // exactly.
                    IMetaParameterProvider parameterProvider = pp.PropertyType?.FullName switch
                    {
                        _ when pp.PropertyType?.IsEnum == true => new MetaEnumParameterProvider(pp, paramAttribute),
                        MetaTypeNames.IntTypeFullName => new MetaIntParameterProvider(pp, paramAttribute),
                        MetaTypeNames.DoubleTypeFullName => new MetaDoubleParameterProvider(pp, paramAttribute),
                        MetaTypeNames.StringTypeFullName => new MetaStringParameterProvider(pp, paramAttribute),
                        MetaTypeNames.BoolTypeFullName => new MetaBoolParameterProvider(pp, paramAttribute),
                        MetaTypeNames.DataSeriesTypeFullName => new MetaSeriesParameterProvider(pp, paramAttribute),
                        MetaTypeNames.TimeFrameTypeFullName => new MetaFramePeriodParameterProvider(pp, paramAttribute),
                        MetaTypeNames.ColorTypeFullName => new MetaColorParameterProvider(pp, paramAttribute),
                        _ => throw new BundleException(BundleErrorCode.NotSupportedParameterType, $"Parameter type \"{pp.PropertyType.FullName}\" is not supported.")
                    };

                    // Each provider turns the property and its attribute into the MetaParameter
                    // that GetSet later uses to parse set-file values.
                    yield return parameterProvider.Compose();
                }
            }
        }

        private static MetaSet GetSet(string setFilePath, MetaParameter[] parameters)
        {
            // Keyed by property name, and filled only with parsed values for the declared
            // parameters.
            var metaParameters = new Dictionary<string, object>(parameters.Length);
            try
            {
                // The stream is disposed when the try block exits, whether the read succeeds or
                // throws.
                using var stream = File.OpenRead(setFilePath);
                var content = MetaSerializer.Instance.Deserialize<CBotSettingsSetContent>(stream);
                
                var fileParameters = content.Parameters;
              
                // Removing each matched key leaves only the unknown names in fileParameters. For
                // example, parameters {A, B} and a file holding {A, B, C} end with {C}, which is
                // then reported.
                foreach (var parameter in parameters)
                {
                    // Every declared parameter must appear in the file; the first missing one
                    // aborts with SetFileFormatError.
                    if (!fileParameters.TryGetValue(parameter.PropertyName, out var rawValue))
                    {
                        throw new BundleException(
                            BundleErrorCode.SetFileFormatError,
                            $"Parameters ({parameter.PropertyName}) is missed. Path: \"{setFilePath}\"."
                        );
                    }

                    // Values are stored in the parsed form the parameter produces, replacing the
                    // raw values from the file.
                    metaParameters[parameter.PropertyName] = parameter.ParseValue(rawValue);
                    fileParameters.Remove(parameter.PropertyName);
                }

                if (fileParameters.Count > 0)
                {
                    // Leftover names are sorted so the message is stable; a file with unknown keys
                    // C and B reports "B, C".
                    var unexpectedArguments = string.Join(", ", fileParameters.Keys.OrderBy(s => s));
                    throw new BundleException(
                        BundleErrorCode.SetFileFormatError,
                        $"Unexpected parameters ({unexpectedArguments}) are found. Path: \"{setFilePath}\"."
                    );
                }

                // The set is named after the file without its extension, so a path ending in
                // "Fast.set" yields "Fast"; the record copy keeps the other content fields and
                // swaps in the parsed parameter values.
                return new MetaSet()
                {
                    Name = Path.GetFileNameWithoutExtension(setFilePath),
                    Content = content with {
                      Parameters = metaParameters  
                    }
                };
            }
            catch (BundleException)
            {
                // BundleExceptions thrown above are rethrown unchanged so their specific message
                // is not replaced by the generic read error.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing file, a deserialization error or a
                // ParseValue failure, becomes SetFileFormatError with the original exception kept
                // as the inner exception.
                throw new BundleException(
                    BundleErrorCode.SetFileFormatError,
                    $"Unable to read file \"{setFilePath}\".",
                    ex
                );
            }
        }

        /// <summary>
        /// Lazy iterator over properties carrying the output attribute, used by ExtractType for
        /// lines and, through their names, for the cloud checks.
        /// </summary>
        private static IEnumerable<MetaLine> GetLines(bool isOverlay, IReflectionTypeProxy type, IReflectionCustomAttributeProxy attribute, bool allowStaticProperties)
        {
            // Non-overlay types always take part in auto-scaling; overlays do unless AutoRescale
            // is set to false, since the default is true.
            var autoRescale = !isOverlay || attribute.GetNamedArgumentValue(AttributePropertyNames.IndicatorAttribute.AutoRescale, true);

            var declaredNames = new HashSet<string>();
            foreach (var pp in type.GetProperties())
            {
                if (pp.TryGetCustomAttribute(MetaTypeNames.OutputAttributeFullName, out var outputAttribute))
                {
                    // The same modifier rule as parameters: non-public is always rejected, and
                    // static only when AllowStaticProperties is off.
                    if (!pp.IsPublic || (pp.IsStatic && !allowStaticProperties))
                    {
                        throw new BundleException(
                            BundleErrorCode.NotSupportedPropertyModifier,
                            $"Invalid property \"{type.FullName}.{pp.Name}\" declaration."
                        );
                    }

                    // The display name comes from the first constructor argument and falls back to
                    // the property name, so an output explicitly named "Main" and an unnamed
                    // property called Main collide below.
                    string friendlyName = outputAttribute.GetCtorArgumentValue(0, pp.Name);
                    if (declaredNames.Contains(friendlyName))
                    {
                        throw new BundleException(BundleErrorCode.DuplicatedOutputName, $"Output with name \"{friendlyName}\" already declared.");
                    }

                    // Only the one indicator data series type is accepted as an output property
                    // type.
                    if (pp.PropertyType.FullName != MetaTypeNames.IndicatorDataSeriesTypeFullName)
                    {
                        throw new BundleException(BundleErrorCode.NotSupportedOutputType, $"Output type \"{pp.PropertyType.FullName}\" is not supported.");
                    }

                    yield return new MetaLine
                    {
                        PropertyName = pp.Name,
                        Name = friendlyName,
                        IsUsedInAutoScale = autoRescale,
                        Thickness = outputAttribute.GetNamedArgumentValue(AttributePropertyNames.OutputAttribute.Thickness, 1f),
                        Style = outputAttribute.GetNamedEnumArgumentValue(AttributePropertyNames.OutputAttribute.LineStyle, MetaLineStyle.Solid),
                        Color = GetLineColor(outputAttribute),
                        PlotType = GetLinePlotType(outputAttribute),
                        IsColorCustomizable = outputAttribute.GetNamedArgumentValue(AttributePropertyNames.OutputAttribute.IsColorCustomizable, true)
                    };

                    // Recorded after the yield; this runs because ExtractType enumerates the whole
                    // sequence with ToArray.
                    declaredNames.Add(friendlyName);
                }
            }
        }

        /// <summary>
        /// Clouds refer to lines by display name, not property name, so renaming an output through
        /// its attribute changes what a cloud must reference.
        /// </summary>
        private static IEnumerable<MetaCloud> GetClouds(IEnumerable<MetaLine> metaLines, IReflectionTypeProxy type)
        {
            IReflectionCustomAttributeProxy[] cloudAttributes
                = type.GetCustomAttributes().Where(a => a.AttributeTypeFullName == MetaTypeNames.CloudAttributeFullName).ToArray();

            var lineNames = new HashSet<string>(metaLines.Select(l => l.Name));
            foreach (var cloudAttribute in cloudAttributes)
            {
                // A missing constructor argument becomes an empty string, which then fails the
                // name check unless a line has that name.
                var line1 = cloudAttribute.GetCtorArgumentValue(0, string.Empty);
                var line2 = cloudAttribute.GetCtorArgumentValue(1, string.Empty);

                if (!lineNames.Contains(line1))
                {
                    throw new BundleException(BundleErrorCode.OutputNameNotFound, $"Output with name \"{line1}\" not found.");
                }

                if (!lineNames.Contains(line2))
                {
                    throw new BundleException(BundleErrorCode.OutputNameNotFound, $"Output with name \"{line2}\" not found.");
                }

                yield return new MetaCloud()
                {
                    Line1Name = line1,
                    Line2Name = line2,

                    Color1 = cloudAttribute.GetNamedColorArgumentValue(AttributePropertyNames.CloudAttribute.FirstColor),
                    Color2 = cloudAttribute.GetNamedColorArgumentValue(AttributePropertyNames.CloudAttribute.SecondColor),

                    Opacity = GetCloudOpacity(cloudAttribute)
                };
            }
        }

        /// <summary>
        /// Clamps the opacity to the range 0 to 1, with 0.2 as the default; 1.5 becomes 1 and -0.3
        /// becomes 0, while NaN passes through because both comparisons are false.
        /// </summary>
        private static double GetCloudOpacity(IReflectionCustomAttributeProxy cloudAttribute)
        {
            var val = cloudAttribute.GetNamedArgumentValue(AttributePropertyNames.CloudAttribute.Opacity, 0.2);

            return val < 0d
                ? 0d
                : val > 1d
                    ? 1d
                    : val;
        }

        /// <summary>
        /// An explicit PlotType always wins; IsHistogram only picks the fallback, so IsHistogram
        /// true alone gives Histogram, but IsHistogram true with PlotType Line gives Line.
        /// </summary>
        private static MetaPlotType GetLinePlotType(IReflectionCustomAttributeProxy outputAttribute)
        {
            bool isHistogram = outputAttribute.GetNamedArgumentValue(AttributePropertyNames.OutputAttribute.IsHistogram, false);

            return outputAttribute.GetNamedArgumentValue(AttributePropertyNames.OutputAttribute.PlotType, isHistogram ? MetaPlotType.Histogram : MetaPlotType.Line);
        }

        /// <summary>
        /// LineColor, read as a named color, takes priority; when it is absent, the enum Color
        /// argument, default Green, supplies the fallback by name.
        /// </summary>
        private static Core.Domain.Primitives.Color GetLineColor(IReflectionCustomAttributeProxy outputAttribute)
        {
            // The "G" format gives the enum member name, so KnownColor.Red becomes "Red", which
            // serves as the color name fallback.
            var defaultColorName = outputAttribute.GetNamedEnumArgumentValue(AttributePropertyNames.OutputAttribute.Color, KnownColor.Green).ToString("G");
            return outputAttribute.GetNamedColorArgumentValue(AttributePropertyNames.OutputAttribute.LineColor, defaultColorName);
        }

        /// <summary>
        /// Without the levels attribute, the type has no levels; otherwise the first constructor
        /// argument is read as a sequence of objects.
        /// </summary>
        private static IEnumerable<double> GetLevels(IReflectionTypeProxy type)
        {
            if (!type.TryGetCustomAttribute(MetaTypeNames.LevelsAttributeFullName, out var attribute))
            {
                return Enumerable.Empty<double>();
            }

            // Cast only unboxes elements that are already doubles; any other element type throws
            // InvalidCastException when ExtractType materializes the sequence.
            return attribute.GetCtorArgumentValue(0, Enumerable.Empty<object>()).Cast<double>();
        }

        /// <summary>
        /// The access rights default to FullTrust when the attribute sets none.
        /// </summary>
        private static IEnumerable<MetaCapability> GetCapabilities(IReflectionCustomAttributeProxy attribute)
        {
            var capability = attribute.GetNamedArgumentValue(AttributePropertyNames.IndicatorAttribute.AccessRights, MetaCapabilityType.FullTrust);

            // FullTrust ends the sequence at once, so any other flags combined with it are not
            // listed.
            if (capability.HasFlag(MetaCapabilityType.FullTrust))
            {
                yield return new MetaCapability { CapabilityType = MetaCapabilityType.FullTrust };
                yield break;
            }

            // Otherwise one capability is yielded per flag present, always in the order file
            // system, internet, registry; a value with none of these yields nothing.
            if (capability.HasFlag(MetaCapabilityType.FileSystem))
            {
                yield return new MetaCapability { CapabilityType = MetaCapabilityType.FileSystem };
            }

            if (capability.HasFlag(MetaCapabilityType.Internet))
            {
                yield return new MetaCapability { CapabilityType = MetaCapabilityType.Internet };
            }

            if (capability.HasFlag(MetaCapabilityType.Registry))
            {
                yield return new MetaCapability { CapabilityType = MetaCapabilityType.Registry };
            }
        }

        /// <summary>
        /// Falls back to "UTC" when unset, and returns the system's id for the zone rather than the
        /// raw attribute text.
        /// </summary>
        private static string GetTimeZone(IReflectionCustomAttributeProxy attribute)
        {
            var zoneId = attribute.GetNamedArgumentValue(AttributePropertyNames.IndicatorAttribute.TimeZone, "UTC");

            try
            {
                // Only a zone the system does not know falls back to UTC; other exceptions from
                // the lookup propagate.
                var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(zoneId);
                return timeZoneInfo.Id;
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.Utc.Id;
            }
        }

        private static MetaVideo? GetVideo(IReflectionTypeProxy type, bool allowInternals)
        {
            // The video, short name, group and friendly name all ignore their attributes unless
            // internals are allowed.
            if (!allowInternals)
            {
                return null;
            }

            if (type.TryGetCustomAttribute(MetaTypeNames.InternalVideoAttributeFullName, out var attribute))
            {
                return new MetaVideo()
                {
                    VideoId = attribute.GetCtorArgumentValue(0, default(string)),
                    PlayListId = attribute.GetCtorArgumentValue(1, default(string))
                };
            }

            return null;
        }

        private static string GetFriendlyName(IReflectionTypeProxy type, IReflectionCustomAttributeProxy attribute, bool allowInternals)
        {
            if (!allowInternals)
            {
                return type.Name;
            }

            // With internals allowed, the first constructor argument of the algo attribute names
            // the type, falling back to its type name.
            return attribute.GetCtorArgumentValue(0, type.Name);
        }

        private static string? GetShortName(IReflectionTypeProxy type, bool allowInternals)
        {
            if (!allowInternals)
            {
                return null;
            }

            if (type.TryGetCustomAttribute(MetaTypeNames.InternalShortNameAttributeFullName, out var attribute))
            {
                return attribute.GetCtorArgumentValue(0, default(string));
            }

            return null;
        }

        private static MetaGroup GetGroup(IReflectionTypeProxy type, bool allowInternals)
        {
            if (!allowInternals)
            {
                return MetaGroup.Custom;
            }

            if (type.TryGetCustomAttribute(MetaTypeNames.InternalGroupTypeAttributeFullName, out var attribute))
            {
                // Without a first constructor argument, the group stays Custom, the same value
                // used when the attribute is absent.
                return attribute.GetCtorArgumentValue(0, MetaGroup.Custom);
            }

            return MetaGroup.Custom;
        }

        /// <summary>
        /// Returns true with the matching attribute and a single Robot, Indicator or Plugin flag;
        /// on false, the attribute is null and the flags are None.
        /// </summary>
        private static bool TryGetFlags(IReflectionTypeProxy type, [NotNullWhen(true)]out IReflectionCustomAttributeProxy? attribute, out MetaFlags flags)
        {
            attribute = null;
            flags = MetaFlags.None;

            // Only public, concrete, non-static, non-generic, top-level classes qualify; all
            // others are skipped before attributes are read.
            if (!type.IsClass || !type.IsPublic || type.IsAbstract || type.IsGenericType || type.IsNested || type.IsStatic)
            {
                return false;
            }

            foreach (var attr in type.GetCustomAttributes())
            {
                // Attributes are checked in declaration order and the first one whose kind matches
                // the type's base type wins; a marker attribute on a type with the wrong base is
                // ignored and the loop continues.
                switch (attr.AttributeTypeFullName)
                {
                    case MetaTypeNames.RobotAttributeFullName when type.IsBasedOn(MetaTypeNames.RobotTypeFullName):
                        flags = MetaFlags.Robot;
                        attribute = attr;
                        return true;
                    case MetaTypeNames.IndicatorAttributeFullName when type.IsBasedOn(MetaTypeNames.IndicatorTypeFullName):
                        flags = MetaFlags.Indicator;
                        attribute = attr;
                        return true;
                    case MetaTypeNames.PluginAttributeFullName when type.IsBasedOn(MetaTypeNames.PluginTypeFullName):
                        flags = MetaFlags.Plugin;
                        attribute = attr;
                        return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Full names compared as strings against the reflection proxies, so the proxies never need the
    /// referenced types loaded.
    /// </summary>
    internal static class MetaTypeNames
    {
        public const string RobotAttributeFullName = "cAlgo.API.RobotAttribute";
        public const string RobotTypeFullName = "cAlgo.API.Robot";
        public const string PluginAttributeFullName = "cAlgo.API.PluginAttribute";
        public const string PluginTypeFullName = "cAlgo.API.Plugin";
        public const string IndicatorAttributeFullName = "cAlgo.API.IndicatorAttribute";
        public const string IndicatorTypeFullName = "cAlgo.API.Indicator";

        public const string ParameterAttributeFullName = "cAlgo.API.ParameterAttribute";
        public const string OutputAttributeFullName = "cAlgo.API.OutputAttribute";
        public const string CloudAttributeFullName = "cAlgo.API.CloudAttribute";
        public const string LevelsAttributeFullName = "cAlgo.API.LevelsAttribute";
        public const string IndicatorDataSeriesTypeFullName = "cAlgo.API.IndicatorDataSeries";

        public const string InternalShortNameAttributeFullName = "cTrader.Automate.Indicators.Attributes.ShortNameAttribute";
        public const string InternalGroupTypeAttributeFullName = "cTrader.Automate.Indicators.Attributes.GroupAttribute";
        public const string InternalVideoAttributeFullName = "cTrader.Automate.Indicators.Attributes.VideoAttribute";

        public const string IntTypeFullName = "System.Int32";
        public const string DoubleTypeFullName = "System.Double";
        public const string StringTypeFullName = "System.String";
        public const string BoolTypeFullName = "System.Boolean";
        public const string DataSeriesTypeFullName = "cAlgo.API.DataSeries";
        public const string TimeFrameTypeFullName = "cAlgo.API.TimeFrame";
        public const string ColorTypeFullName = "cAlgo.API.Color";

        /// <summary>
        /// Attributes turned into dedicated metadata fields or used for detection;
        /// GetCustomAttributes leaves these out of the generic custom-attribute list.
        /// </summary>
        public static readonly HashSet<string> WellKnownAttributes = new()
        {
            RobotAttributeFullName,
            IndicatorAttributeFullName,
            PluginAttributeFullName,

            CloudAttributeFullName,
            LevelsAttributeFullName,

            InternalShortNameAttributeFullName,
            InternalGroupTypeAttributeFullName,
            InternalVideoAttributeFullName,

            typeof(GuidAttribute).FullName
        };
    }
}
