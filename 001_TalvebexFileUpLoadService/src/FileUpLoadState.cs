/*
 * Holds the progress record for one upload that is still in progress: the requested name, its full
 * path in the upload folder, the caller's id, the declared and received byte counts, and times.
 * UpLoadFileManager creates one per begun upload and stores it by ID. It adds each appended
 * block's length to UpLoadedSize and drops the record once UpLoadedSize reaches FileSize.
 */
using System;

namespace Talvebex.FileUpLoad.Service
{
    public class FileUpLoadState
    {
        private string _fileName;


        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Final path of the finished file; until completion, data is written to this path with
        /// ".up" appended.
        /// </summary>
        private string _filePath;


        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        private string _guid;

        public string ID
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private DateTime _startDate;

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        private DateTime _overDate;

        public DateTime OverDate
        {
            get { return _overDate; }
            set { _overDate = value; }
        }
        private long _fileSize;

        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }
        private long _uploadedSize;

        public long UpLoadedSize
        {
            get { return _uploadedSize; }
            set { _uploadedSize = value; }
        }
        /// <summary>
        /// Set at begin and moved forward by each appended block, so it marks the last write.
        /// </summary>
        private DateTime _currentDate;

        public DateTime CurrentDate
        {
            get { return _currentDate; }
            set { _currentDate = value; }
        }

    }
}
