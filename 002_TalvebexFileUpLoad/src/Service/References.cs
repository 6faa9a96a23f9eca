/*
 * Defines the types the upload service client exchanges: the reply to a begin request, and
 * completion arguments for the begin, upload and abort calls. UpLoadReadyInfo carries the ID, a
 * saved file name and how many bytes the server already holds, and it notifies listeners when a
 * property changes. Each completion class keeps the call's results array and exposes its first
 * entry as Result, which throws instead of returning when the call failed or was cancelled.
 */
namespace Talvebex.FileUpLoad.Service {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpLoadReadyInfo", Namespace="http://schemas.datacontract.org/2004/07/Talvebex.FileUpLoad.Service")]
    public partial class UpLoadReadyInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string GuidField;
        
        private string SavedFileNameField;
        
        private long UploadedSizeField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Guid {
            get {
                return this.GuidField;
            }
            set {
                // Strings are compared by reference, so assigning an equal string held in a
                // different instance still raises PropertyChanged.
                if ((object.ReferenceEquals(this.GuidField, value) != true)) {
                    this.GuidField = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SavedFileName {
            get {
                return this.SavedFileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SavedFileNameField, value) != true)) {
                    this.SavedFileNameField = value;
                    this.RaisePropertyChanged("SavedFileName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UploadedSize {
            get {
                return this.UploadedSizeField;
            }
            set {
                // Compared by value, so setting the same count again raises nothing.
                if ((this.UploadedSizeField.Equals(value) != true)) {
                    this.UploadedSizeField = value;
                    this.RaisePropertyChanged("UploadedSize");
                }
            }
        }
        
        /// <summary>
        /// 当属性值更改时发生
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class BeginUpLoadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public BeginUpLoadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UpLoadReadyInfo Result {
            get {
                // Throws if Error is set or the call was cancelled, so callers must check Error
                // before reading Result.
                this.RaiseExceptionIfNecessary();
                // The first results entry holds the reply; FileUpLoad reads its UploadedSize as
                // the resume offset.
                return ((UpLoadReadyInfo)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UpLoadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UpLoadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Holds the ID the service returns for the chunk, which FileUpLoad compares with
                // its item's ID.
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AbortCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AbortCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                // As in the other completion classes, the reply is the first results entry, cast
                // to string.
                return ((string)(this.results[0]));
            }
        }
    }
}
