/*
 * Implements the upload contract on top of a shared UpLoadFileManager, and also acts as a service
 * behavior that adds itself as an error handler to every channel dispatcher. BeginUpLoad chooses
 * the stored name and starting offset. A name that already exists as a finished file is replaced
 * by a random hex name with the same extension. An existing ".up" file is resumed when keepOn is
 * true, and otherwise an empty ".up" file is created. UpLoad and Abort pass straight through to
 * the manager for the guid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.ServiceModel.Description;
using System.Collections.ObjectModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace Talvebex.FileUpLoad.Service
{
    public class UpLoadService : IUpLoadService, IServiceBehavior, IErrorHandler
    {
        /// <summary>
        /// One manager per concrete service type, shared by every instance of that type for the
        /// life of the application domain.
        /// </summary>
        protected static Dictionary<Type, UpLoadFileManager> listManager = null;
        private static readonly object listManagerLock = new object();

        public UpLoadReadyInfo BeginUpLoad(string fileName,long fileSize,string guid,bool keepOn)
        {
            UpLoadReadyInfo info =null;
            UpLoadFileManager mgr = GetManager();
            //检测文件是不是存在，返回重命名文件的名
            //还是检查此文件已经上传多少
            //如果文件已经已经存在，为了防止覆盖，那么需要重新给这个文件命名
            bool exists = mgr.CheckIsExists(fileName);
            if (exists)
            {
                // Example: if report.pdf exists, the file is saved under 32 hex digits followed by
                // .pdf, and SavedFileName tells the client the new name.
                fileName = Guid.NewGuid().ToString().Replace("-", string.Empty) + Path.GetExtension(fileName);
            }
            else
            {
                
                //此文件不存在了，第二个参数为true表示要检查此文件是不是已经被上传过，如果没有检测到此文件，那
                //么需要创建此文件（第三个参数表示客户端是不是需要向文件中重新写数据）
                if (keepOn)
                {
                    // With keepOn, an existing partial file's length becomes the offset the client
                    // resumes from, and the file is not recreated.
                    exists = mgr.CheckIsExists(fileName + ".up");
                    if (exists)
                    {
                        long length = mgr.GetFileLength(fileName + ".up");
                        info = new UpLoadReadyInfo() { Guid =guid, UploadedSize = length, SavedFileName = fileName };
                    }
                }
            }
            // Reached for a renamed file, for keepOn false, or when no partial file exists;
            // CreateFile empties any partial file of that name.
            if (info == null)
            {
                mgr.CreateFile(fileName + ".up");
                info = new UpLoadReadyInfo() { Guid = guid, SavedFileName = fileName, UploadedSize = 0 };
               
            }
            // The offset returned to the client is also the manager's starting count, so
            // completion comes when the offset plus the appended bytes reaches fileSize.
            mgr.BeginUpLoad(fileName, info.Guid, info.UploadedSize,fileSize);
            return info;
            
        }
        public string UpLoad(byte[] bytes, string guid)
        {
            GetManager().AppendFileContent(bytes,  guid);
            // Returns the guid as given, whether or not the manager had it registered.
            return guid;
        }
      
        public string Abort(string guid,bool keepOn)
        {
            UpLoadFileManager mgr = GetManager();
            if (mgr != null)
                mgr.Abort(guid, keepOn);
            return guid;
        }
        /// <summary>
        /// 获取文件管理器，每个实例共享管理器
        /// </summary>
        /// <returns></returns>
        protected virtual UpLoadFileManager GetManager()
        {
            UpLoadFileManager manager;
            // A manager is created on the first call for each type. OnUpLoadFileManagerRegister
            // runs before the manager is stored, so subclasses can attach event handlers. Calls
            // come in on several threads, so the list is only read and changed under a lock.
            lock (listManagerLock)
            {
                if (listManager == null)
                    listManager = new Dictionary<Type, UpLoadFileManager>();
                if (!listManager.ContainsKey(GetType()))
                {
                    manager = new UpLoadFileManager(UpLoadFolder);
                    OnUpLoadFileManagerRegister(manager);
                    listManager.Add(GetType(), manager);
                }
                return listManager[GetType()];
            }

        }
        protected virtual string UpLoadFolder
        {
            get
            {
                // The manager's constructor creates this folder if it is missing.
                return Thread.GetDomain().BaseDirectory+"/TempFiles";
            }
        }
        protected virtual void OnUpLoadFileManagerRegister(UpLoadFileManager manager)
        {

        }


        #region IServiceBehavior 成员

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
            {
                // Runs only when this type is registered as a service behavior on the host; each
                // dispatcher then reports errors to this instance.
                dispatcher.ErrorHandlers.Add(this);
            }

        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {

        }

        #endregion

        #region IErrorHandler 成员

        public bool HandleError(Exception error)
        {
            Services.LogHelper.GetLogger(GetType()).Debug(error.ToString());
            // Only logs; returning false tells WCF the error was not handled, so its default
            // session and instance handling applies.
            return false;
        }

        /// <summary>
        /// Leaving fault unchanged lets WCF send its default fault to the client.
        /// </summary>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {

        }

        #endregion
    }
}
