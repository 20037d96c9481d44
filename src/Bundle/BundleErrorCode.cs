using System;

namespace Core.AlgoFormat.Bundle;

public readonly struct BundleErrorCode : IEquatable<BundleErrorCode>
{
    private readonly uint _code;

    /// <summary>
    /// The constructor is private, so the named fields below and default, whose code is 0, are the
    /// only values. The ushort parameter keeps codes within 0 to 65535.
    /// </summary>
    private BundleErrorCode(ushort code) => _code = code;

    /// <summary>
    /// Two values are equal only when their codes match.
    /// </summary>
    public bool Equals(BundleErrorCode other) => _code == other._code;

    public override bool Equals(object? obj) => obj is BundleErrorCode code && Equals(code);

    /// <summary>
    /// Every stored code fits in an int, so the cast never changes the value.
    /// </summary>
    public override int GetHashCode() => unchecked((int) _code);

    /// <summary>
    /// 'C' and 'T' are copied literally and "0000" zero-pads to four digits, so 2 becomes "CT0002"
    /// and 122 becomes "CT0122".
    /// </summary>
    public string Format() => _code.ToString("CT0000");

    /// <summary> 1. An exception that nothing handled. </summary>
    public static readonly BundleErrorCode UnhandledException = new(1);

    /// <summary> 2. The assembly holds no algo type. </summary>
    public static readonly BundleErrorCode AlgoTypeNotFound = new(2);

    /// <summary> 3. The assembly holds more than one algo type. </summary>
    public static readonly BundleErrorCode TooManyAlgoTypesFound = new(3);

    /// <summary> 4. The algo's target framework is not supported. </summary>
    public static readonly BundleErrorCode NotSupportedTargetFramework = new(4);

    /// <summary> 5. The algo's SDK version is not supported. </summary>
    public static readonly BundleErrorCode NotSupportedSdk = new(5);

    /// <summary> 6. The algo could not be built. </summary>
    public static readonly BundleErrorCode UnableToPublishAlgo = new(6);

    /// <summary> 100. A parameter or output property has a modifier that is not supported. </summary>
    public static readonly BundleErrorCode NotSupportedPropertyModifier = new(100);

    /// <summary> 111. A parameter property has a type that is not supported. </summary>
    public static readonly BundleErrorCode NotSupportedParameterType = new(111);

    /// <summary> 121. An output property has a type that is not supported. </summary>
    public static readonly BundleErrorCode NotSupportedOutputType = new(121);

    /// <summary> 122. Two outputs have the same name. </summary>
    public static readonly BundleErrorCode DuplicatedOutputName = new(122);

    /// <summary> 123. An output name that is referred to does not exist. </summary>
    public static readonly BundleErrorCode OutputNameNotFound = new(123);

    /// <summary> 201. The parent framework is not supported. </summary>
    public static readonly BundleErrorCode NotSupportedBySimplified = new(201);

    /// <summary> 202. A project may not reference itself. </summary>
    public static readonly BundleErrorCode RecursiveProjectReference = new(202);

    /// <summary> 203. A reference of the algo could not be found. </summary>
    public static readonly BundleErrorCode ReferenceNotFound = new(203);

    /// <summary> 301. A parameter set file cannot be read or does not match the parameters. </summary>
    public static readonly BundleErrorCode SetFileFormatError = new(301);
}
