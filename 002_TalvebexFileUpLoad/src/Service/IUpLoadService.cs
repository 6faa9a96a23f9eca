/*
 * Declares a service contract with three operations, each offered only as an asynchronous
 * Begin/End pair. The start call takes a file name, length, guid string and flag and returns
 * UpLoadReadyInfo. The upload call sends a byte array under a guid, and the abort call takes a
 * guid and flag; both return a string. Each End method must be given the IAsyncResult returned by
 * its own Begin method.
 */
namespace Talvebex.FileUpLoad.Service {
    using System.ServiceModel;
    
    
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IUpLoadService {
        
        /// <summary>
        /// With AsyncPattern=true the framework strips the leading Begin to form the operation
        /// name, so this method maps to an operation named BeginUpLoad, matching its Action, and
        /// EndBeginUpLoad is its End half.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUpLoadService/BeginUpLoad", ReplyAction="http://tempuri.org/IUpLoadService/BeginUpLoadResponse")]
        System.IAsyncResult BeginBeginUpLoad(string fileName, long fileLength, string guid, bool keepOn, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// The End methods carry no attribute of their own; they are matched to the Begin method
        /// with the same operation name.
        /// </summary>
        UpLoadReadyInfo EndBeginUpLoad(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUpLoadService/UpLoad", ReplyAction="http://tempuri.org/IUpLoadService/UpLoadResponse")]
        System.IAsyncResult BeginUpLoad(byte[] bytes, string guid, System.AsyncCallback callback, object asyncState);
        
        string EndUpLoad(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUpLoadService/Abort", ReplyAction="http://tempuri.org/IUpLoadService/AbortResponse")]
        System.IAsyncResult BeginAbort(string guid, bool keepOn, System.AsyncCallback callback, object asyncState);
        
        string EndAbort(System.IAsyncResult result);
    }
}
