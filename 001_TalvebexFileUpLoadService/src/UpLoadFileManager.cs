/*
 * Tracks uploads in progress and writes their data to disk under one upload folder. BeginUpLoad
 * records a FileUpLoadState under the caller's guid. Each AppendFileContent call appends a block
 * to the name with ".up" added and adds its length to the count. Once the count reaches the
 * declared size, CheckFileIsUpLoaded removes the entry and renames the ".up" file to its final
 * name. Abort removes an entry and may delete the partial file. Every change to the shared list is
 * made while holding its lock, and the events raised along the way run their handlers inside that
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Talvebex.FileUpLoad.Service
{
    /// <summary>
    /// Base event data: the upload's guid and the file name it was begun with.
    /// </summary>
    public class FileUpLoadEventArgs : EventArgs
    {
        private string _id;

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        
    }
    /// <summary>
    /// 文件上传开始事件参数
    /// </summary>
    public class UpLoadBeginEventArgs : FileUpLoadEventArgs
    {
        private long _fileSize;

        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }
        /// <summary>
        /// The starting count passed to BeginUpLoad; nonzero when a partial file is being resumed.
        /// </summary>
        private long _upLoadedSize;

        public long UpLoadedSize
        {
            get { return _upLoadedSize; }
            set { _upLoadedSize = value; }
        }
    }
    /// <summary>
    /// Raised after each appended block; UpLoadedSize is the running total including that block.
    /// </summary>
    public class UpLoadingEventArgs : FileUpLoadEventArgs
    {

        private long _upLoadedSize;

        public long UpLoadedSize
        {
            get { return _upLoadedSize; }
            set { _upLoadedSize = value; }
        }
    }
  
    /// <summary>
    /// 文件上传管理器，此类为全类型共享，负责管理上多个文件上传任务
    /// </summary>
    public class UpLoadFileManager
    {
        /// <summary>
        /// 文件在上传过程开始执行前
        /// </summary>
        public event EventHandler<UpLoadBeginEventArgs> UpLoadBegin;
        /// <summary>
        /// 文件在上传过程
        /// </summary>
        public event EventHandler<UpLoadingEventArgs> UpLoading;
        /// <summary>
        /// 文件上传完成
        /// </summary>
        public event EventHandler<FileUpLoadEventArgs> UpLoadCompleted;
        /// <summary>
        /// 文件上传被中断
        /// </summary>
        public event EventHandler<FileUpLoadEventArgs> UpLoadAborted;

       

        /// <summary>
        /// 上传状态监控列表，每个文件对应一个状态，上传完成后删除
        /// </summary>
         protected IDictionary<string, FileUpLoadState> m_uploadingFiles = null;

         /// <summary>
         /// Root against which GetFilePath resolves every requested name and to which it confines
         /// them.
         /// </summary>
         private string _uploadFolder;

        /// <summary>
        /// 文件上传目录
        /// </summary>
        public string UpLoadFolder
        {
          get { return _uploadFolder; }
          set { _uploadFolder = value; }
        }

         /// <summary>
         /// Defaults to the application domain's base directory.
         /// </summary>
         public UpLoadFileManager() :this(Thread.GetDomain().BaseDirectory)
         {

         }
        public UpLoadFileManager(string uploadFolder)
        {
            
            UpLoadFolder = uploadFolder;
            // Creating the folder up front means later File.Create and File.Open calls do not fail
            // for a missing directory.
            if (!Directory.Exists(uploadFolder))
            {
                Directory.CreateDirectory(uploadFolder);
            }
            m_uploadingFiles = new Dictionary<string, FileUpLoadState>();
        }
        /// <summary>
        /// 判断文件是不是已经存在，已经存在返回true,表示文件已经上传完成，
        /// 要重新开始上传
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public virtual bool CheckIsExists(string fileName)
        {
            string filePath = GetFilePath(fileName);
            return File.Exists(filePath);
        }

        public virtual long GetFileLength(string fileName)
        {
            string filePath = GetFilePath(fileName);
            // A missing file reports 0, the same as an empty one, so callers resume from the
            // start.
            if (File.Exists(filePath))
                return new FileInfo(filePath).Length;
            else
                return 0;
        }
      /// <summary>
      ///创建文件
      /// </summary>
      /// <param name="fileName"></param>
        public virtual void CreateFile(string fileName)
        {
            // File.Create truncates an existing file to zero length, so a fresh upload always
            // starts with an empty ".up" file.
            FileStream fs = File.Create(GetFilePath(fileName));
            fs.Close();
            fs.Dispose();
        }
        /// <summary>
        /// 开始上传文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="guid"></param>
        public virtual void BeginUpLoad(string fileName,string guid,long uploadSize,long fileSize)
        {

            // uploadSize is the starting offset. Example: resuming with 4096 of 10000 bytes sets
            // UpLoadedSize to 4096, so only 5904 more bytes must arrive before completion.
            FileUpLoadState state = new FileUpLoadState() { FileName = fileName, ID = guid, FilePath = GetFilePath(fileName), StartDate = DateTime.Now, OverDate = DateTime.Now, CurrentDate = DateTime.Now,FileSize=fileSize, UpLoadedSize =uploadSize};
            // Dictionary.Add throws ArgumentException for a guid that is already registered, so
            // one guid cannot be begun twice until it completes or is aborted. The list is shared
            // by every call, so each change to it is made under its lock.
            lock (m_uploadingFiles)
            {
                m_uploadingFiles.Add(state.ID, state);
                OnUpLoadBegin(new UpLoadBeginEventArgs() { FileName=state.FileName,ID=state.ID,FileSize=state.FileSize,UpLoadedSize=state.UpLoadedSize});
            }
        }
        /// <summary>
        /// 追加数据到文件
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="guid"></param>
        public virtual void AppendFileContent(byte[] bytes, string guid)
        {
            lock (m_uploadingFiles)
            {
                // An unknown or already completed guid is ignored: no write, no event, no error.
                if (m_uploadingFiles.ContainsKey(guid))
                {
                    FileUpLoadState state = m_uploadingFiles[guid];
                    state.CurrentDate = DateTime.Now;
                    // Data goes only to the partial file, never to the final name, until the
                    // upload completes.
                    string filePath = state.FilePath + ".up";
                    FileStream fs = null;
                    try
                    {
                        // FileMode.Append creates the file if missing and positions at its end.
                        // FileShare.Read lets others read the partial file while it is open.
                        fs = File.Open(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                        fs.Write(bytes, 0, bytes.Length);
                        // The count is raised only when Write returns without an exception.
                        state.UpLoadedSize += bytes.Length;
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and rethrown unchanged, so the caller still sees
                        // it and the entry stays registered.
                        Talvebex.Services.LogHelper.GetLogger(this.GetType()).Debug(ex.ToString());
                        throw;
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs.Dispose();
                        }
                    }
                    OnUpLoading(new UpLoadingEventArgs()
                    {
                        FileName = state.FileName,
                        ID = state.ID,
                        UpLoadedSize = state.UpLoadedSize
                
                    });
                    // Runs while the lock is still held, so the completion check and rename cannot
                    // interleave with another append for the same guid. Example: FileSize 10000
                    // with blocks of 4096, 4096 and 1808 completes after the third block.
                    CheckFileIsUpLoaded(state);
                 
                }
            }
        }

        public virtual void Abort(string guid,bool keepOn)
        {
            lock (m_uploadingFiles)
            {
                if (m_uploadingFiles.ContainsKey(guid))
                {
                    FileUpLoadState state = m_uploadingFiles[guid];
                    // The event fires before the entry is removed and before any file is deleted.
                    OnUpLoadAborted(new FileUpLoadEventArgs() { ID = state.ID, FileName = state.FileName });
                    m_uploadingFiles.Remove(guid);
                    // With keepOn true the ".up" file stays, so a later BeginUpLoad with keepOn
                    // can resume from its length.
                    if (!keepOn)
                    {
                        if (File.Exists(state.FilePath + ".up"))
                            File.Delete(state.FilePath + ".up");
                    }
                }
            }
        }
      
        /// <summary>
        /// Does nothing for an unknown guid; otherwise defers to the overload below while holding
        /// the lock.
        /// </summary>
        protected virtual void CheckFileIsUpLoaded(string guid)
        {
            lock (m_uploadingFiles)
            {
                if (m_uploadingFiles.ContainsKey(guid))
                {
                    FileUpLoadState info = m_uploadingFiles[guid];
                    CheckFileIsUpLoaded(info);
                }
            }
        }
        /// <summary>
        ///  检测文件是不是已经完成上传，文件上传后把后缀名修改过来
        /// </summary>
        /// <param name="info"></param>
        protected virtual void CheckFileIsUpLoaded(FileUpLoadState info)
        {
            // Takes no lock itself; the callers in this class hold the list's lock when they call
            // it.
            if (info != null)
            {
                // The >= test lets a file that received more bytes than declared still complete. A
                // declared size of 0 completes on the first append, even an empty one.
                if (info.UpLoadedSize >= info.FileSize)
                {
                    // The entry is removed before the rename; if MoveTo throws, the exception
                    // reaches the caller and the guid is no longer registered.
                    m_uploadingFiles.Remove(info.ID);
                    FileInfo src = new FileInfo(info.FilePath+".up");
                    src.MoveTo(info.FilePath);
                    OnUpLoadCompleted(new FileUpLoadEventArgs() { ID = info.ID, FileName = info.FileName });

                }
            }
        }
        /// <summary>
        /// Each On method invokes its handlers synchronously on the caller's thread; when called
        /// from this class, the list's lock is held.
        /// </summary>
        protected virtual void OnUpLoadBegin(UpLoadBeginEventArgs e)
        {
            if (this.UpLoadBegin != null)
                UpLoadBegin(this, e);
        }
        protected virtual void OnUpLoading(UpLoadingEventArgs e)
        {
            if (this.UpLoading != null)
                UpLoading(this, e);
        }

        protected virtual void OnUpLoadCompleted(FileUpLoadEventArgs e)
        {
            if (this.UpLoadCompleted != null)
                UpLoadCompleted(this, e);
        }
        protected virtual void OnUpLoadAborted(FileUpLoadEventArgs e)
        {
            if (this.UpLoadAborted != null)
                UpLoadAborted(this, e);
        }
        /// <summary>
        /// Returns the live dictionary, not a copy; this class locks that same object around each
        /// change.
        /// </summary>
        protected virtual IDictionary<string, FileUpLoadState> UpLoadingFiles
        {
            get { return m_uploadingFiles; }

        }

        /// <summary>
        /// Resolves fileName against the upload folder, or the current directory when none is set,
        /// and rejects any result outside it. Example: with folder /data/up, the name ../x.txt
        /// resolves to /data/x.txt, which lacks the prefix /data/up/, so an exception is thrown. A
        /// rooted name is rejected too, because Path.Combine returns it unchanged.
        /// </summary>
        private string GetFilePath(string fileName)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(UpLoadFolder) ? "." : UpLoadFolder);
            string filePath = Path.GetFullPath(Path.Combine(root, fileName));
            // The trailing separator stops a sibling such as /data/up2 from passing a prefix check
            // against /data/up.
            string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(filePath, root, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The file name must refer to a file inside the upload folder.");
            return filePath;
        }
    }
}
