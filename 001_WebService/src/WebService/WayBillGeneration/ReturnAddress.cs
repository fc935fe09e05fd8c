namespace WebService.WayBillGeneration
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ReturnAddress", Namespace = "http://schemas.datacontract.org/2004/07/SAPI.Entities.WayBillGenerati"
        + "on")]
    public class ReturnAddress : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ManifestNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnAddress1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnAddress2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnAddress3Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnAddressinfoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnContactField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnEmailIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnLatitudeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnLongitudeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnMaskedContactNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnMobileField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnPincodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReturnTelephoneField;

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
        public string ManifestNumber
        {
            get
            {
                return this.ManifestNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ManifestNumberField, value) != true))
                {
                    this.ManifestNumberField = value;
                    this.RaisePropertyChanged("ManifestNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnAddress1
        {
            get
            {
                return this.ReturnAddress1Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnAddress1Field, value) != true))
                {
                    this.ReturnAddress1Field = value;
                    this.RaisePropertyChanged("ReturnAddress1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnAddress2
        {
            get
            {
                return this.ReturnAddress2Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnAddress2Field, value) != true))
                {
                    this.ReturnAddress2Field = value;
                    this.RaisePropertyChanged("ReturnAddress2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnAddress3
        {
            get
            {
                return this.ReturnAddress3Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnAddress3Field, value) != true))
                {
                    this.ReturnAddress3Field = value;
                    this.RaisePropertyChanged("ReturnAddress3");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnAddressinfo
        {
            get
            {
                return this.ReturnAddressinfoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnAddressinfoField, value) != true))
                {
                    this.ReturnAddressinfoField = value;
                    this.RaisePropertyChanged("ReturnAddressinfo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnContact
        {
            get
            {
                return this.ReturnContactField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnContactField, value) != true))
                {
                    this.ReturnContactField = value;
                    this.RaisePropertyChanged("ReturnContact");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnEmailID
        {
            get
            {
                return this.ReturnEmailIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnEmailIDField, value) != true))
                {
                    this.ReturnEmailIDField = value;
                    this.RaisePropertyChanged("ReturnEmailID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnLatitude
        {
            get
            {
                return this.ReturnLatitudeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnLatitudeField, value) != true))
                {
                    this.ReturnLatitudeField = value;
                    this.RaisePropertyChanged("ReturnLatitude");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnLongitude
        {
            get
            {
                return this.ReturnLongitudeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnLongitudeField, value) != true))
                {
                    this.ReturnLongitudeField = value;
                    this.RaisePropertyChanged("ReturnLongitude");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnMaskedContactNumber
        {
            get
            {
                return this.ReturnMaskedContactNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnMaskedContactNumberField, value) != true))
                {
                    this.ReturnMaskedContactNumberField = value;
                    this.RaisePropertyChanged("ReturnMaskedContactNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnMobile
        {
            get
            {
                return this.ReturnMobileField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnMobileField, value) != true))
                {
                    this.ReturnMobileField = value;
                    this.RaisePropertyChanged("ReturnMobile");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnPincode
        {
            get
            {
                return this.ReturnPincodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnPincodeField, value) != true))
                {
                    this.ReturnPincodeField = value;
                    this.RaisePropertyChanged("ReturnPincode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnTelephone
        {
            get
            {
                return this.ReturnTelephoneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReturnTelephoneField, value) != true))
                {
                    this.ReturnTelephoneField = value;
                    this.RaisePropertyChanged("ReturnTelephone");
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
