/*
 * Adds an Each extension that runs an action on every element of a sequence and hands the same
 * sequence back.
 */
using System;
using System.Collections.Generic;

namespace FileComparer.Logic
{
    public static class ExtIEnumerable
    {
        /// <summary>
        /// 扩展方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static IEnumerable<T> Each<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
            // Returns the input itself, so a lazy query runs again on any later enumeration.
            return source;
        }
    }
}
