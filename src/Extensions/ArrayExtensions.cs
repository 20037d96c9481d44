using System;

namespace Core.AlgoFormat.Extensions;

/// <summary>
/// Each call copies the whole array, so appending n items this way costs O(n²).
/// </summary>
internal static class ArrayExtensions
{
    // This method creates a new array with a larger one with additional value
    public static T[] Append<T>(this T[] originalArray, T value)
    {
        var newArray = new T[originalArray.Length + 1];
        originalArray.CopyTo(newArray, 0);
        newArray[^1] = value;
        return newArray;
    }
}
