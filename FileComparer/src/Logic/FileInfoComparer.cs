/*
 * Decides whether two files match, either by name alone or by name, length and byte content, for
 * use with LINQ set operations.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FileComparer.Logic
{
    public class FileInfoComparer : IEqualityComparer<FileInfo>
    {
        private bool isCompareNameOnly;
        public FileInfoComparer() { }
        public FileInfoComparer(bool isCompareNameOnly)
        {
            this.isCompareNameOnly = isCompareNameOnly;
        }
        public bool Equals(FileInfo firstFile, FileInfo secondFile)
        {
            // Names must match exactly, case included, in both modes; e.g. "A.txt" and "a.txt"
            // differ.
            if (!firstFile.Name.Equals(secondFile.Name))
                return false;
            if (isCompareNameOnly)
            {
                return true;
            }
            if (firstFile.Length != secondFile.Length)
                return false;
            using (var first = firstFile.OpenRead())
            using (var second = secondFile.OpenRead())
            {
                // The lengths are equal here, so both files are read one byte at a time in step,
                // and they differ at the first unequal pair.
                for (long i = 0; i < first.Length; i++)
                {
                    byte[] a = new byte[1];
                    first.Read(a, 0, 1);
                    byte[] b = new byte[1];
                    second.Read(b, 0, 1);
                    if (a[0] != b[0])
                        return false;
                }
            }
            return true;
        }
        public int GetHashCode(FileInfo obj)
        {
            // Hashes the name only, which agrees with Equals because equal files always share a
            // name.
            return obj.Name.GetHashCode();
        }
    }
}
