namespace LanneNix.GetEvents {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GetEventsSoap", Namespace="http://www.reply.it/existbus")]
    public class GetEvents : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public GetEvents() {
            this.Url = global::LanneNix.My.MySettings.Default.WebService_WebReference3_GetEvents;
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("GetEvents/getevents", RequestNamespace="http://www.reply.it/existbus", ResponseNamespace="http://www.reply.it/existbus", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("eventi")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("evento", IsNullable=false)]
        public evento[] getevents(string codice_hotel, string id_chiave_hotel, string codice_utente) {
            object[] results = this.Invoke("getevents", new object[] {
                        codice_hotel,
                        id_chiave_hotel,
                        codice_utente});
            return ((evento[])(results[0]));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.reply.it/existbus")]
    public partial class evento {
        
        private string descrizione_eventoField;
        
        private string data_acquistoField;
        
        private string tipo_eventoField;
        
        private string costoField;
        
        private string descr_cameraField;
        
        /// <remarks/>
        public string descrizione_evento {
            get {
                return this.descrizione_eventoField;
            }
            set {
                this.descrizione_eventoField = value;
            }
        }
        
        /// <remarks/>
        public string data_acquisto {
            get {
                return this.data_acquistoField;
            }
            set {
                this.data_acquistoField = value;
            }
        }
        
        /// <remarks/>
        public string tipo_evento {
            get {
                return this.tipo_eventoField;
            }
            set {
                this.tipo_eventoField = value;
            }
        }
        
        /// <remarks/>
        public string costo {
            get {
                return this.costoField;
            }
            set {
                this.costoField = value;
            }
        }
        
        /// <remarks/>
        public string descr_camera {
            get {
                return this.descr_cameraField;
            }
            set {
                this.descr_cameraField = value;
            }
        }
    }
}
