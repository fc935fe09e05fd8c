namespace LanneNix.CheckIn {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CheckInSoap", Namespace="http://www.reply.it/existbus")]
    public class CheckIn : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback checkinOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public CheckIn() {
            this.Url = global::LanneNix.My.MySettings.Default.WebService_WebReference1_CheckIn;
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

        public event checkinCompletedEventHandler checkinCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("CheckIn/checkin", RequestNamespace="http://www.reply.it/existbus", ResponseNamespace="http://www.reply.it/existbus", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("id_esito")]
        public string checkin(string codice_hotel, string id_chiave_hotel, string descr_camera, string data_apertura, ref string descr_esito, ref string pin_corrente) {
            object[] results = this.Invoke("checkin", new object[] {
                        codice_hotel,
                        id_chiave_hotel,
                        descr_camera,
                        data_apertura});
            descr_esito = ((string)(results[1]));
            pin_corrente = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void checkinAsync(string codice_hotel, string id_chiave_hotel, string descr_camera, string data_apertura) {
            this.checkinAsync(codice_hotel, id_chiave_hotel, descr_camera, data_apertura, null);
        }
        
        /// <remarks/>
        public void checkinAsync(string codice_hotel, string id_chiave_hotel, string descr_camera, string data_apertura, object userState) {
            if ((this.checkinOperationCompleted == null)) {
                this.checkinOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckinOperationCompleted);
            }
            this.InvokeAsync("checkin", new object[] {
                        codice_hotel,
                        id_chiave_hotel,
                        descr_camera,
                        data_apertura}, this.checkinOperationCompleted, userState);
        }
        
        private void OncheckinOperationCompleted(object arg) {
            if ((this.checkinCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkinCompleted(this, new checkinCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
}
