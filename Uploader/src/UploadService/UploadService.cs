namespace Uploader.UploadService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UploadServiceSoap", Namespace="http://microsoft.com/webservices/")]
    public class UploadService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private MyHeader myHeaderValueField;
        
        private System.Threading.SendOrPostCallback myUploadSmallFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback TestFuncOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public UploadService() {
            this.Url = global::Uploader.Properties.Settings.Default.Uploader_UploadService_UploadService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public MyHeader MyHeaderValue {
            get {
                return this.myHeaderValueField;
            }
            set {
                this.myHeaderValueField = value;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event myUploadSmallFileCompletedEventHandler myUploadSmallFileCompleted;
        
        /// <remarks/>
        public event TestFuncCompletedEventHandler TestFuncCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MyHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/webservices/myUploadSmallFile", RequestNamespace="http://microsoft.com/webservices/", ResponseNamespace="http://microsoft.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string myUploadSmallFile([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] pInputByte, string strRemoteFullName) {
            object[] results = this.Invoke("myUploadSmallFile", new object[] {
                        pInputByte,
                        strRemoteFullName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void myUploadSmallFileAsync(byte[] pInputByte, string strRemoteFullName) {
            this.myUploadSmallFileAsync(pInputByte, strRemoteFullName, null);
        }
        
        /// <remarks/>
        public void myUploadSmallFileAsync(byte[] pInputByte, string strRemoteFullName, object userState) {
            if ((this.myUploadSmallFileOperationCompleted == null)) {
                this.myUploadSmallFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmyUploadSmallFileOperationCompleted);
            }
            this.InvokeAsync("myUploadSmallFile", new object[] {
                        pInputByte,
                        strRemoteFullName}, this.myUploadSmallFileOperationCompleted, userState);
        }
        
        private void OnmyUploadSmallFileOperationCompleted(object arg) {
            if ((this.myUploadSmallFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.myUploadSmallFileCompleted(this, new myUploadSmallFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/webservices/TestFunc", RequestNamespace="http://microsoft.com/webservices/", ResponseNamespace="http://microsoft.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TestFunc(string strP1, int n2) {
            object[] results = this.Invoke("TestFunc", new object[] {
                        strP1,
                        n2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void TestFuncAsync(string strP1, int n2) {
            this.TestFuncAsync(strP1, n2, null);
        }
        
        /// <remarks/>
        public void TestFuncAsync(string strP1, int n2, object userState) {
            if ((this.TestFuncOperationCompleted == null)) {
                this.TestFuncOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTestFuncOperationCompleted);
            }
            this.InvokeAsync("TestFunc", new object[] {
                        strP1,
                        n2}, this.TestFuncOperationCompleted, userState);
        }
        
        private void OnTestFuncOperationCompleted(object arg) {
            if ((this.TestFuncCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TestFuncCompleted(this, new TestFuncCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/webservices/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://microsoft.com/webservices/", IsNullable=false)]
    public class MyHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string myCompanyField;
        
        private string myUserIdField;
        
        private string myPasswdField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        public string MyCompany {
            get {
                return this.myCompanyField;
            }
            set {
                this.myCompanyField = value;
            }
        }
        
        /// <remarks/>
        public string MyUserId {
            get {
                return this.myUserIdField;
            }
            set {
                this.myUserIdField = value;
            }
        }
        
        /// <remarks/>
        public string MyPasswd {
            get {
                return this.myPasswdField;
            }
            set {
                this.myPasswdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void myUploadSmallFileCompletedEventHandler(object sender, myUploadSmallFileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class myUploadSmallFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal myUploadSmallFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void TestFuncCompletedEventHandler(object sender, TestFuncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TestFuncCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal TestFuncCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
