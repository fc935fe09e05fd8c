namespace WebService.WayBillGeneration
{
    using System.Runtime.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Consignee", Namespace="http://schemas.datacontract.org/2004/07/SAPI.Entities.WayBillGeneration")]
    public class Consignee : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AvailableDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AvailableTimingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeAddress1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeAddress2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeAddress3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeAddressTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeAddressinfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeAttentionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeBusinessPartyTypeCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeCityNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeCountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeEmailIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeFiscalIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeFiscalIDTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeFullAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeGSTNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeIDTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeLatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeLongitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeMaskedContactNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeMobileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneePincodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeStateCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsigneeTelephoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsingeeFederalTaxIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsingeeRegistrationNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsingeeRegistrationNumberIssuerCountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsingeeRegistrationNumberTypeCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsingeeStateTaxIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AvailableDays {
            get {
                return this.AvailableDaysField;
            }
            set {
                if ((object.ReferenceEquals(this.AvailableDaysField, value) != true)) {
                    this.AvailableDaysField = value;
                    this.RaisePropertyChanged("AvailableDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AvailableTiming {
            get {
                return this.AvailableTimingField;
            }
            set {
                if ((object.ReferenceEquals(this.AvailableTimingField, value) != true)) {
                    this.AvailableTimingField = value;
                    this.RaisePropertyChanged("AvailableTiming");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeAddress1 {
            get {
                return this.ConsigneeAddress1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeAddress1Field, value) != true)) {
                    this.ConsigneeAddress1Field = value;
                    this.RaisePropertyChanged("ConsigneeAddress1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeAddress2 {
            get {
                return this.ConsigneeAddress2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeAddress2Field, value) != true)) {
                    this.ConsigneeAddress2Field = value;
                    this.RaisePropertyChanged("ConsigneeAddress2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeAddress3 {
            get {
                return this.ConsigneeAddress3Field;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeAddress3Field, value) != true)) {
                    this.ConsigneeAddress3Field = value;
                    this.RaisePropertyChanged("ConsigneeAddress3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeAddressType {
            get {
                return this.ConsigneeAddressTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeAddressTypeField, value) != true)) {
                    this.ConsigneeAddressTypeField = value;
                    this.RaisePropertyChanged("ConsigneeAddressType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeAddressinfo {
            get {
                return this.ConsigneeAddressinfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeAddressinfoField, value) != true)) {
                    this.ConsigneeAddressinfoField = value;
                    this.RaisePropertyChanged("ConsigneeAddressinfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeAttention {
            get {
                return this.ConsigneeAttentionField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeAttentionField, value) != true)) {
                    this.ConsigneeAttentionField = value;
                    this.RaisePropertyChanged("ConsigneeAttention");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeBusinessPartyTypeCode {
            get {
                return this.ConsigneeBusinessPartyTypeCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeBusinessPartyTypeCodeField, value) != true)) {
                    this.ConsigneeBusinessPartyTypeCodeField = value;
                    this.RaisePropertyChanged("ConsigneeBusinessPartyTypeCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeCityName {
            get {
                return this.ConsigneeCityNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeCityNameField, value) != true)) {
                    this.ConsigneeCityNameField = value;
                    this.RaisePropertyChanged("ConsigneeCityName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeCountryCode {
            get {
                return this.ConsigneeCountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeCountryCodeField, value) != true)) {
                    this.ConsigneeCountryCodeField = value;
                    this.RaisePropertyChanged("ConsigneeCountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeEmailID {
            get {
                return this.ConsigneeEmailIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeEmailIDField, value) != true)) {
                    this.ConsigneeEmailIDField = value;
                    this.RaisePropertyChanged("ConsigneeEmailID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeFiscalID {
            get {
                return this.ConsigneeFiscalIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeFiscalIDField, value) != true)) {
                    this.ConsigneeFiscalIDField = value;
                    this.RaisePropertyChanged("ConsigneeFiscalID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeFiscalIDType {
            get {
                return this.ConsigneeFiscalIDTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeFiscalIDTypeField, value) != true)) {
                    this.ConsigneeFiscalIDTypeField = value;
                    this.RaisePropertyChanged("ConsigneeFiscalIDType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeFullAddress {
            get {
                return this.ConsigneeFullAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeFullAddressField, value) != true)) {
                    this.ConsigneeFullAddressField = value;
                    this.RaisePropertyChanged("ConsigneeFullAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeGSTNumber {
            get {
                return this.ConsigneeGSTNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeGSTNumberField, value) != true)) {
                    this.ConsigneeGSTNumberField = value;
                    this.RaisePropertyChanged("ConsigneeGSTNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeID {
            get {
                return this.ConsigneeIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeIDField, value) != true)) {
                    this.ConsigneeIDField = value;
                    this.RaisePropertyChanged("ConsigneeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeIDType {
            get {
                return this.ConsigneeIDTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeIDTypeField, value) != true)) {
                    this.ConsigneeIDTypeField = value;
                    this.RaisePropertyChanged("ConsigneeIDType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeLatitude {
            get {
                return this.ConsigneeLatitudeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeLatitudeField, value) != true)) {
                    this.ConsigneeLatitudeField = value;
                    this.RaisePropertyChanged("ConsigneeLatitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeLongitude {
            get {
                return this.ConsigneeLongitudeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeLongitudeField, value) != true)) {
                    this.ConsigneeLongitudeField = value;
                    this.RaisePropertyChanged("ConsigneeLongitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeMaskedContactNumber {
            get {
                return this.ConsigneeMaskedContactNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeMaskedContactNumberField, value) != true)) {
                    this.ConsigneeMaskedContactNumberField = value;
                    this.RaisePropertyChanged("ConsigneeMaskedContactNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeMobile {
            get {
                return this.ConsigneeMobileField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeMobileField, value) != true)) {
                    this.ConsigneeMobileField = value;
                    this.RaisePropertyChanged("ConsigneeMobile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeName {
            get {
                return this.ConsigneeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeNameField, value) != true)) {
                    this.ConsigneeNameField = value;
                    this.RaisePropertyChanged("ConsigneeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneePincode {
            get {
                return this.ConsigneePincodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneePincodeField, value) != true)) {
                    this.ConsigneePincodeField = value;
                    this.RaisePropertyChanged("ConsigneePincode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeStateCode {
            get {
                return this.ConsigneeStateCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeStateCodeField, value) != true)) {
                    this.ConsigneeStateCodeField = value;
                    this.RaisePropertyChanged("ConsigneeStateCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsigneeTelephone {
            get {
                return this.ConsigneeTelephoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsigneeTelephoneField, value) != true)) {
                    this.ConsigneeTelephoneField = value;
                    this.RaisePropertyChanged("ConsigneeTelephone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsingeeFederalTaxId {
            get {
                return this.ConsingeeFederalTaxIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsingeeFederalTaxIdField, value) != true)) {
                    this.ConsingeeFederalTaxIdField = value;
                    this.RaisePropertyChanged("ConsingeeFederalTaxId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsingeeRegistrationNumber {
            get {
                return this.ConsingeeRegistrationNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsingeeRegistrationNumberField, value) != true)) {
                    this.ConsingeeRegistrationNumberField = value;
                    this.RaisePropertyChanged("ConsingeeRegistrationNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsingeeRegistrationNumberIssuerCountryCode {
            get {
                return this.ConsingeeRegistrationNumberIssuerCountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsingeeRegistrationNumberIssuerCountryCodeField, value) != true)) {
                    this.ConsingeeRegistrationNumberIssuerCountryCodeField = value;
                    this.RaisePropertyChanged("ConsingeeRegistrationNumberIssuerCountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsingeeRegistrationNumberTypeCode {
            get {
                return this.ConsingeeRegistrationNumberTypeCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsingeeRegistrationNumberTypeCodeField, value) != true)) {
                    this.ConsingeeRegistrationNumberTypeCodeField = value;
                    this.RaisePropertyChanged("ConsingeeRegistrationNumberTypeCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsingeeStateTaxId {
            get {
                return this.ConsingeeStateTaxIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsingeeStateTaxIdField, value) != true)) {
                    this.ConsingeeStateTaxIdField = value;
                    this.RaisePropertyChanged("ConsingeeStateTaxId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
