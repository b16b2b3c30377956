/*
 * Extension helpers for lists and strings: an in-place shuffle using a shared random generator,
 * and two comma joiners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class IListExtensions
{
    private static System.Random _rng = new System.Random();

    public static void Shuffle<T>(this IList<T> list)
    {
        int count = list.Count;
        // Fisher–Yates: each step swaps the last unshuffled slot with a random slot at or before
        // it.
        while (count > 1)
        {
            count--;
            int index = _rng.Next(count + 1);
            var tmp = list[index];
            list[index] = list[count];
            list[count] = tmp;
        }
    }

    public static string ToString(this string[] strs)
    {
        StringBuilder sb = new StringBuilder();
        // Every entry is prefixed by a comma, so {"a","b"} yields ",a,b".
        foreach (var str in strs)
        {
            sb.Append(',');
            sb.Append(str);
        }
        return sb.ToString();
    }

    public static string AppendWithSeparator(this string self, params string[] others)
    {
        StringBuilder sb = new StringBuilder();
        // Drops duplicates first, then skips null or empty strings: "a".AppendWithSeparator("b",
        // "a", "") yields "a,b".
        foreach (var str in new[] { self }.Concat(others).Distinct())
        {
            if (string.IsNullOrEmpty(str))
                continue;
            if (sb.Length > 0)
            {
                sb.Append(',');
            }
            sb.Append(str);
        }
        return sb.ToString();
    }
}
