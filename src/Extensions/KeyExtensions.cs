/*
 * Converts a key string to the UTF-8 bytes of its first 32 characters, or returns the bundle's
 * FormatV2Key when the key is null.
 */
using System.Text;
using Core.AlgoFormat.Bundle;

namespace Core.AlgoFormat.Extensions;

public static class KeyExtensions
{
    public static byte[] ToByteArray(this string key)
    {
        return key == null
            ? BundleConstants.FormatV2Key
            : Encoding.UTF8.GetBytes(key[..32]);
    }
}
