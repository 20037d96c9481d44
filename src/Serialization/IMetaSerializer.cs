using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Core.AlgoFormat.Serialization;

/// <summary>
///     Defines a contract for JSON package serializer
/// </summary>
public interface IMetaSerializer
{
    /// <summary>
    ///     Serializes object
    /// </summary>
    /// <param name="metadata"></param>
    /// <param name="stream"></param>
    /// <returns></returns>
    void Serialize(object metadata, Stream stream);

    /// <summary>
    ///     Serializes object into bytes
    /// </summary>
    /// <param name="metadata"></param>
    /// <returns></returns>
    byte[] SerializeToBytes(object metadata);

    /// <summary>
    ///     Deserializes object from stream
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    TMetadata Deserialize<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicConstructors)]
        TMetadata>(
        Stream stream);

    /// <summary>
    ///     Deserializes object from bytes
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    TMetadata DeserializeFromBytes<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicConstructors)]
        TMetadata>(byte[] bytes);
}
