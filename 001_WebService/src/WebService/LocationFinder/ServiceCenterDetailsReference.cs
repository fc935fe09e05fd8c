namespace WebService.LocationFinder {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceCenterDetailsReference", Namespace="http://schemas.datacontract.org/2004/07/SAPI.Entities.Finder")]
    [System.SerializableAttribute()]
    public class ServiceCenterDetailsReference : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdditionalTTDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double AirValueLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double AirValueLimiteTailPrePaidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ApexCODIntraStateValLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexDODServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexDODServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexEDLAddDaysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexEDLDistField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexETailTDD10InboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexETailTDD10OutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexETailTDD12InboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexETailTDD12OutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexEconomyInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexEconomyOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexEtailRVPField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexFODServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexFODServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ApexPrepaidIntraStateValLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexTDDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApexZoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AreaCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.LocationFinder.Holiday[] BlueDartHolidaysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CCServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CCServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CityDescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPCODServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPCODServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double DPDutsValueLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPNewZoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPTDD10InboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPTDD10OutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPTDD12InboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPTDD12OutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DPZoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DSPServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DSPServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DartPlusRVPField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DomesticPriorityInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DomesticPriorityOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DomesticPriorityTDDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ECOMZoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EDLAddDaysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EDLDistField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EDLProductField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmbargoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExchangeServiceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundDODServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundDODServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundEDLAddDaysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundEDLDistField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundFODServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundFODServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundRVPField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double GroundValueLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double GroundValueLimiteTailPrePaidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroundZoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsErrorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PinCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PincodeDescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RVPEmbargoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RegionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RemoteApexField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RemoteGroundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServiceCenterCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TCLDriveWayZoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TCLServiceInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TCLServiceOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailCODAirInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailCODAirOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailCODGroundInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailCODGroundOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailExpressCODAirInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailExpressCODAirOutboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailExpressPrePaidAirInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailExpressPrePaidAirOutoundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailPrePaidAirInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailPrePaidAirOutoundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailPrePaidGroundInboundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eTailPrePaidGroundOutboundField;
        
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
        public string AdditionalTTDays {
            get {
                return this.AdditionalTTDaysField;
            }
            set {
                if ((object.ReferenceEquals(this.AdditionalTTDaysField, value) != true)) {
                    this.AdditionalTTDaysField = value;
                    this.RaisePropertyChanged("AdditionalTTDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AirValueLimit {
            get {
                return this.AirValueLimitField;
            }
            set {
                if ((this.AirValueLimitField.Equals(value) != true)) {
                    this.AirValueLimitField = value;
                    this.RaisePropertyChanged("AirValueLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AirValueLimiteTailPrePaid {
            get {
                return this.AirValueLimiteTailPrePaidField;
            }
            set {
                if ((this.AirValueLimiteTailPrePaidField.Equals(value) != true)) {
                    this.AirValueLimiteTailPrePaidField = value;
                    this.RaisePropertyChanged("AirValueLimiteTailPrePaid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ApexCODIntraStateValLimit {
            get {
                return this.ApexCODIntraStateValLimitField;
            }
            set {
                if ((this.ApexCODIntraStateValLimitField.Equals(value) != true)) {
                    this.ApexCODIntraStateValLimitField = value;
                    this.RaisePropertyChanged("ApexCODIntraStateValLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexDODServiceInbound {
            get {
                return this.ApexDODServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexDODServiceInboundField, value) != true)) {
                    this.ApexDODServiceInboundField = value;
                    this.RaisePropertyChanged("ApexDODServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexDODServiceOutbound {
            get {
                return this.ApexDODServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexDODServiceOutboundField, value) != true)) {
                    this.ApexDODServiceOutboundField = value;
                    this.RaisePropertyChanged("ApexDODServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexEDLAddDays {
            get {
                return this.ApexEDLAddDaysField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexEDLAddDaysField, value) != true)) {
                    this.ApexEDLAddDaysField = value;
                    this.RaisePropertyChanged("ApexEDLAddDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexEDLDist {
            get {
                return this.ApexEDLDistField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexEDLDistField, value) != true)) {
                    this.ApexEDLDistField = value;
                    this.RaisePropertyChanged("ApexEDLDist");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexETailTDD10Inbound {
            get {
                return this.ApexETailTDD10InboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexETailTDD10InboundField, value) != true)) {
                    this.ApexETailTDD10InboundField = value;
                    this.RaisePropertyChanged("ApexETailTDD10Inbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexETailTDD10Outbound {
            get {
                return this.ApexETailTDD10OutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexETailTDD10OutboundField, value) != true)) {
                    this.ApexETailTDD10OutboundField = value;
                    this.RaisePropertyChanged("ApexETailTDD10Outbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexETailTDD12Inbound {
            get {
                return this.ApexETailTDD12InboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexETailTDD12InboundField, value) != true)) {
                    this.ApexETailTDD12InboundField = value;
                    this.RaisePropertyChanged("ApexETailTDD12Inbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexETailTDD12Outbound {
            get {
                return this.ApexETailTDD12OutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexETailTDD12OutboundField, value) != true)) {
                    this.ApexETailTDD12OutboundField = value;
                    this.RaisePropertyChanged("ApexETailTDD12Outbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexEconomyInbound {
            get {
                return this.ApexEconomyInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexEconomyInboundField, value) != true)) {
                    this.ApexEconomyInboundField = value;
                    this.RaisePropertyChanged("ApexEconomyInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexEconomyOutbound {
            get {
                return this.ApexEconomyOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexEconomyOutboundField, value) != true)) {
                    this.ApexEconomyOutboundField = value;
                    this.RaisePropertyChanged("ApexEconomyOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexEtailRVP {
            get {
                return this.ApexEtailRVPField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexEtailRVPField, value) != true)) {
                    this.ApexEtailRVPField = value;
                    this.RaisePropertyChanged("ApexEtailRVP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexFODServiceInbound {
            get {
                return this.ApexFODServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexFODServiceInboundField, value) != true)) {
                    this.ApexFODServiceInboundField = value;
                    this.RaisePropertyChanged("ApexFODServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexFODServiceOutbound {
            get {
                return this.ApexFODServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexFODServiceOutboundField, value) != true)) {
                    this.ApexFODServiceOutboundField = value;
                    this.RaisePropertyChanged("ApexFODServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexInbound {
            get {
                return this.ApexInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexInboundField, value) != true)) {
                    this.ApexInboundField = value;
                    this.RaisePropertyChanged("ApexInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexOutbound {
            get {
                return this.ApexOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexOutboundField, value) != true)) {
                    this.ApexOutboundField = value;
                    this.RaisePropertyChanged("ApexOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ApexPrepaidIntraStateValLimit {
            get {
                return this.ApexPrepaidIntraStateValLimitField;
            }
            set {
                if ((this.ApexPrepaidIntraStateValLimitField.Equals(value) != true)) {
                    this.ApexPrepaidIntraStateValLimitField = value;
                    this.RaisePropertyChanged("ApexPrepaidIntraStateValLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexTDD {
            get {
                return this.ApexTDDField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexTDDField, value) != true)) {
                    this.ApexTDDField = value;
                    this.RaisePropertyChanged("ApexTDD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApexZone {
            get {
                return this.ApexZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ApexZoneField, value) != true)) {
                    this.ApexZoneField = value;
                    this.RaisePropertyChanged("ApexZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AreaCode {
            get {
                return this.AreaCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.AreaCodeField, value) != true)) {
                    this.AreaCodeField = value;
                    this.RaisePropertyChanged("AreaCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.LocationFinder.Holiday[] BlueDartHolidays {
            get {
                return this.BlueDartHolidaysField;
            }
            set {
                if ((object.ReferenceEquals(this.BlueDartHolidaysField, value) != true)) {
                    this.BlueDartHolidaysField = value;
                    this.RaisePropertyChanged("BlueDartHolidays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CCServiceInbound {
            get {
                return this.CCServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.CCServiceInboundField, value) != true)) {
                    this.CCServiceInboundField = value;
                    this.RaisePropertyChanged("CCServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CCServiceOutbound {
            get {
                return this.CCServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.CCServiceOutboundField, value) != true)) {
                    this.CCServiceOutboundField = value;
                    this.RaisePropertyChanged("CCServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CityDescription {
            get {
                return this.CityDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CityDescriptionField, value) != true)) {
                    this.CityDescriptionField = value;
                    this.RaisePropertyChanged("CityDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPCODServiceInbound {
            get {
                return this.DPCODServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DPCODServiceInboundField, value) != true)) {
                    this.DPCODServiceInboundField = value;
                    this.RaisePropertyChanged("DPCODServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPCODServiceOutbound {
            get {
                return this.DPCODServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DPCODServiceOutboundField, value) != true)) {
                    this.DPCODServiceOutboundField = value;
                    this.RaisePropertyChanged("DPCODServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double DPDutsValueLimit {
            get {
                return this.DPDutsValueLimitField;
            }
            set {
                if ((this.DPDutsValueLimitField.Equals(value) != true)) {
                    this.DPDutsValueLimitField = value;
                    this.RaisePropertyChanged("DPDutsValueLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPNewZone {
            get {
                return this.DPNewZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.DPNewZoneField, value) != true)) {
                    this.DPNewZoneField = value;
                    this.RaisePropertyChanged("DPNewZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPTDD10Inbound {
            get {
                return this.DPTDD10InboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DPTDD10InboundField, value) != true)) {
                    this.DPTDD10InboundField = value;
                    this.RaisePropertyChanged("DPTDD10Inbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPTDD10Outbound {
            get {
                return this.DPTDD10OutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DPTDD10OutboundField, value) != true)) {
                    this.DPTDD10OutboundField = value;
                    this.RaisePropertyChanged("DPTDD10Outbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPTDD12Inbound {
            get {
                return this.DPTDD12InboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DPTDD12InboundField, value) != true)) {
                    this.DPTDD12InboundField = value;
                    this.RaisePropertyChanged("DPTDD12Inbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPTDD12Outbound {
            get {
                return this.DPTDD12OutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DPTDD12OutboundField, value) != true)) {
                    this.DPTDD12OutboundField = value;
                    this.RaisePropertyChanged("DPTDD12Outbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DPZone {
            get {
                return this.DPZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.DPZoneField, value) != true)) {
                    this.DPZoneField = value;
                    this.RaisePropertyChanged("DPZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DSPServiceInbound {
            get {
                return this.DSPServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DSPServiceInboundField, value) != true)) {
                    this.DSPServiceInboundField = value;
                    this.RaisePropertyChanged("DSPServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DSPServiceOutbound {
            get {
                return this.DSPServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DSPServiceOutboundField, value) != true)) {
                    this.DSPServiceOutboundField = value;
                    this.RaisePropertyChanged("DSPServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DartPlusRVP {
            get {
                return this.DartPlusRVPField;
            }
            set {
                if ((object.ReferenceEquals(this.DartPlusRVPField, value) != true)) {
                    this.DartPlusRVPField = value;
                    this.RaisePropertyChanged("DartPlusRVP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomesticPriorityInbound {
            get {
                return this.DomesticPriorityInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DomesticPriorityInboundField, value) != true)) {
                    this.DomesticPriorityInboundField = value;
                    this.RaisePropertyChanged("DomesticPriorityInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomesticPriorityOutbound {
            get {
                return this.DomesticPriorityOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.DomesticPriorityOutboundField, value) != true)) {
                    this.DomesticPriorityOutboundField = value;
                    this.RaisePropertyChanged("DomesticPriorityOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomesticPriorityTDD {
            get {
                return this.DomesticPriorityTDDField;
            }
            set {
                if ((object.ReferenceEquals(this.DomesticPriorityTDDField, value) != true)) {
                    this.DomesticPriorityTDDField = value;
                    this.RaisePropertyChanged("DomesticPriorityTDD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ECOMZone {
            get {
                return this.ECOMZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ECOMZoneField, value) != true)) {
                    this.ECOMZoneField = value;
                    this.RaisePropertyChanged("ECOMZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EDLAddDays {
            get {
                return this.EDLAddDaysField;
            }
            set {
                if ((object.ReferenceEquals(this.EDLAddDaysField, value) != true)) {
                    this.EDLAddDaysField = value;
                    this.RaisePropertyChanged("EDLAddDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EDLDist {
            get {
                return this.EDLDistField;
            }
            set {
                if ((object.ReferenceEquals(this.EDLDistField, value) != true)) {
                    this.EDLDistField = value;
                    this.RaisePropertyChanged("EDLDist");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EDLProduct {
            get {
                return this.EDLProductField;
            }
            set {
                if ((object.ReferenceEquals(this.EDLProductField, value) != true)) {
                    this.EDLProductField = value;
                    this.RaisePropertyChanged("EDLProduct");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Embargo {
            get {
                return this.EmbargoField;
            }
            set {
                if ((object.ReferenceEquals(this.EmbargoField, value) != true)) {
                    this.EmbargoField = value;
                    this.RaisePropertyChanged("Embargo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExchangeService {
            get {
                return this.ExchangeServiceField;
            }
            set {
                if ((object.ReferenceEquals(this.ExchangeServiceField, value) != true)) {
                    this.ExchangeServiceField = value;
                    this.RaisePropertyChanged("ExchangeService");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundDODServiceInbound {
            get {
                return this.GroundDODServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundDODServiceInboundField, value) != true)) {
                    this.GroundDODServiceInboundField = value;
                    this.RaisePropertyChanged("GroundDODServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundDODServiceOutbound {
            get {
                return this.GroundDODServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundDODServiceOutboundField, value) != true)) {
                    this.GroundDODServiceOutboundField = value;
                    this.RaisePropertyChanged("GroundDODServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundEDLAddDays {
            get {
                return this.GroundEDLAddDaysField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundEDLAddDaysField, value) != true)) {
                    this.GroundEDLAddDaysField = value;
                    this.RaisePropertyChanged("GroundEDLAddDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundEDLDist {
            get {
                return this.GroundEDLDistField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundEDLDistField, value) != true)) {
                    this.GroundEDLDistField = value;
                    this.RaisePropertyChanged("GroundEDLDist");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundFODServiceInbound {
            get {
                return this.GroundFODServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundFODServiceInboundField, value) != true)) {
                    this.GroundFODServiceInboundField = value;
                    this.RaisePropertyChanged("GroundFODServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundFODServiceOutbound {
            get {
                return this.GroundFODServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundFODServiceOutboundField, value) != true)) {
                    this.GroundFODServiceOutboundField = value;
                    this.RaisePropertyChanged("GroundFODServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundInbound {
            get {
                return this.GroundInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundInboundField, value) != true)) {
                    this.GroundInboundField = value;
                    this.RaisePropertyChanged("GroundInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundOutbound {
            get {
                return this.GroundOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundOutboundField, value) != true)) {
                    this.GroundOutboundField = value;
                    this.RaisePropertyChanged("GroundOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundRVP {
            get {
                return this.GroundRVPField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundRVPField, value) != true)) {
                    this.GroundRVPField = value;
                    this.RaisePropertyChanged("GroundRVP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double GroundValueLimit {
            get {
                return this.GroundValueLimitField;
            }
            set {
                if ((this.GroundValueLimitField.Equals(value) != true)) {
                    this.GroundValueLimitField = value;
                    this.RaisePropertyChanged("GroundValueLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double GroundValueLimiteTailPrePaid {
            get {
                return this.GroundValueLimiteTailPrePaidField;
            }
            set {
                if ((this.GroundValueLimiteTailPrePaidField.Equals(value) != true)) {
                    this.GroundValueLimiteTailPrePaidField = value;
                    this.RaisePropertyChanged("GroundValueLimiteTailPrePaid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroundZone {
            get {
                return this.GroundZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.GroundZoneField, value) != true)) {
                    this.GroundZoneField = value;
                    this.RaisePropertyChanged("GroundZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsError {
            get {
                return this.IsErrorField;
            }
            set {
                if ((this.IsErrorField.Equals(value) != true)) {
                    this.IsErrorField = value;
                    this.RaisePropertyChanged("IsError");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PinCode {
            get {
                return this.PinCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PinCodeField, value) != true)) {
                    this.PinCodeField = value;
                    this.RaisePropertyChanged("PinCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PincodeDescription {
            get {
                return this.PincodeDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.PincodeDescriptionField, value) != true)) {
                    this.PincodeDescriptionField = value;
                    this.RaisePropertyChanged("PincodeDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RVPEmbargo {
            get {
                return this.RVPEmbargoField;
            }
            set {
                if ((object.ReferenceEquals(this.RVPEmbargoField, value) != true)) {
                    this.RVPEmbargoField = value;
                    this.RaisePropertyChanged("RVPEmbargo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Region {
            get {
                return this.RegionField;
            }
            set {
                if ((object.ReferenceEquals(this.RegionField, value) != true)) {
                    this.RegionField = value;
                    this.RaisePropertyChanged("Region");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RemoteApex {
            get {
                return this.RemoteApexField;
            }
            set {
                if ((object.ReferenceEquals(this.RemoteApexField, value) != true)) {
                    this.RemoteApexField = value;
                    this.RaisePropertyChanged("RemoteApex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RemoteGround {
            get {
                return this.RemoteGroundField;
            }
            set {
                if ((object.ReferenceEquals(this.RemoteGroundField, value) != true)) {
                    this.RemoteGroundField = value;
                    this.RaisePropertyChanged("RemoteGround");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServiceCenterCode {
            get {
                return this.ServiceCenterCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ServiceCenterCodeField, value) != true)) {
                    this.ServiceCenterCodeField = value;
                    this.RaisePropertyChanged("ServiceCenterCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string State {
            get {
                return this.StateField;
            }
            set {
                if ((object.ReferenceEquals(this.StateField, value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TCLDriveWayZone {
            get {
                return this.TCLDriveWayZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.TCLDriveWayZoneField, value) != true)) {
                    this.TCLDriveWayZoneField = value;
                    this.RaisePropertyChanged("TCLDriveWayZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TCLServiceInbound {
            get {
                return this.TCLServiceInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.TCLServiceInboundField, value) != true)) {
                    this.TCLServiceInboundField = value;
                    this.RaisePropertyChanged("TCLServiceInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TCLServiceOutbound {
            get {
                return this.TCLServiceOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.TCLServiceOutboundField, value) != true)) {
                    this.TCLServiceOutboundField = value;
                    this.RaisePropertyChanged("TCLServiceOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailCODAirInbound {
            get {
                return this.eTailCODAirInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailCODAirInboundField, value) != true)) {
                    this.eTailCODAirInboundField = value;
                    this.RaisePropertyChanged("eTailCODAirInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailCODAirOutbound {
            get {
                return this.eTailCODAirOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailCODAirOutboundField, value) != true)) {
                    this.eTailCODAirOutboundField = value;
                    this.RaisePropertyChanged("eTailCODAirOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailCODGroundInbound {
            get {
                return this.eTailCODGroundInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailCODGroundInboundField, value) != true)) {
                    this.eTailCODGroundInboundField = value;
                    this.RaisePropertyChanged("eTailCODGroundInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailCODGroundOutbound {
            get {
                return this.eTailCODGroundOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailCODGroundOutboundField, value) != true)) {
                    this.eTailCODGroundOutboundField = value;
                    this.RaisePropertyChanged("eTailCODGroundOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailExpressCODAirInbound {
            get {
                return this.eTailExpressCODAirInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailExpressCODAirInboundField, value) != true)) {
                    this.eTailExpressCODAirInboundField = value;
                    this.RaisePropertyChanged("eTailExpressCODAirInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailExpressCODAirOutbound {
            get {
                return this.eTailExpressCODAirOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailExpressCODAirOutboundField, value) != true)) {
                    this.eTailExpressCODAirOutboundField = value;
                    this.RaisePropertyChanged("eTailExpressCODAirOutbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailExpressPrePaidAirInbound {
            get {
                return this.eTailExpressPrePaidAirInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailExpressPrePaidAirInboundField, value) != true)) {
                    this.eTailExpressPrePaidAirInboundField = value;
                    this.RaisePropertyChanged("eTailExpressPrePaidAirInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailExpressPrePaidAirOutound {
            get {
                return this.eTailExpressPrePaidAirOutoundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailExpressPrePaidAirOutoundField, value) != true)) {
                    this.eTailExpressPrePaidAirOutoundField = value;
                    this.RaisePropertyChanged("eTailExpressPrePaidAirOutound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailPrePaidAirInbound {
            get {
                return this.eTailPrePaidAirInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailPrePaidAirInboundField, value) != true)) {
                    this.eTailPrePaidAirInboundField = value;
                    this.RaisePropertyChanged("eTailPrePaidAirInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailPrePaidAirOutound {
            get {
                return this.eTailPrePaidAirOutoundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailPrePaidAirOutoundField, value) != true)) {
                    this.eTailPrePaidAirOutoundField = value;
                    this.RaisePropertyChanged("eTailPrePaidAirOutound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailPrePaidGroundInbound {
            get {
                return this.eTailPrePaidGroundInboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailPrePaidGroundInboundField, value) != true)) {
                    this.eTailPrePaidGroundInboundField = value;
                    this.RaisePropertyChanged("eTailPrePaidGroundInbound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string eTailPrePaidGroundOutbound {
            get {
                return this.eTailPrePaidGroundOutboundField;
            }
            set {
                if ((object.ReferenceEquals(this.eTailPrePaidGroundOutboundField, value) != true)) {
                    this.eTailPrePaidGroundOutboundField = value;
                    this.RaisePropertyChanged("eTailPrePaidGroundOutbound");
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
