namespace WebService.WayBillGeneration {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Services", Namespace="http://schemas.datacontract.org/2004/07/SAPI.Entities.WayBillGeneration")]
    [System.SerializableAttribute()]
    public class Services : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AWBNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ActualWeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdditionalDeclarationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AuthorizedDealerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankAccountNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToAddressLine1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToCityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToCompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToContactNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToCountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToCountryNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToFederalTaxIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToPhoneNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToPostcodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillToSuburbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingReference1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingReference2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CessChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CollectableAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.CommodityDetail CommodityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditReferenceNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditReferenceNo2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditReferenceNo3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencyCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CustomerEDDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double DeclaredValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DeferredDeliveryDaysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeliveryTimeSlotField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.Dimension[] DimensionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.DynamicQCDetails[] DynamicQCDetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ECCNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EsellerPlatformNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExchangeWaybillNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExportImportCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExportReasonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterAddressLine1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterAddressLine2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterAddressLine3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterBusinessPartyTypeCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterCityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterCompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterCountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterCountryNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterDivisionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterDivisionCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterFaxNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterMobilePhoneNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterPersonNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterPhoneNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterPostalCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterRegistrationNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterRegistrationNumberIssuerCountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterRegistrationNumberTypeCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExporterSuiteDepartmentNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FavouringNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ForwardAWBNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ForwardLogisticCompNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double FreightChargeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GovNongovTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IncotermCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double InsuranceAmountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InsurancePaidByField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double InsurenceChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCargoShipmentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IsChequeDDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCommercialShipmentField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDedicatedDeliveryNetworkField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDutyTaxPaidByShipperField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IsEcomUserField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsForcePickupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsIntlEcomCSBUserField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsPartialPickupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsReversePickupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ItemCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MarketplaceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MarketplaceURLField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NFEIFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotificationMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.OTPBasedDelivery OTPBasedDeliveryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OTPCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficecutofftimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrderURLField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PDFOutputNotRequiredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] PDFPrintContentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PackTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParcelShopCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PayableAtField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double PayerGSTVATField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime PickupDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PickupModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PickupTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PickupTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PieceCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime PreferredDeliveryDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PreferredPickupTimeSlotField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.PrinterLableSize PrinterLableSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductFeatureField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.ProductType ProductTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RegisterPickupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ReverseChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SignatureNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SignatureTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SpecialInstructionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubProductCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SupplyOfIGSTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SupplyOfwoIGSTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TermsOfTradeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double TotalCashPaytoCustomerField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double Total_IGST_PaidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.ItemImage[] itemImgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebService.WayBillGeneration.ItemDetails[] itemdtlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int noOfDCGivenField;
        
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
        public string AWBNo {
            get {
                return this.AWBNoField;
            }
            set {
                if ((object.ReferenceEquals(this.AWBNoField, value) != true)) {
                    this.AWBNoField = value;
                    this.RaisePropertyChanged("AWBNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ActualWeight {
            get {
                return this.ActualWeightField;
            }
            set {
                if ((this.ActualWeightField.Equals(value) != true)) {
                    this.ActualWeightField = value;
                    this.RaisePropertyChanged("ActualWeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalDeclaration {
            get {
                return this.AdditionalDeclarationField;
            }
            set {
                if ((object.ReferenceEquals(this.AdditionalDeclarationField, value) != true)) {
                    this.AdditionalDeclarationField = value;
                    this.RaisePropertyChanged("AdditionalDeclaration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuthorizedDealerCode {
            get {
                return this.AuthorizedDealerCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthorizedDealerCodeField, value) != true)) {
                    this.AuthorizedDealerCodeField = value;
                    this.RaisePropertyChanged("AuthorizedDealerCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BankAccountNumber {
            get {
                return this.BankAccountNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.BankAccountNumberField, value) != true)) {
                    this.BankAccountNumberField = value;
                    this.RaisePropertyChanged("BankAccountNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToAddressLine1 {
            get {
                return this.BillToAddressLine1Field;
            }
            set {
                if ((object.ReferenceEquals(this.BillToAddressLine1Field, value) != true)) {
                    this.BillToAddressLine1Field = value;
                    this.RaisePropertyChanged("BillToAddressLine1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToCity {
            get {
                return this.BillToCityField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToCityField, value) != true)) {
                    this.BillToCityField = value;
                    this.RaisePropertyChanged("BillToCity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToCompanyName {
            get {
                return this.BillToCompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToCompanyNameField, value) != true)) {
                    this.BillToCompanyNameField = value;
                    this.RaisePropertyChanged("BillToCompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToContactName {
            get {
                return this.BillToContactNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToContactNameField, value) != true)) {
                    this.BillToContactNameField = value;
                    this.RaisePropertyChanged("BillToContactName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToCountryCode {
            get {
                return this.BillToCountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToCountryCodeField, value) != true)) {
                    this.BillToCountryCodeField = value;
                    this.RaisePropertyChanged("BillToCountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToCountryName {
            get {
                return this.BillToCountryNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToCountryNameField, value) != true)) {
                    this.BillToCountryNameField = value;
                    this.RaisePropertyChanged("BillToCountryName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToFederalTaxID {
            get {
                return this.BillToFederalTaxIDField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToFederalTaxIDField, value) != true)) {
                    this.BillToFederalTaxIDField = value;
                    this.RaisePropertyChanged("BillToFederalTaxID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToPhoneNumber {
            get {
                return this.BillToPhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToPhoneNumberField, value) != true)) {
                    this.BillToPhoneNumberField = value;
                    this.RaisePropertyChanged("BillToPhoneNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToPostcode {
            get {
                return this.BillToPostcodeField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToPostcodeField, value) != true)) {
                    this.BillToPostcodeField = value;
                    this.RaisePropertyChanged("BillToPostcode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToState {
            get {
                return this.BillToStateField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToStateField, value) != true)) {
                    this.BillToStateField = value;
                    this.RaisePropertyChanged("BillToState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillToSuburb {
            get {
                return this.BillToSuburbField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToSuburbField, value) != true)) {
                    this.BillToSuburbField = value;
                    this.RaisePropertyChanged("BillToSuburb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillingReference1 {
            get {
                return this.BillingReference1Field;
            }
            set {
                if ((object.ReferenceEquals(this.BillingReference1Field, value) != true)) {
                    this.BillingReference1Field = value;
                    this.RaisePropertyChanged("BillingReference1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillingReference2 {
            get {
                return this.BillingReference2Field;
            }
            set {
                if ((object.ReferenceEquals(this.BillingReference2Field, value) != true)) {
                    this.BillingReference2Field = value;
                    this.RaisePropertyChanged("BillingReference2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double CessCharge {
            get {
                return this.CessChargeField;
            }
            set {
                if ((this.CessChargeField.Equals(value) != true)) {
                    this.CessChargeField = value;
                    this.RaisePropertyChanged("CessCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double CollectableAmount {
            get {
                return this.CollectableAmountField;
            }
            set {
                if ((this.CollectableAmountField.Equals(value) != true)) {
                    this.CollectableAmountField = value;
                    this.RaisePropertyChanged("CollectableAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.CommodityDetail Commodity {
            get {
                return this.CommodityField;
            }
            set {
                if ((object.ReferenceEquals(this.CommodityField, value) != true)) {
                    this.CommodityField = value;
                    this.RaisePropertyChanged("Commodity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreditReferenceNo {
            get {
                return this.CreditReferenceNoField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditReferenceNoField, value) != true)) {
                    this.CreditReferenceNoField = value;
                    this.RaisePropertyChanged("CreditReferenceNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreditReferenceNo2 {
            get {
                return this.CreditReferenceNo2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CreditReferenceNo2Field, value) != true)) {
                    this.CreditReferenceNo2Field = value;
                    this.RaisePropertyChanged("CreditReferenceNo2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreditReferenceNo3 {
            get {
                return this.CreditReferenceNo3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CreditReferenceNo3Field, value) != true)) {
                    this.CreditReferenceNo3Field = value;
                    this.RaisePropertyChanged("CreditReferenceNo3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrencyCodeField, value) != true)) {
                    this.CurrencyCodeField = value;
                    this.RaisePropertyChanged("CurrencyCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CustomerEDD {
            get {
                return this.CustomerEDDField;
            }
            set {
                if ((this.CustomerEDDField.Equals(value) != true)) {
                    this.CustomerEDDField = value;
                    this.RaisePropertyChanged("CustomerEDD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double DeclaredValue {
            get {
                return this.DeclaredValueField;
            }
            set {
                if ((this.DeclaredValueField.Equals(value) != true)) {
                    this.DeclaredValueField = value;
                    this.RaisePropertyChanged("DeclaredValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeferredDeliveryDays {
            get {
                return this.DeferredDeliveryDaysField;
            }
            set {
                if ((this.DeferredDeliveryDaysField.Equals(value) != true)) {
                    this.DeferredDeliveryDaysField = value;
                    this.RaisePropertyChanged("DeferredDeliveryDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryTimeSlot {
            get {
                return this.DeliveryTimeSlotField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryTimeSlotField, value) != true)) {
                    this.DeliveryTimeSlotField = value;
                    this.RaisePropertyChanged("DeliveryTimeSlot");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.Dimension[] Dimensions {
            get {
                return this.DimensionsField;
            }
            set {
                if ((object.ReferenceEquals(this.DimensionsField, value) != true)) {
                    this.DimensionsField = value;
                    this.RaisePropertyChanged("Dimensions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.DynamicQCDetails[] DynamicQCDetails {
            get {
                return this.DynamicQCDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.DynamicQCDetailsField, value) != true)) {
                    this.DynamicQCDetailsField = value;
                    this.RaisePropertyChanged("DynamicQCDetails");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ECCN {
            get {
                return this.ECCNField;
            }
            set {
                if ((object.ReferenceEquals(this.ECCNField, value) != true)) {
                    this.ECCNField = value;
                    this.RaisePropertyChanged("ECCN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EsellerPlatformName {
            get {
                return this.EsellerPlatformNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EsellerPlatformNameField, value) != true)) {
                    this.EsellerPlatformNameField = value;
                    this.RaisePropertyChanged("EsellerPlatformName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExchangeWaybillNo {
            get {
                return this.ExchangeWaybillNoField;
            }
            set {
                if ((object.ReferenceEquals(this.ExchangeWaybillNoField, value) != true)) {
                    this.ExchangeWaybillNoField = value;
                    this.RaisePropertyChanged("ExchangeWaybillNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExportImportCode {
            get {
                return this.ExportImportCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExportImportCodeField, value) != true)) {
                    this.ExportImportCodeField = value;
                    this.RaisePropertyChanged("ExportImportCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExportReason {
            get {
                return this.ExportReasonField;
            }
            set {
                if ((object.ReferenceEquals(this.ExportReasonField, value) != true)) {
                    this.ExportReasonField = value;
                    this.RaisePropertyChanged("ExportReason");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterAddressLine1 {
            get {
                return this.ExporterAddressLine1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterAddressLine1Field, value) != true)) {
                    this.ExporterAddressLine1Field = value;
                    this.RaisePropertyChanged("ExporterAddressLine1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterAddressLine2 {
            get {
                return this.ExporterAddressLine2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterAddressLine2Field, value) != true)) {
                    this.ExporterAddressLine2Field = value;
                    this.RaisePropertyChanged("ExporterAddressLine2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterAddressLine3 {
            get {
                return this.ExporterAddressLine3Field;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterAddressLine3Field, value) != true)) {
                    this.ExporterAddressLine3Field = value;
                    this.RaisePropertyChanged("ExporterAddressLine3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterBusinessPartyTypeCode {
            get {
                return this.ExporterBusinessPartyTypeCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterBusinessPartyTypeCodeField, value) != true)) {
                    this.ExporterBusinessPartyTypeCodeField = value;
                    this.RaisePropertyChanged("ExporterBusinessPartyTypeCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterCity {
            get {
                return this.ExporterCityField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterCityField, value) != true)) {
                    this.ExporterCityField = value;
                    this.RaisePropertyChanged("ExporterCity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterCompanyName {
            get {
                return this.ExporterCompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterCompanyNameField, value) != true)) {
                    this.ExporterCompanyNameField = value;
                    this.RaisePropertyChanged("ExporterCompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterCountryCode {
            get {
                return this.ExporterCountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterCountryCodeField, value) != true)) {
                    this.ExporterCountryCodeField = value;
                    this.RaisePropertyChanged("ExporterCountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterCountryName {
            get {
                return this.ExporterCountryNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterCountryNameField, value) != true)) {
                    this.ExporterCountryNameField = value;
                    this.RaisePropertyChanged("ExporterCountryName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterDivision {
            get {
                return this.ExporterDivisionField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterDivisionField, value) != true)) {
                    this.ExporterDivisionField = value;
                    this.RaisePropertyChanged("ExporterDivision");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterDivisionCode {
            get {
                return this.ExporterDivisionCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterDivisionCodeField, value) != true)) {
                    this.ExporterDivisionCodeField = value;
                    this.RaisePropertyChanged("ExporterDivisionCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterEmail {
            get {
                return this.ExporterEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterEmailField, value) != true)) {
                    this.ExporterEmailField = value;
                    this.RaisePropertyChanged("ExporterEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterFaxNumber {
            get {
                return this.ExporterFaxNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterFaxNumberField, value) != true)) {
                    this.ExporterFaxNumberField = value;
                    this.RaisePropertyChanged("ExporterFaxNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterMobilePhoneNumber {
            get {
                return this.ExporterMobilePhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterMobilePhoneNumberField, value) != true)) {
                    this.ExporterMobilePhoneNumberField = value;
                    this.RaisePropertyChanged("ExporterMobilePhoneNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterPersonName {
            get {
                return this.ExporterPersonNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterPersonNameField, value) != true)) {
                    this.ExporterPersonNameField = value;
                    this.RaisePropertyChanged("ExporterPersonName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterPhoneNumber {
            get {
                return this.ExporterPhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterPhoneNumberField, value) != true)) {
                    this.ExporterPhoneNumberField = value;
                    this.RaisePropertyChanged("ExporterPhoneNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterPostalCode {
            get {
                return this.ExporterPostalCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterPostalCodeField, value) != true)) {
                    this.ExporterPostalCodeField = value;
                    this.RaisePropertyChanged("ExporterPostalCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterRegistrationNumber {
            get {
                return this.ExporterRegistrationNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterRegistrationNumberField, value) != true)) {
                    this.ExporterRegistrationNumberField = value;
                    this.RaisePropertyChanged("ExporterRegistrationNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterRegistrationNumberIssuerCountryCode {
            get {
                return this.ExporterRegistrationNumberIssuerCountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterRegistrationNumberIssuerCountryCodeField, value) != true)) {
                    this.ExporterRegistrationNumberIssuerCountryCodeField = value;
                    this.RaisePropertyChanged("ExporterRegistrationNumberIssuerCountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterRegistrationNumberTypeCode {
            get {
                return this.ExporterRegistrationNumberTypeCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterRegistrationNumberTypeCodeField, value) != true)) {
                    this.ExporterRegistrationNumberTypeCodeField = value;
                    this.RaisePropertyChanged("ExporterRegistrationNumberTypeCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExporterSuiteDepartmentName {
            get {
                return this.ExporterSuiteDepartmentNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ExporterSuiteDepartmentNameField, value) != true)) {
                    this.ExporterSuiteDepartmentNameField = value;
                    this.RaisePropertyChanged("ExporterSuiteDepartmentName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FavouringName {
            get {
                return this.FavouringNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FavouringNameField, value) != true)) {
                    this.FavouringNameField = value;
                    this.RaisePropertyChanged("FavouringName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ForwardAWBNo {
            get {
                return this.ForwardAWBNoField;
            }
            set {
                if ((object.ReferenceEquals(this.ForwardAWBNoField, value) != true)) {
                    this.ForwardAWBNoField = value;
                    this.RaisePropertyChanged("ForwardAWBNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ForwardLogisticCompName {
            get {
                return this.ForwardLogisticCompNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ForwardLogisticCompNameField, value) != true)) {
                    this.ForwardLogisticCompNameField = value;
                    this.RaisePropertyChanged("ForwardLogisticCompName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double FreightCharge {
            get {
                return this.FreightChargeField;
            }
            set {
                if ((this.FreightChargeField.Equals(value) != true)) {
                    this.FreightChargeField = value;
                    this.RaisePropertyChanged("FreightCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GovNongovType {
            get {
                return this.GovNongovTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.GovNongovTypeField, value) != true)) {
                    this.GovNongovTypeField = value;
                    this.RaisePropertyChanged("GovNongovType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IncotermCode {
            get {
                return this.IncotermCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.IncotermCodeField, value) != true)) {
                    this.IncotermCodeField = value;
                    this.RaisePropertyChanged("IncotermCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double InsuranceAmount {
            get {
                return this.InsuranceAmountField;
            }
            set {
                if ((this.InsuranceAmountField.Equals(value) != true)) {
                    this.InsuranceAmountField = value;
                    this.RaisePropertyChanged("InsuranceAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InsurancePaidBy {
            get {
                return this.InsurancePaidByField;
            }
            set {
                if ((object.ReferenceEquals(this.InsurancePaidByField, value) != true)) {
                    this.InsurancePaidByField = value;
                    this.RaisePropertyChanged("InsurancePaidBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double InsurenceCharge {
            get {
                return this.InsurenceChargeField;
            }
            set {
                if ((this.InsurenceChargeField.Equals(value) != true)) {
                    this.InsurenceChargeField = value;
                    this.RaisePropertyChanged("InsurenceCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceNo {
            get {
                return this.InvoiceNoField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceNoField, value) != true)) {
                    this.InvoiceNoField = value;
                    this.RaisePropertyChanged("InvoiceNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCargoShipment {
            get {
                return this.IsCargoShipmentField;
            }
            set {
                if ((this.IsCargoShipmentField.Equals(value) != true)) {
                    this.IsCargoShipmentField = value;
                    this.RaisePropertyChanged("IsCargoShipment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsChequeDD {
            get {
                return this.IsChequeDDField;
            }
            set {
                if ((object.ReferenceEquals(this.IsChequeDDField, value) != true)) {
                    this.IsChequeDDField = value;
                    this.RaisePropertyChanged("IsChequeDD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCommercialShipment {
            get {
                return this.IsCommercialShipmentField;
            }
            set {
                if ((this.IsCommercialShipmentField.Equals(value) != true)) {
                    this.IsCommercialShipmentField = value;
                    this.RaisePropertyChanged("IsCommercialShipment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDedicatedDeliveryNetwork {
            get {
                return this.IsDedicatedDeliveryNetworkField;
            }
            set {
                if ((this.IsDedicatedDeliveryNetworkField.Equals(value) != true)) {
                    this.IsDedicatedDeliveryNetworkField = value;
                    this.RaisePropertyChanged("IsDedicatedDeliveryNetwork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDutyTaxPaidByShipper {
            get {
                return this.IsDutyTaxPaidByShipperField;
            }
            set {
                if ((this.IsDutyTaxPaidByShipperField.Equals(value) != true)) {
                    this.IsDutyTaxPaidByShipperField = value;
                    this.RaisePropertyChanged("IsDutyTaxPaidByShipper");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsEcomUser {
            get {
                return this.IsEcomUserField;
            }
            set {
                if ((object.ReferenceEquals(this.IsEcomUserField, value) != true)) {
                    this.IsEcomUserField = value;
                    this.RaisePropertyChanged("IsEcomUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsForcePickup {
            get {
                return this.IsForcePickupField;
            }
            set {
                if ((this.IsForcePickupField.Equals(value) != true)) {
                    this.IsForcePickupField = value;
                    this.RaisePropertyChanged("IsForcePickup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsIntlEcomCSBUser {
            get {
                return this.IsIntlEcomCSBUserField;
            }
            set {
                if ((this.IsIntlEcomCSBUserField.Equals(value) != true)) {
                    this.IsIntlEcomCSBUserField = value;
                    this.RaisePropertyChanged("IsIntlEcomCSBUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPartialPickup {
            get {
                return this.IsPartialPickupField;
            }
            set {
                if ((this.IsPartialPickupField.Equals(value) != true)) {
                    this.IsPartialPickupField = value;
                    this.RaisePropertyChanged("IsPartialPickup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsReversePickup {
            get {
                return this.IsReversePickupField;
            }
            set {
                if ((this.IsReversePickupField.Equals(value) != true)) {
                    this.IsReversePickupField = value;
                    this.RaisePropertyChanged("IsReversePickup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ItemCount {
            get {
                return this.ItemCountField;
            }
            set {
                if ((this.ItemCountField.Equals(value) != true)) {
                    this.ItemCountField = value;
                    this.RaisePropertyChanged("ItemCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MarketplaceName {
            get {
                return this.MarketplaceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MarketplaceNameField, value) != true)) {
                    this.MarketplaceNameField = value;
                    this.RaisePropertyChanged("MarketplaceName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MarketplaceURL {
            get {
                return this.MarketplaceURLField;
            }
            set {
                if ((object.ReferenceEquals(this.MarketplaceURLField, value) != true)) {
                    this.MarketplaceURLField = value;
                    this.RaisePropertyChanged("MarketplaceURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NFEIFlag {
            get {
                return this.NFEIFlagField;
            }
            set {
                if ((this.NFEIFlagField.Equals(value) != true)) {
                    this.NFEIFlagField = value;
                    this.RaisePropertyChanged("NFEIFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NotificationMessage {
            get {
                return this.NotificationMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.NotificationMessageField, value) != true)) {
                    this.NotificationMessageField = value;
                    this.RaisePropertyChanged("NotificationMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.OTPBasedDelivery OTPBasedDelivery {
            get {
                return this.OTPBasedDeliveryField;
            }
            set {
                if ((this.OTPBasedDeliveryField.Equals(value) != true)) {
                    this.OTPBasedDeliveryField = value;
                    this.RaisePropertyChanged("OTPBasedDelivery");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OTPCode {
            get {
                return this.OTPCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.OTPCodeField, value) != true)) {
                    this.OTPCodeField = value;
                    this.RaisePropertyChanged("OTPCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Officecutofftime {
            get {
                return this.OfficecutofftimeField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficecutofftimeField, value) != true)) {
                    this.OfficecutofftimeField = value;
                    this.RaisePropertyChanged("Officecutofftime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderURL {
            get {
                return this.OrderURLField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderURLField, value) != true)) {
                    this.OrderURLField = value;
                    this.RaisePropertyChanged("OrderURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PDFOutputNotRequired {
            get {
                return this.PDFOutputNotRequiredField;
            }
            set {
                if ((this.PDFOutputNotRequiredField.Equals(value) != true)) {
                    this.PDFOutputNotRequiredField = value;
                    this.RaisePropertyChanged("PDFOutputNotRequired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] PDFPrintContent {
            get {
                return this.PDFPrintContentField;
            }
            set {
                if ((object.ReferenceEquals(this.PDFPrintContentField, value) != true)) {
                    this.PDFPrintContentField = value;
                    this.RaisePropertyChanged("PDFPrintContent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackType {
            get {
                return this.PackTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.PackTypeField, value) != true)) {
                    this.PackTypeField = value;
                    this.RaisePropertyChanged("PackType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParcelShopCode {
            get {
                return this.ParcelShopCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ParcelShopCodeField, value) != true)) {
                    this.ParcelShopCodeField = value;
                    this.RaisePropertyChanged("ParcelShopCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PayableAt {
            get {
                return this.PayableAtField;
            }
            set {
                if ((object.ReferenceEquals(this.PayableAtField, value) != true)) {
                    this.PayableAtField = value;
                    this.RaisePropertyChanged("PayableAt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PayerGSTVAT {
            get {
                return this.PayerGSTVATField;
            }
            set {
                if ((this.PayerGSTVATField.Equals(value) != true)) {
                    this.PayerGSTVATField = value;
                    this.RaisePropertyChanged("PayerGSTVAT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PickupDate {
            get {
                return this.PickupDateField;
            }
            set {
                if ((this.PickupDateField.Equals(value) != true)) {
                    this.PickupDateField = value;
                    this.RaisePropertyChanged("PickupDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PickupMode {
            get {
                return this.PickupModeField;
            }
            set {
                if ((object.ReferenceEquals(this.PickupModeField, value) != true)) {
                    this.PickupModeField = value;
                    this.RaisePropertyChanged("PickupMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PickupTime {
            get {
                return this.PickupTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.PickupTimeField, value) != true)) {
                    this.PickupTimeField = value;
                    this.RaisePropertyChanged("PickupTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PickupType {
            get {
                return this.PickupTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.PickupTypeField, value) != true)) {
                    this.PickupTypeField = value;
                    this.RaisePropertyChanged("PickupType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PieceCount {
            get {
                return this.PieceCountField;
            }
            set {
                if ((this.PieceCountField.Equals(value) != true)) {
                    this.PieceCountField = value;
                    this.RaisePropertyChanged("PieceCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PreferredDeliveryDate {
            get {
                return this.PreferredDeliveryDateField;
            }
            set {
                if ((this.PreferredDeliveryDateField.Equals(value) != true)) {
                    this.PreferredDeliveryDateField = value;
                    this.RaisePropertyChanged("PreferredDeliveryDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PreferredPickupTimeSlot {
            get {
                return this.PreferredPickupTimeSlotField;
            }
            set {
                if ((object.ReferenceEquals(this.PreferredPickupTimeSlotField, value) != true)) {
                    this.PreferredPickupTimeSlotField = value;
                    this.RaisePropertyChanged("PreferredPickupTimeSlot");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.PrinterLableSize PrinterLableSize {
            get {
                return this.PrinterLableSizeField;
            }
            set {
                if ((this.PrinterLableSizeField.Equals(value) != true)) {
                    this.PrinterLableSizeField = value;
                    this.RaisePropertyChanged("PrinterLableSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCode {
            get {
                return this.ProductCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductCodeField, value) != true)) {
                    this.ProductCodeField = value;
                    this.RaisePropertyChanged("ProductCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductFeature {
            get {
                return this.ProductFeatureField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductFeatureField, value) != true)) {
                    this.ProductFeatureField = value;
                    this.RaisePropertyChanged("ProductFeature");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.ProductType ProductType {
            get {
                return this.ProductTypeField;
            }
            set {
                if ((this.ProductTypeField.Equals(value) != true)) {
                    this.ProductTypeField = value;
                    this.RaisePropertyChanged("ProductType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RegisterPickup {
            get {
                return this.RegisterPickupField;
            }
            set {
                if ((this.RegisterPickupField.Equals(value) != true)) {
                    this.RegisterPickupField = value;
                    this.RaisePropertyChanged("RegisterPickup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ReverseCharge {
            get {
                return this.ReverseChargeField;
            }
            set {
                if ((this.ReverseChargeField.Equals(value) != true)) {
                    this.ReverseChargeField = value;
                    this.RaisePropertyChanged("ReverseCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SignatureName {
            get {
                return this.SignatureNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SignatureNameField, value) != true)) {
                    this.SignatureNameField = value;
                    this.RaisePropertyChanged("SignatureName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SignatureTitle {
            get {
                return this.SignatureTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.SignatureTitleField, value) != true)) {
                    this.SignatureTitleField = value;
                    this.RaisePropertyChanged("SignatureTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpecialInstruction {
            get {
                return this.SpecialInstructionField;
            }
            set {
                if ((object.ReferenceEquals(this.SpecialInstructionField, value) != true)) {
                    this.SpecialInstructionField = value;
                    this.RaisePropertyChanged("SpecialInstruction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubProductCode {
            get {
                return this.SubProductCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.SubProductCodeField, value) != true)) {
                    this.SubProductCodeField = value;
                    this.RaisePropertyChanged("SubProductCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SupplyOfIGST {
            get {
                return this.SupplyOfIGSTField;
            }
            set {
                if ((object.ReferenceEquals(this.SupplyOfIGSTField, value) != true)) {
                    this.SupplyOfIGSTField = value;
                    this.RaisePropertyChanged("SupplyOfIGST");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SupplyOfwoIGST {
            get {
                return this.SupplyOfwoIGSTField;
            }
            set {
                if ((object.ReferenceEquals(this.SupplyOfwoIGSTField, value) != true)) {
                    this.SupplyOfwoIGSTField = value;
                    this.RaisePropertyChanged("SupplyOfwoIGST");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TermsOfTrade {
            get {
                return this.TermsOfTradeField;
            }
            set {
                if ((object.ReferenceEquals(this.TermsOfTradeField, value) != true)) {
                    this.TermsOfTradeField = value;
                    this.RaisePropertyChanged("TermsOfTrade");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double TotalCashPaytoCustomer {
            get {
                return this.TotalCashPaytoCustomerField;
            }
            set {
                if ((this.TotalCashPaytoCustomerField.Equals(value) != true)) {
                    this.TotalCashPaytoCustomerField = value;
                    this.RaisePropertyChanged("TotalCashPaytoCustomer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Total_IGST_Paid {
            get {
                return this.Total_IGST_PaidField;
            }
            set {
                if ((this.Total_IGST_PaidField.Equals(value) != true)) {
                    this.Total_IGST_PaidField = value;
                    this.RaisePropertyChanged("Total_IGST_Paid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.ItemImage[] itemImg {
            get {
                return this.itemImgField;
            }
            set {
                if ((object.ReferenceEquals(this.itemImgField, value) != true)) {
                    this.itemImgField = value;
                    this.RaisePropertyChanged("itemImg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebService.WayBillGeneration.ItemDetails[] itemdtl {
            get {
                return this.itemdtlField;
            }
            set {
                if ((object.ReferenceEquals(this.itemdtlField, value) != true)) {
                    this.itemdtlField = value;
                    this.RaisePropertyChanged("itemdtl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int noOfDCGiven {
            get {
                return this.noOfDCGivenField;
            }
            set {
                if ((this.noOfDCGivenField.Equals(value) != true)) {
                    this.noOfDCGivenField = value;
                    this.RaisePropertyChanged("noOfDCGiven");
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
