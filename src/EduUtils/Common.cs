using System;
using System.Linq;

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        /// <summary>
        /// The items in order, as [1, 0, 2].
        /// </summary>
        public static string ArrayToString(Array array)
        {
            return "[" + string.Join(", ", array.Cast<object>()) + "]";
        }
    }
}
