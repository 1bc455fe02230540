// Stand-in for the SunnyUI package (Sunny.UI), which is not served here: only the ForEach
// extension that HttpBaseHelper calls on arrays and dictionaries.
using System;
using System.Collections.Generic;

namespace Sunny.UI
{
    public static class ForEachExtension
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }
    }
}
