/*
 * A client proxy for the upload contract that offers each operation in two forms. The first is the
 * interface's Begin/End pair, implemented explicitly and forwarded to the channel. The second is
 * an event form: XxxAsync packs its arguments into an object array and hands
 * ClientBase.InvokeAsync three delegates. OnBeginXxx unpacks the array and starts the call,
 * OnEndXxx finishes it and wraps the return value in an array, and OnXxxCompleted turns the
 * completion state into typed event arguments. The nested channel from CreateChannel turns every
 * Begin/End call into BeginInvoke/EndInvoke by operation name.
 */
namespace Talvebex.FileUpLoad.Service {
    using System.ServiceModel;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding methods instead of into
    /// them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UpLoadServiceClient : System.ServiceModel.ClientBase<IUpLoadService>, IUpLoadService {
        
        /// <summary>
        /// Each operation, Open and Close included, has three delegate fields (begin, end,
        /// completed). They stay null until the first XxxAsync call for that operation creates
        /// them, and are reused on every later call.
        /// </summary>
        private System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate onBeginBeginUpLoadDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate onEndBeginUpLoadDelegate;
        
        private System.Threading.SendOrPostCallback onBeginUpLoadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate onBeginUpLoadDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate onEndUpLoadDelegate;
        
        private System.Threading.SendOrPostCallback onUpLoadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate onBeginAbortDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate onEndAbortDelegate;
        
        private System.Threading.SendOrPostCallback onAbortCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <summary>
        /// The parameterless and configuration-name constructors read the endpoint from application
        /// configuration; the Binding overload takes everything from its arguments.
        /// </summary>
        public UpLoadServiceClient() {
        }
        
        public UpLoadServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UpLoadServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpLoadServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpLoadServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// A Completed event is raised only if it has subscribers when the call finishes; an
        /// XxxAsync call made with no handler attached still runs, but its result is dropped.
        /// </summary>
        public event System.EventHandler<BeginUpLoadCompletedEventArgs> BeginUpLoadCompleted;
        
        public event System.EventHandler<UpLoadCompletedEventArgs> UpLoadCompleted;
        
        public event System.EventHandler<AbortCompletedEventArgs> AbortCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        /// <summary>
        /// The explicit implementations keep the Begin/End methods off the class's public surface;
        /// base.Channel here is the channel built by the CreateChannel override below.
        /// </summary>
        System.IAsyncResult IUpLoadService.BeginBeginUpLoad(string fileName, long fileLength, string guid, bool keepOn, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBeginUpLoad(fileName, fileLength, guid, keepOn, callback, asyncState);
        }
        
        UpLoadReadyInfo IUpLoadService.EndBeginUpLoad(System.IAsyncResult result) {
            return base.Channel.EndBeginUpLoad(result);
        }
        
        /// <summary>
        /// InvokeAsync carries arguments as an untyped array, so the indexes and casts here must
        /// match the order in which BeginUpLoadAsync fills the array: name, length, guid, keepOn.
        /// </summary>
        private System.IAsyncResult OnBeginBeginUpLoad(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string fileName = ((string)(inValues[0]));
            long fileLength = ((long)(inValues[1]));
            string guid = ((string)(inValues[2]));
            bool keepOn = ((bool)(inValues[3]));
            return ((IUpLoadService)(this)).BeginBeginUpLoad(fileName, fileLength, guid, keepOn, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a one-element array because InvokeAsync carries results as object[];
        /// OnBeginUpLoadCompleted passes it on through e.Results.
        /// </summary>
        private object[] OnEndBeginUpLoad(System.IAsyncResult result) {
            UpLoadReadyInfo retVal = ((IUpLoadService)(this)).EndBeginUpLoad(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync passes its InvokeAsyncCompletedEventArgs as state. The results, error,
        /// cancellation flag and the caller's userState are all copied into the typed event
        /// arguments.
        /// </summary>
        private void OnBeginUpLoadCompleted(object state) {
            if ((this.BeginUpLoadCompleted != null)) {
                System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.BeginUpLoadCompleted(this, new BeginUpLoadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void BeginUpLoadAsync(string fileName, long fileLength, string guid, bool keepOn) {
            this.BeginUpLoadAsync(fileName, fileLength, guid, keepOn, null);
        }
        
        /// <summary>
        /// userState comes back unchanged in the completed event, so a caller can tell overlapping
        /// calls apart. Example: BeginUpLoadAsync("a.txt", 1024, g, false, 7) packs {"a.txt",
        /// 1024L, g, false}. Because fileLength is typed long, the boxed value is a long and the
        /// unboxing cast at index 1 succeeds. The completed event then carries UserState 7.
        /// </summary>
        public void BeginUpLoadAsync(string fileName, long fileLength, string guid, bool keepOn, object userState) {
            if ((this.onBeginBeginUpLoadDelegate == null)) {
                this.onBeginBeginUpLoadDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate(this.OnBeginBeginUpLoad);
            }
            if ((this.onEndBeginUpLoadDelegate == null)) {
                this.onEndBeginUpLoadDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate(this.OnEndBeginUpLoad);
            }
            if ((this.onBeginUpLoadCompletedDelegate == null)) {
                this.onBeginUpLoadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBeginUpLoadCompleted);
            }
            // InvokeAsync runs the begin delegate, then the end delegate when the reply arrives.
            // It posts the completed delegate through the synchronization context captured at this
            // call, so a UI caller receives BeginUpLoadCompleted on its own thread.
            base.InvokeAsync(this.onBeginBeginUpLoadDelegate, new object[] {
                        fileName,
                        fileLength,
                        guid,
                        keepOn}, this.onEndBeginUpLoadDelegate, this.onBeginUpLoadCompletedDelegate, userState);
        }
        
        System.IAsyncResult IUpLoadService.BeginUpLoad(byte[] bytes, string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpLoad(bytes, guid, callback, asyncState);
        }
        
        string IUpLoadService.EndUpLoad(System.IAsyncResult result) {
            return base.Channel.EndUpLoad(result);
        }
        
        /// <summary>
        /// Index 0 must be the byte array and index 1 the guid, as UpLoadAsync packs them; swapping
        /// them would make the casts throw at run time.
        /// </summary>
        private System.IAsyncResult OnBeginUpLoad(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] bytes = ((byte[])(inValues[0]));
            string guid = ((string)(inValues[1]));
            return ((IUpLoadService)(this)).BeginUpLoad(bytes, guid, callback, asyncState);
        }
        
        /// <summary>
        /// The string reply is wrapped the same way as in OnEndBeginUpLoad and surfaces through
        /// UpLoadCompletedEventArgs.
        /// </summary>
        private object[] OnEndUpLoad(System.IAsyncResult result) {
            string retVal = ((IUpLoadService)(this)).EndUpLoad(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpLoadCompleted(object state) {
            if ((this.UpLoadCompleted != null)) {
                System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpLoadCompleted(this, new UpLoadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpLoadAsync(byte[] bytes, string guid) {
            this.UpLoadAsync(bytes, guid, null);
        }
        
        /// <summary>
        /// The whole bytes array is sent as one UpLoad message together with guid; this method does
        /// not split it.
        /// </summary>
        public void UpLoadAsync(byte[] bytes, string guid, object userState) {
            if ((this.onBeginUpLoadDelegate == null)) {
                this.onBeginUpLoadDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate(this.OnBeginUpLoad);
            }
            if ((this.onEndUpLoadDelegate == null)) {
                this.onEndUpLoadDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate(this.OnEndUpLoad);
            }
            if ((this.onUpLoadCompletedDelegate == null)) {
                this.onUpLoadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpLoadCompleted);
            }
            base.InvokeAsync(this.onBeginUpLoadDelegate, new object[] {
                        bytes,
                        guid}, this.onEndUpLoadDelegate, this.onUpLoadCompletedDelegate, userState);
        }
        
        System.IAsyncResult IUpLoadService.BeginAbort(string guid, bool keepOn, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAbort(guid, keepOn, callback, asyncState);
        }
        
        string IUpLoadService.EndAbort(System.IAsyncResult result) {
            return base.Channel.EndAbort(result);
        }
        
        /// <summary>
        /// The order is guid then keepOn, as AbortAsync packs them, and must match the casts here.
        /// </summary>
        private System.IAsyncResult OnBeginAbort(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guid = ((string)(inValues[0]));
            bool keepOn = ((bool)(inValues[1]));
            return ((IUpLoadService)(this)).BeginAbort(guid, keepOn, callback, asyncState);
        }
        
        private object[] OnEndAbort(System.IAsyncResult result) {
            string retVal = ((IUpLoadService)(this)).EndAbort(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAbortCompleted(object state) {
            if ((this.AbortCompleted != null)) {
                System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.AbortCompleted(this, new AbortCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AbortAsync(string guid, bool keepOn) {
            this.AbortAsync(guid, keepOn, null);
        }
        
        public void AbortAsync(string guid, bool keepOn, object userState) {
            if ((this.onBeginAbortDelegate == null)) {
                this.onBeginAbortDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate(this.OnBeginAbort);
            }
            if ((this.onEndAbortDelegate == null)) {
                this.onEndAbortDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate(this.OnEndAbort);
            }
            if ((this.onAbortCompletedDelegate == null)) {
                this.onAbortCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAbortCompleted);
            }
            base.InvokeAsync(this.onBeginAbortDelegate, new object[] {
                        guid,
                        keepOn}, this.onEndAbortDelegate, this.onAbortCompletedDelegate, userState);
        }
        
        /// <summary>
        /// inValues is ignored; OpenAsync passes null for it.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// Open has no return value, so null is returned and OnOpenCompleted builds a plain
        /// AsyncCompletedEventArgs with no results.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// Close mirrors Open: no result, so null is returned and CloseCompleted gets only error,
        /// cancellation and userState.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUpLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IUpLoadService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Every explicit interface method above reaches the service through base.Channel, which
        /// returns this nested channel.
        /// </summary>
        protected override IUpLoadService CreateChannel() {
            return new UpLoadServiceClientChannel(this);
        }
        
        /// <summary>
        /// Each Begin method passes its arguments to ChannelBase.BeginInvoke under a string
        /// operation name. These strings must equal the contract's operation names (BeginUpLoad,
        /// UpLoad, Abort), not the C# method names.
        /// </summary>
        private class UpLoadServiceClientChannel : System.ServiceModel.ClientBase<IUpLoadService>.ChannelBase<IUpLoadService>, IUpLoadService {
            
            public UpLoadServiceClientChannel(System.ServiceModel.ClientBase<IUpLoadService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginBeginUpLoad(string fileName, long fileLength, string guid, bool keepOn, System.AsyncCallback callback, object asyncState) {
                // The array slots follow the contract's parameter order; callback and asyncState
                // drive completion and are not part of the message.
                object[] _args = new object[4];
                _args[0] = fileName;
                _args[1] = fileLength;
                _args[2] = guid;
                _args[3] = keepOn;
                System.IAsyncResult _result = base.BeginInvoke("BeginUpLoad", _args, callback, asyncState);
                return _result;
            }
            
            public UpLoadReadyInfo EndBeginUpLoad(System.IAsyncResult result) {
                // An empty array is passed because the operation has no out or ref parameters to
                // fill. The return value comes back from EndInvoke and is cast to UpLoadReadyInfo.
                object[] _args = new object[0];
                UpLoadReadyInfo _result = ((UpLoadReadyInfo)(base.EndInvoke("BeginUpLoad", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpLoad(byte[] bytes, string guid, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = bytes;
                _args[1] = guid;
                System.IAsyncResult _result = base.BeginInvoke("UpLoad", _args, callback, asyncState);
                return _result;
            }
            
            public string EndUpLoad(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("UpLoad", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAbort(string guid, bool keepOn, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = guid;
                _args[1] = keepOn;
                System.IAsyncResult _result = base.BeginInvoke("Abort", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The Abort reply is read the same way, with the object from EndInvoke cast to string.
            /// </summary>
            public string EndAbort(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Abort", _args, result)));
                return _result;
            }
        }
    }
}
