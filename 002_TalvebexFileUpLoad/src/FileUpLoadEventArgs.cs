/*
 * Defines the event-argument classes raised during uploads. The base class carries an identifier
 * and a file name. Three subclasses add, respectively, a total size and an uploaded size, a
 * running uploaded size, or an int count together with an Exception. Every property is a plain
 * mutable wrapper over a private field with no checks, so null, negative or mismatched values pass
 * through unchanged.
 */
namespace Talvebex.FileUpLoad
{
    using System;

    public class FileUpLoadEventArgs : EventArgs
    {
        private string id;
        private string fileName;

        public string ID
        {
            get { return id; }
            set { this.id = value; }
        }
        public string FileName
        {
            get { return fileName; }
            set { this.fileName = value; }
        }
    }

    public class UpLoadBeginEventArgs : FileUpLoadEventArgs
    {
        /// <summary>
        /// FileSize and UpLoadedSize are set independently; nothing here keeps UpLoadedSize at or
        /// below FileSize or either value at or above zero.
        /// </summary>
        private long fileSize;
        private long upLoadedSize;

        public long FileSize
        {
            get { return fileSize; }
            set { this.fileSize = value; }
        }
        public long UpLoadedSize
        {
            get { return upLoadedSize; }
            set { this.upLoadedSize = value; }
        }
    }

    public class UpLoadingEventArgs : FileUpLoadEventArgs
    {
        private long upLoadedSize;
        public long UpLoadedSize
        {
            get { return upLoadedSize; }
            set { this.upLoadedSize = value; }
        }
    }

    public class ReUpLoadEventArgs : FileUpLoadEventArgs
    {
        private int reUpLoadTimes;
        public int ReUpLoadTimes
        {
            get { return reUpLoadTimes; }
            set { this.reUpLoadTimes = value; }
        }
        private Exception innerException;
        public Exception InnerException
        {
            get { return innerException; }
            set { this.innerException = value; }
        }
    }
}
