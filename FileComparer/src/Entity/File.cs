/*
 * Holds a file's name, size, date and an open read stream as a plain data record, which
 * Folder.Files fills in for each file on disk.
 */
using System;
using System.IO;

namespace FileComparer.Entity
{
    public class File
    {

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private long _size;

        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        private DateTime _date;

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Whoever reads this stream must dispose it, because nothing in this class closes it.
        /// </summary>
        private Stream _fileStream;

        public Stream FileStream
        {
            get { return _fileStream; }
            set { _fileStream = value; }
        }
    }
}
