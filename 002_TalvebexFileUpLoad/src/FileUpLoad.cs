/*
 * Uploads one local file to a web service in fixed-size chunks, driven by the service client's
 * completion events. The public constructor records the file's size and a new ID, and UpLoad asks
 * the service to begin. The begin reply gives the offset to resume from and starts sending. Each
 * chunk's completion advances the uploaded count and sends the next chunk until the count reaches
 * the file size, raising UpLoadBegin, UpLoading and UpLoadCompleted along the way. Abort and any
 * failed reply raise UpLoadAborted and set the static IsAbort flag, which makes later chunk
 * completions stop the chain.
 */
using System;
using System.IO;
namespace Talvebex.FileUpLoad
{
    public class FileUpLoad:IDisposable
    {
        #region 构造函数
        protected string m_serverUrl;
        /// <summary>
        /// Chunk size starts at 2097152 bytes; set SingleUpLoadSize before UpLoad to change it,
        /// because chunk reading and progress counting both use its current value.
        /// </summary>
        protected FileUpLoad()
        {
            SingleUpLoadSize = 2097152;
            IsUpLoading = false;
        }
        public FileUpLoad(string serverUrl,FileInfo finfo):this()
        {
            m_serverUrl = serverUrl;
            long totalSize=0;
            // The stream is opened only to learn the length; FileUpLoadItem opens its own stream
            // later when it reads chunks.
            using (Stream s = finfo.OpenRead())
            {
                totalSize = s.Length;
                s.Close();
            }

            FileUpLoadItem item = new FileUpLoadItem();
            item.FileInfo = finfo;
            item.FileSize = totalSize;
            // The ID is a new GUID without dashes, 32 hex characters, and it goes with every
            // service call so that replies can be matched to this item.
            item.ID = Guid.NewGuid().ToString().Replace("-",string.Empty);
            // Starts at zero; the service's begin reply replaces it with the server's count, which
            // is how an interrupted upload resumes.
            item.UpLoadedSize =0;
            CurrentFileUpLoadItem = item;
        }
        #endregion




        #region 属性
        private int m_singleUpLoadSize;
        /// <summary>
        /// 单次上传字节(默认2097152，即2M)
        /// </summary>
        public int SingleUpLoadSize
        {
            get { return m_singleUpLoadSize; }
            set { m_singleUpLoadSize = value; }
        }
        private FileUpLoadItem m_currentFileUpLoadItem;
        /// <summary>
        /// 当前文件上传项
        /// </summary>
        public FileUpLoadItem CurrentFileUpLoadItem
        {
            get { return m_currentFileUpLoadItem; }
            protected set { m_currentFileUpLoadItem = value; }
        }
        private bool m_isUpLoading;
        /// <summary>
        /// 是否正在上传
        /// </summary>
        public bool IsUpLoading
        {
            get { return m_isUpLoading; }
            protected set { m_isUpLoading = value; }
        }
        /// <summary>
        /// Static, so one flag is shared by every FileUpLoad and FileUpLoadItem in the process, and
        /// setting it stops any upload whose next chunk completes.
        /// </summary>
        private static bool m_isAbort;
        /// <summary>
        /// 是否取消上传
        /// </summary>
        public static bool IsAbort
        {
            get { return m_isAbort; }
            set { m_isAbort= value; }
        }
        #endregion

        #region 公共方法
        
        /// <summary>
        /// 开始上传
        /// </summary>
        public void UpLoad()
        {
            // Begins a session when either no upload is running or the shared abort flag is clear;
            // UpLoadService creates the client on first use and wires the completion handlers.
            if (!this.IsUpLoading || !IsAbort)
            {
                this.IsUpLoading = true;
                UpLoadService.BeginUpLoadAsync(this.CurrentFileUpLoadItem.FileInfo.Name, 
                    this.CurrentFileUpLoadItem.FileSize,this.CurrentFileUpLoadItem.ID,true);
            }
        }
        /// <summary>
        ///取消上传
        /// </summary>
        public virtual void Abort()
        {
            if (CurrentFileUpLoadItem != null)
            {
                // The aborted event is raised before the flag is set and before the server is
                // told, so handlers still see the item in place.
                OnUpLoadAborted(new FileUpLoadEventArgs()
                {
                    ID = CurrentFileUpLoadItem.ID,
                    FileName = CurrentFileUpLoadItem.FileInfo.Name
                });
                CurrentFileUpLoadItem.Abort();
                // Uses the field rather than UpLoadService, so aborting never creates a client
                // just to send the abort.
                if (m_upLoadService != null)
                m_upLoadService.AbortAsync(CurrentFileUpLoadItem.ID,true);
            }
           
        }

        #endregion

        protected Service.UpLoadServiceClient m_upLoadService = null;
        /// <summary>
        /// 初始化服务
        /// </summary>
        public virtual Service.UpLoadServiceClient UpLoadService
        {
            get 
            {
                // The first read builds the client and attaches both completion handlers once for
                // that client; after Dispose clears the field, the next read builds a new one.
                if(m_upLoadService==null)
                    InitUpLoadService();
                return m_upLoadService;
            }
        }
        protected virtual void InitUpLoadService()
        {
            // No transport security, and the size limits are raised to Int32.MaxValue so that
            // large messages are not rejected by the binding's default limits.
            System.ServiceModel.BasicHttpBinding bind=new System.ServiceModel.BasicHttpBinding (System.ServiceModel.BasicHttpSecurityMode.None);
            bind.MaxBufferSize = System.Int32.MaxValue;
            bind.MaxReceivedMessageSize = System.Int32.MaxValue;
            m_upLoadService = new Service.UpLoadServiceClient(bind, 
                    new System.ServiceModel.EndpointAddress(m_serverUrl));
                m_upLoadService.BeginUpLoadCompleted += (sender, e) =>
                {
                    // Error is checked before Result because reading Result throws when the call
                    // failed; the ID check ignores replies meant for another item.
                    if (e.Error == null && CurrentFileUpLoadItem != null && CurrentFileUpLoadItem.ID == e.Result.Guid)
                    {
                        // The server's uploaded size becomes the read offset, so a value above
                        // zero resumes mid-file instead of starting over.
                        CurrentFileUpLoadItem.UpLoadedSize = e.Result.UploadedSize;
                        OnUpLoadBegin(new UpLoadBeginEventArgs()
                        {
                             ID=CurrentFileUpLoadItem.ID, 
                             FileName=CurrentFileUpLoadItem.FileInfo.Name,
                             FileSize=CurrentFileUpLoadItem.FileSize,
                             UpLoadedSize=CurrentFileUpLoadItem.UpLoadedSize
                        });
                        UpLoadFileContent();
                    }else
                    {
                        Abort();
                    }
                };
                m_upLoadService.UpLoadCompleted += (sender, e) =>
                {
                    // Once the shared flag is set, completions are dropped without sending another
                    // chunk, which is what ends an aborted chain.
                    if (IsAbort) return;
                    if (CurrentFileUpLoadItem != null && e.Error == null && CurrentFileUpLoadItem.ID == e.Result)
                    {
                        // The last chunk is clamped by Read, so the count stops at FileSize.
                        if (e.Error == null)
                            CurrentFileUpLoadItem.UpLoadedSize = Math.Min(CurrentFileUpLoadItem.UpLoadedSize + SingleUpLoadSize, CurrentFileUpLoadItem.FileSize);
                        OnUpLoading(new UpLoadingEventArgs()
                        {
                            FileName = CurrentFileUpLoadItem.FileInfo.Name, 
                            ID = CurrentFileUpLoadItem.ID,
                             UpLoadedSize = CurrentFileUpLoadItem.UpLoadedSize
                        });
                        // With a 5,000,000-byte file and 2,097,152-byte chunks the count goes
                        // 2,097,152, then 4,194,304, then min(6,291,456, 5,000,000) = 5,000,000,
                        // so the third completion finishes the upload.
                        if (CurrentFileUpLoadItem.IsUpLoadCompleted())
                        {
                            IsUpLoading = false;
                            OnUpLoadCompleted(new FileUpLoadEventArgs() {  FileName=CurrentFileUpLoadItem.FileInfo.Name, ID = CurrentFileUpLoadItem.ID });
                            // Disposing the item closes its file stream once the last chunk has
                            // been acknowledged.
                            CurrentFileUpLoadItem.Dispose();
                        }
                        else
                        {
                            // Waits 50 ms between chunks; the sleep blocks whichever thread runs
                            // this handler.
                            System.Threading.Thread.Sleep(50);
                            UpLoadFileContent();
                        }
                    }
                    else
                    {
                        // A failed call or a reply carrying a different ID ends the upload.
                        IsUpLoading = false;
                        Abort();
                    }
                };
        }

        protected virtual void UpLoadFileContent()
        {
            // The offset is the uploaded count, so each chunk starts where the acknowledged bytes
            // end; Read returns null once nothing is left.
            byte[] bytes = CurrentFileUpLoadItem.Read(this.SingleUpLoadSize,CurrentFileUpLoadItem.UpLoadedSize);
            if (bytes != null && bytes.Length > 0)
            {
                // If starting the call throws, it is tried once more and a second failure aborts;
                // errors reported later arrive through UpLoadCompleted instead.
                try
                {
                    m_upLoadService.UpLoadAsync (bytes,this.CurrentFileUpLoadItem.ID);
                }
                catch (Exception)
                {
                    try
                    {
                        m_upLoadService.UpLoadAsync(bytes, CurrentFileUpLoadItem.ID);
                    }
                    catch
                    {
                        Abort();
                    }
                }
            }
            else Abort(); //文件读取完毕
        }


        #region 事件

        /// <summary>
        /// UpLoadBegin, UpLoading and UpLoadCompleted are raised from the service completion
        /// handlers, and UpLoadAborted from Abort, never from UpLoad itself.
        /// </summary>
        public event EventHandler<UpLoadBeginEventArgs> UpLoadBegin;
        public event EventHandler<UpLoadingEventArgs> UpLoading;
        public event EventHandler<FileUpLoadEventArgs> UpLoadCompleted;
        public event EventHandler<FileUpLoadEventArgs> UpLoadAborted;

        /// <summary>
        /// 开始上传
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnUpLoadBegin(UpLoadBeginEventArgs e)
        {
            if (UpLoadBegin != null) UpLoadBegin(this, e);
        }

        /// <summary>
        /// 上传进度
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnUpLoading(UpLoadingEventArgs e)
        {
            if (UpLoading != null) UpLoading(this, e);
        }

        /// <summary>
        /// 上传完成
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnUpLoadCompleted(FileUpLoadEventArgs e)
        {
            if (UpLoadCompleted != null) UpLoadCompleted(this, e);
        }

        /// <summary>
        /// 取消上传
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnUpLoadAborted(FileUpLoadEventArgs e)
        {
            if (UpLoadAborted != null) UpLoadAborted(this, e);
        }
        #endregion
        /// <summary>
        /// Closes the client asynchronously and drops it, then closes the item's stream; the static
        /// abort flag is left as it is.
        /// </summary>
        public void Dispose()
        {
            if (m_upLoadService != null)
            {
                m_upLoadService.CloseAsync();
                m_upLoadService = null;
            }
            if (CurrentFileUpLoadItem != null)
                CurrentFileUpLoadItem.Dispose();
        }
    }
}
