/*
 * Wraps a DirectoryInfo and reads the directory live: every getter queries the wrapped directory
 * on each access, so results follow the disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FileComparer.Entity
{
    public class Folder
    {
        private DirectoryInfo _dir;

        /// <summary>
        /// With this constructor no directory is wrapped, so every getter throws
        /// NullReferenceException.
        /// </summary>
        public Folder()
        { }

        public Folder(DirectoryInfo dir)
        {
            _dir = dir;
        }

        private string _name;

        public string Name
        {
            get { return _dir.Name; }
            set { _name = value; }
        }

        private DateTime _date;

        public DateTime Date
        {
            get { return _dir.CreationTime; }
            set { _date = value; }
        }

        private IList<Folder> _folders;

        public IList<Folder> Folders
        {
            // Each access rescans the disk and builds new Folder wrappers.
            get { return _dir.GetDirectories().Select(d => new Folder(d)).ToList(); }
            set { _folders = value; }
        }

        private IList<File> _files;

        public IList<File> Files
        {
            // Each access opens a read stream on every file in the folder, and the caller must
            // dispose them.
            get { return _dir.GetFiles().Select(f => new File() { Name = f.Name, Date = f.CreationTime, FileStream = f.OpenRead(), Size = f.Length }).ToList(); }
            set { _files = value; }
        }

        private string _folderPath;

        public string FolderPath
        {
            get { return _dir.FullName; }
            set { _folderPath = value; }
        }
    }
}
