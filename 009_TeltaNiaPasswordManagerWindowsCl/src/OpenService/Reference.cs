namespace TeltaNia.PasswordManager.WindowsClient.Common.OpenService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OpenServiceSoap", Namespace="http://teltania.com/PasswordManager30")]
    public partial class OpenService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ServiceOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public OpenService() {
            this.Url = global::TeltaNia.PasswordManager.WindowsClient.Common.Properties.Settings.Default.TeltaNia_PasswordManager_WindowsClient_Common_OpenService_OpenService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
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
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event ServiceCompletedEventHandler ServiceCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://teltania.com/PasswordManager30/Service", RequestNamespace="http://teltania.com/PasswordManager30", ResponseNamespace="http://teltania.com/PasswordManager30", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Service(string _OperationName, string _OpenServiceData) {
            object[] results = this.Invoke("Service", new object[] {
                        _OperationName,
                        _OpenServiceData});
            return ((string)(results[0]));
        }
        
        public void ServiceAsync(string _OperationName, string _OpenServiceData) {
            this.ServiceAsync(_OperationName, _OpenServiceData, null);
        }
        
        public void ServiceAsync(string _OperationName, string _OpenServiceData, object userState) {
            if ((this.ServiceOperationCompleted == null)) {
                this.ServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnServiceOperationCompleted);
            }
            this.InvokeAsync("Service", new object[] {
                        _OperationName,
                        _OpenServiceData}, this.ServiceOperationCompleted, userState);
        }
        
        private void OnServiceOperationCompleted(object arg) {
            if ((this.ServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ServiceCompleted(this, new ServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
