using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FileComparer.Entity;
using File = FileComparer.Entity.File;

namespace FileComparer.Logic
{
    /// <summary>
    /// 一个传递进去的参数型
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="OldDirectory"></param>
        /// <param name="NewDirectory"></param>
        /// <param name="SavePath"></param>
        /// <param name="DirComparer"></param>
        /// <param name="FileComparer"></param>
        public Parameter(DirectoryInfo OldDirectory, DirectoryInfo NewDirectory, string SavePath, DirectoryInfoComparer DirComparer, FileInfoComparer FileComparer)
        {
            // Values are stored as given; nothing here checks them for null.
            this.OldDirectory = OldDirectory;
            this.NewDirectory = NewDirectory;
            this.SavePath = SavePath;
            this.DirComparer = DirComparer;
            this.FileComparer = FileComparer;

        }
        /// <summary>
        /// 旧文件夹
        /// </summary>
        public DirectoryInfo OldDirectory { get; set; }
        /// <summary>
        /// 新文件夹
        /// </summary>
        public DirectoryInfo NewDirectory { get; set; }
        /// <summary>
        /// 要保存的路径
        /// </summary>
        public string SavePath { get; set; }
        /// <summary>
        /// 文件夹比较器
        /// </summary>
        public DirectoryInfoComparer DirComparer { get; set; }
        /// <summary>
        /// 文件比较器
        /// </summary>
        public FileInfoComparer FileComparer { get; set; }
    }
}
