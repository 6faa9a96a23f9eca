/*
 * Shows one file with upload and abort buttons, a progress bar and a status label, and drives a
 * single FileUpLoad for it. The upload button creates the uploader on its first click, wires its
 * events to the controls and starts it. The abort button forwards to the uploader. The event
 * handlers switch the buttons between states and show progress in kilobytes and percent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;
using System.IO;
namespace Talvebex.FileUpLoad.UI
{
    public partial class FileUpLoadTaskManager : UserControl
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        protected FileUpLoadTaskManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="finfo">待上传的文件</param>
        /// <param name="serviceUrl">服务地址</param>
        public FileUpLoadTaskManager(FileInfo finfo,string serviceUrl)
            : this()
        {
            this.ServiceUrl = serviceUrl;
            // With a null file both buttons stay disabled and no click handlers are attached.
            if (finfo != null)
            {
                this.CurrentFileInfo = finfo;
                this.lblFileName.Text = finfo.Name;
                // Integer division truncates the size: 1,535 bytes shows as 1KB.
                this.lblTipMsg.Text= (finfo.Length / 1024).ToString() + "KB";
                this.btUpload.Enabled = true;
                this.btAbort.Enabled = false;
                btAbort.Click += (sender, e) =>
                    {
                        if (objUpload != null)
                        objUpload.Abort();
                    };
                btUpload.Click += (sender, e) =>
                    {
                        if (CurrentFileInfo != null)
                        {
                            btUpload.Enabled = false;
                            btAbort.Enabled = true;
                            GetUpLoadClient().UpLoad();
                        }
                    };
            }
            else 
            {
                btAbort.Enabled = false;
                btUpload.Enabled = false;
            }
        }


        #region 属性
        public virtual FileInfo CurrentFileInfo { get; protected set; }
        public virtual string ServiceUrl { get; protected set; }
        #endregion


        #region 内部变量
        private FileUpLoad objUpload=null;
        #endregion

        /// <summary>
        /// 获取上传对象
        /// </summary>
        /// <returns></returns>
        protected FileUpLoad GetUpLoadClient()
        {
            // The shared abort flag is cleared on every call, so a retry after Abort can run again
            // with the same uploader.
            FileUpLoad.IsAbort = false;
            // The uploader and its handlers are made only once; later clicks reuse it, so events
            // are never attached twice.
            if (objUpload == null)
            {
                objUpload = new FileUpLoad(this.ServiceUrl, CurrentFileInfo);
                objUpload.UpLoadBegin += (sender, e) =>
                {
                    btAbort.Enabled = true;
                    // The bar's range is a double, so sizes over Int32.MaxValue bytes fit it too.
                    progressBar1.Maximum = e.FileSize;
                };
                objUpload.UpLoading += (sender, e) =>
                {
                    // For Value 1,048,576 and Maximum 4,194,304 the label reads
                    // 1024.00KB/4096.00KB followed by 25.0%.
                    progressBar1.Value = e.UpLoadedSize;
                    // Both values are doubles, so the divisions here keep their fractions.
                    lblTipMsg.Text = (progressBar1.Value / 1024).ToString("f2") + "KB/" + (progressBar1.Maximum / 1024).ToString("f2") + "KB" +
                        "  已上传:" + (progressBar1.Value / progressBar1.Maximum * 100).ToString("f1") + "%";
                };
                objUpload.UpLoadCompleted += (sender, e) =>
                {
                    progressBar1.Value = progressBar1.Maximum;
                    btUpload.Enabled = false;
                    btAbort.Enabled = false;
                };
                objUpload.UpLoadAborted += (sender, e) =>
                {
                    // Re-enabling upload lets the user retry; the begin reply then supplies how
                    // many bytes the server already holds, so sending resumes from there.
                    btAbort.Enabled = false;
                    btUpload.Enabled = true;
                };
            }
            return objUpload;
        }
    }
}
