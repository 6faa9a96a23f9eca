/*
 * Holds one file's upload state and serves its content in chunks from a file stream that stays
 * open between reads. FileUpLoad sets the size and uploaded count and calls Read with the count as
 * offset. The stream closes when nothing is left to read, on a read error, or on Dispose.
 */
using System;
using System.IO;
namespace Talvebex.FileUpLoad
{
    /// <summary>
    /// 上传的单文件项
    /// </summary>
    public class FileUpLoadItem:System.IDisposable
    {
        #region 内部变量
        /// <summary>
        /// Opened on the first Read and kept open so later chunks seek within the same stream.
        /// </summary>
        private Stream fs = null;
        #endregion

        #region 属性
        public System.IO.FileInfo FileInfo { get; internal set; }
        public string ID { get; internal set; }
        public DateTime StartDate { get; internal set; }
        public DateTime OverDate { get; internal set; }
        public long FileSize { get; internal set; }
        public long UpLoadedSize { get; internal set; }
        #endregion


        #region 方法
        /// <summary>
        /// 根据size大小，返回此次要读取的文件内容
        /// </summary>
        /// <returns></returns>
        public byte[] Read(int size, long offset)
        {
            if (fs == null)
            {
                fs = this.FileInfo.OpenRead();
            }
            // A negative offset such as -1 skips the seek and reads on from the current position.
            if (offset > -1)
            {
                fs.Seek(offset, SeekOrigin.Begin);
            }
            // The clamp uses UpLoadedSize, not offset: with FileSize 5,000,000, UpLoadedSize
            // 4,194,304 and size 2,097,152, only 805,696 bytes are read.
            if (this.UpLoadedSize + size > this.FileSize) size = (int)(this.FileSize - this.UpLoadedSize);
            if (size > 0)
            {
                byte[] buffer = new byte[size];
                try
                {
                    // One Read may give fewer bytes than asked for, so reading goes on until the
                    // chunk is full or the stream ends.
                    int read = 0, count;
                    while (read < size && (count = fs.Read(buffer, read, size - read)) > 0)
                        read += count;
                }
                catch
                {
                    buffer = null;
                    this.CloseFileStream();
                    // The stream is closed before the exception is rethrown, so the next Read
                    // reopens the file.
                    throw;
                }
                return buffer;
            }
            else
            {
                this.CloseFileStream();
                return null;
            }
        }

        /// <summary>
        /// 判断文件是否上传完毕，如否，则返回false，如是，则返回true
        /// </summary>
        /// <returns></returns>
        public bool IsUpLoadCompleted()
        {
            return this.UpLoadedSize >= this.FileSize;
        }

        /// <summary>
        /// 取消上传
        /// </summary>
        public void Abort()
        {
            // Sets the flag shared by all FileUpLoad instances rather than any state of this item.
            FileUpLoad.IsAbort = true;
        }
        #endregion

        #region 内部方法
        protected virtual void CloseFileStream()
        {
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }
        }
        /// <summary>
        /// Leaves FileInfo null, so Read must not be called after Dispose.
        /// </summary>
        public void Dispose()
        {
            this.CloseFileStream();
            this.FileInfo = null;
        }
        #endregion
    }
}
