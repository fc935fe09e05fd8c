namespace WebService.WayBillGeneration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the WayBillGenerationRequest class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "WayBillGenerationRequest", Namespace = "http://schemas.datacontract.org/2004/07/SAPI.Entities.WayBillGe"
        + "neration")]
    public class WayBillGenerationRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Consignee ConsigneeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsUpdateAPIField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReturnAddress ReturnaddsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Services ServicesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Shipper ShipperField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Consignee Consignee
        {
            get
            {
                return this.ConsigneeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ConsigneeField, value) != true))
                {
                    this.ConsigneeField = value;
                    this.RaisePropertyChanged("Consignee");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUpdateAPI
        {
            get
            {
                return this.IsUpdateAPIField;
            }
            set
            {
                if ((this.IsUpdateAPIField.Equals(value) != true))
                {
                    this.IsUpdateAPIField = value;
                    this.RaisePropertyChanged("IsUpdateAPI");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReturnAddress Returnadds
        {
            get
            {
                return this.ReturnaddsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnaddsField, value) != true))
                {
                    this.ReturnaddsField = value;
                    this.RaisePropertyChanged("Returnadds");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Services Services
        {
            get
            {
                return this.ServicesField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ServicesField, value) != true))
                {
                    this.ServicesField = value;
                    this.RaisePropertyChanged("Services");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Shipper Shipper
        {
            get
            {
                return this.ShipperField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ShipperField, value) != true))
                {
                    this.ShipperField = value;
                    this.RaisePropertyChanged("Shipper");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
