using System;
using System.Diagnostics.CodeAnalysis;

namespace Core.AlgoFormat.Bundle;

/// <summary>
/// </summary>
public class BundleException : Exception
{
	/// <summary>
	/// </summary>
	/// <param name="errorCode"></param>
	/// <param name="message"></param>
	public BundleException(BundleErrorCode errorCode, string message) : base(message) => ErrorCode = errorCode;

	/// <summary>
	/// </summary>
	/// <param name="errorCode"></param>
	/// <param name="message"></param>
	/// <param name="innerException"></param>
	public BundleException(BundleErrorCode errorCode, string message, [AllowNull] Exception innerException) : base(
		message, innerException) =>
		ErrorCode = errorCode;

	/// <summary>
	/// </summary>
	public BundleErrorCode ErrorCode { get; }
}
