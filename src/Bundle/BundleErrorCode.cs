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

    /// <summary> 1. 未处理的异常. </summary>
    public static readonly BundleErrorCode UnhandledException = new(1);

    /// <summary> 2. 无法找到对应的算法数据类型. </summary>
    public static readonly BundleErrorCode AlgoTypeNotFound = new(2);

    /// <summary> 3. 同一项目中发现了掺杂多种算法项目 (其中想要的和不想要的都存在). </summary>
    public static readonly BundleErrorCode TooManyAlgoTypesFound = new(3);

    /// <summary> 4. 算法目标框架版本不被支持. </summary>
    public static readonly BundleErrorCode NotSupportedTargetFramework = new(4);

    /// <summary> 5. 算法 SDK 版本不被支持. </summary>
    public static readonly BundleErrorCode NotSupportedSdk = new(5);

    /// <summary> 6. 无法成功编译算法. </summary>
    public static readonly BundleErrorCode UnableToPublishAlgo = new(6);

    /// <summary> 100. 算法数据属性包含不被支持的限定符. </summary>
    public static readonly BundleErrorCode NotSupportedPropertyModifier = new(100);

    /// <summary> 111. 算法属性包含不被支持的类型. </summary>
    public static readonly BundleErrorCode NotSupportedParameterType = new(111);

    /// <summary> 121. 算法输出包含不被支持的类型. </summary>
    public static readonly BundleErrorCode NotSupportedOutputType = new(121);

    /// <summary> 122. 算法输出包含相同的输出名称. </summary>
    public static readonly BundleErrorCode DuplicatedOutputName = new(122);

    /// <summary> 123. 算法输出包含不存在的输出名称. </summary>
    public static readonly BundleErrorCode OutputNameNotFound = new(123);

    /// <summary> 201. 不被支持的父级框架. </summary>
    public static readonly BundleErrorCode NotSupportedBySimplified = new(201);

    /// <summary> 202. 不被允许在项目中引用自己. </summary>
    public static readonly BundleErrorCode RecursiveProjectReference = new(202);

    /// <summary> 203. 算法引用的 Manifest 无效. </summary>
    public static readonly BundleErrorCode ReferenceNotFound = new(203);

    /// <summary> 301. 没有可发布的 File. </summary>
    public static readonly BundleErrorCode SetFileFormatError = new(301);
}
