/*
 * Compares an old and a new directory tree and copies the differences into a save folder.
 * GetUpdateFolder copies what is new or changed in the new tree, and GetDeleteFolder copies what
 * exists only in the old tree. Both compare immediate subdirectories with the Parameter's
 * directory comparer and files with its file comparer. Both then recurse into subdirectories found
 * on both sides, with a save path one level deeper. CopyDirectory copies whole directories that
 * exist on only one side.
 */
using FileComparer.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FileComparer.Logic
{
    public class FileComparerLogic
    {
        /// <summary>
        /// 获取文件或文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Folder GetFolder(string path)
        {
            // Null or empty input returns null; any other path gets a trailing slash, so "C:/data"
            // becomes "C:/data/".
            if (!string.IsNullOrEmpty(path))
            {
                if (!path.EndsWith("/"))
                {
                    path += "/";
                }
                return new Folder(new DirectoryInfo(path));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取已修改的文件大类
        /// </summary>
        /// <param name="parameter"></param>
        public void GetUpdateFolder(Parameter parameter)
        {
            var oldDir = parameter.OldDirectory.GetDirectories();
            var newDir = parameter.NewDirectory.GetDirectories();

            // Subdirectories the comparer finds only in the new tree are copied whole, e.g. new\B
            // goes to SavePath\B with all its contents.
            newDir.Except(oldDir, parameter.DirComparer).Each(item =>
            {
                //新增内容
                CopyDirectory(item.FullName, parameter.SavePath + "\\" + item.Name);
            });

            // Files only in the new tree, or changed when the file comparer checks content, are
            // copied; the save folder is created only when such a file exists.
            parameter.NewDirectory.GetFiles().Except(parameter.OldDirectory.GetFiles(), parameter.FileComparer).Each(item =>
            {
                var dir = new DirectoryInfo(parameter.SavePath);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                // CopyTo overwrites, as CopyDirectory does, so an export can run again into the
                // same save folder.
                item.CopyTo(parameter.SavePath + "\\" + item.Name, true);
            });

            var items = newDir.Intersect(oldDir, parameter.DirComparer);

            foreach (var item in items)
            {
                // Single throws unless exactly one old subdirectory has this exact name.
                var orig = oldDir.Single(cd => cd.Name == item.Name);            
                // Recurses with old first and new second and the save path extended, e.g. shared
                // folder A is compared into SavePath\A.
                GetUpdateFolder(new Parameter(orig, item, parameter.SavePath + "\\" + item.Name, parameter.DirComparer,parameter.FileComparer));
            }
        }

        /// <summary>
        /// 复制文件夹以及文件夹下的内容（包含子文件夹）
        /// </summary>
        /// <param name="SourceDirectory">源文件夹</param>
        /// <param name="TargetDirectory">目标文件夹</param>
        public static void CopyDirectory(string SourceDirectory, string TargetDirectory)
        {
            var sourceDir = new DirectoryInfo(SourceDirectory);
            var targetDir = new DirectoryInfo(TargetDirectory);

            // A missing source copies nothing; the target is created even when the source is
            // empty.
            if (!sourceDir.Exists)
                return;
            if (!targetDir.Exists)
                targetDir.Create();

            var files = sourceDir.GetFiles();
            for (var i = 0; i < files.Length; i++)
            {
                // Overwrites existing target files, then recurses into each subdirectory.
                System.IO.File.Copy(files[i].FullName, targetDir.FullName + @"\" + files[i].Name, true);
            }
            var dirs = sourceDir.GetDirectories();
            for (var j = 0; j < dirs.Length; j++)
            {
                CopyDirectory(dirs[j].FullName, targetDir.FullName + @"\" + dirs[j].Name);
            }
        }

        /// <summary>
        /// 获取已删除的文件大类
        /// </summary>
        /// <param name="parameter"></param>
        public void GetDeleteFolder(Parameter parameter)
        {
            var oldDir = parameter.OldDirectory.GetDirectories();
            var newDir = parameter.NewDirectory.GetDirectories();

            // Mirrors GetUpdateFolder with the sides swapped: directories and files found only in
            // the old tree are copied from it.
            oldDir.Except(newDir, parameter.DirComparer).Each(item =>
            {
                CopyDirectory(item.FullName, parameter.SavePath + "\\" + item.Name);
            });

            parameter.OldDirectory.GetFiles().Except(parameter.NewDirectory.GetFiles(), parameter.FileComparer).Each(item =>
            {
                var dir = new DirectoryInfo(parameter.SavePath);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                item.CopyTo(parameter.SavePath + "\\" + item.Name, true);
            });

            var items = oldDir.Intersect(newDir, parameter.DirComparer);

            foreach (var item in items)
            {
                var orig = newDir.Single(cd => cd.Name == item.Name);
                // Old stays first and new second in the Parameter, as in GetUpdateFolder's call.
                GetDeleteFolder(new Parameter(item, orig, parameter.SavePath + "\\" + item.Name, parameter.DirComparer, parameter.FileComparer));
            }
        }

    }
}
