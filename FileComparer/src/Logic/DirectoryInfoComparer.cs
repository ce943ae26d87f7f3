/*
 * Two directories count as equal when their Name strings match exactly (ordinal, case-sensitive),
 * and the hash uses the same Name, so both comparer methods stay consistent for sets and LINQ set
 * operations.
 */
using System.Collections.Generic;
using System.IO;

namespace FileComparer.Logic
{
    /// <summary>
    /// 文件夹比较
    /// </summary>
    public class DirectoryInfoComparer : IEqualityComparer<DirectoryInfo>
    {
        public bool Equals(DirectoryInfo x, DirectoryInfo y)
        {
            if(x.Name.Equals(y.Name))
                return true;
            return false;
        }

        public int GetHashCode(DirectoryInfo obj)
        {
            return obj.Name.GetHashCode();
        }
    }
}
