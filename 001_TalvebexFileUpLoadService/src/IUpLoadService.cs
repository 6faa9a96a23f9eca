/*
 * Declares the WCF contract for chunked uploads, in which a caller-chosen guid ties the calls
 * together. BeginUpLoad registers a transfer and returns an UpLoadReadyInfo, UpLoad appends one
 * block of bytes, and Abort ends the transfer. The reply tells the client which name was used and
 * how many bytes are already stored, so it can resume from that offset.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Talvebex.FileUpLoad.Service
{
    [ServiceContract]
    public interface IUpLoadService
    {
        [OperationContract]
       UpLoadReadyInfo BeginUpLoad(string fileName,long fileLength, string guid,bool keepOn);
        [OperationContract]
        string UpLoad(byte[] bytes, string guid);
        [OperationContract]
        string Abort(string guid,bool keepOn);

    }
    [DataContract]
    public class UpLoadReadyInfo
    {
        private string _guid;
        [DataMember]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        
        private long _uploadedSize;
        [DataMember]
        public long UploadedSize
        {
            get { return _uploadedSize; }
            set { _uploadedSize = value; }
        }
        /// <summary>
        /// May differ from the requested name when a finished file of that name already existed.
        /// </summary>
        private string _saveFileName;
        [DataMember]
        public string SavedFileName
        {
            get { return _saveFileName; }
            set { _saveFileName = value; }
        }
    }
}
