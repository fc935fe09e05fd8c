namespace WebService.PickupRegistration {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PickupRegistrationStatus", Namespace="http://schemas.datacontract.org/2004/07/SAPI.Entities.Enums.Pickup")]
    public enum PickupRegistrationStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Valid = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertFailure = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertSuccess = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailure = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateSuccess = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeleteFailure = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeleteSuccess = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CancelSuccess = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPickupSerialNo = 501,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidClientName = 502,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPinCode = 503,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAddress1 = 504,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAddress2 = 505,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAddress3 = 506,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPickupDays = 507,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPickupTime = 508,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPickupDoesNotExist = 509,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOfficeCloseTime = 510,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOriginAreaCode = 511,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDestAreaCode = 512,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOriginScCode = 513,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDestScCode = 514,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOriginAreaCodeNotBlank = 515,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDestAreaCodeNotBlank = 516,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegularDataTransfer = 517,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceCentreCannotBeBlank = 518,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DestinationAreaNotInternational = 519,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValueToLargeToCaculate = 520,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDataFoundException = 521,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnauthorisedServiceCentre = 522,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidLength = 523,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidContactPersonName = 524,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoCustNotBelongsToServicesCenter = 1005,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidClientCode = 1030,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoOffCreditedClient = 1031,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidClientCodeIsInvalid = 1032,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnlyRoute99Present = 1204,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPickupAlreadyExist = 1250,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPickupForClientNotExist = 1251,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPickupRouteCode = 1350,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAreaCodeNotExists = 1500,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoAraNotAdditionalLocation = 1501,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidServiceCentNotToArea = 1502,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidSCAndServiceCentNotToArea = 1503,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAreaCode = 1504,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HolidayAreaDoesNotExist = 1505,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HolidayAreaExist = 1506,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAreaScNotInRegion = 1529,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidServiceCenter = 1530,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoCustNotSendImpExpShpt = 1000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOffCreditedClientNotAllowed = 1001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoCodifiedCashClient = 1002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoFreightCollectClient = 1003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoDartCollectClient = 1004,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidProductNotAllowForCentCust = 1006,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustNotSendCODShpt = 1007,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustNotSendFODShpt = 1008,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustNotSendTDDShpt = 1009,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustNotSendEDLShpt = 1010,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustomerCode = 1011,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidProductNotValidForCentBilllingCust = 1012,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOrgAreaCustNotValidForCentBilllingCust = 1013,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDestAreaCustNotValidForCentBilllingCust = 1014,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustForProductDTP = 1015,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustForProductIMP = 1016,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustForProductSII = 1017,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustForProductETAIL = 1018,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPickupAlreadyExistEnterAnother = 1200,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPickupClient = 1201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoRegPickupCust = 1280,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoFieldStaffSignOff = 1351,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarnCutoffTimeNotinPickup = 1352,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPUTime1CutOff = 1353,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPUTime2CutOff = 1354,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPUTime3CutOff = 1355,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPUTime4CutOff = 1356,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoPUTime5CutOff = 1357,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidEmployeeCode = 1450,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidProductCode = 1700,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidProdNotForCust = 1800,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidStatusCode = 1900,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidTransactionCode = 2002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KeyCustomerCode = 1015,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarnLastCutoffTimeHandleWithCare = 2201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoFieldCutoffTimeSchedule = 2202,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidProductCodeNottoServiceCenter = 2203,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CurrentTimeExceedsCutOffTime = 2204,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmbargoLocation = 1510,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonCompLocation = 1531,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCountryCode = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCityCode = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LockFailed = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnlockFailed = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustomer = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AreaCodeIsNull = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CountryCodeIsNull = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickupDateIsNull = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickupTimeIsNull = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OriginAreaCodeIsNullOrEmpty = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DestinationAreaCodeIsNullOrEmpty = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OriginServiceCenterIsNullOrEmpty = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DestinationServiceCenterIsNullOrEmpty = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductCodeIsNullOrEmpty = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPickupDate = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TDDServiceProvided = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TDDServiceNotProvided = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OriginCutOffTimeNotDefined = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientNameIsNullorEmpty = 6000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientCodeIsNullorEmpty = 6001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RouteCodeIsNullorEmpty = 6002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickSerialNumberIsnullorEmpty = 6003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddressMandatoryIsNullorEmpty = 6004,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickUpTimeIsNullorEmpty = 6005,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickUpDaysIsNullorEmpty = 6006,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CityCodeIsNullorEmpty = 6007,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AreaCodeBelongsToMetro = 5007,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationFailed = 9002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestAuthenticationFailed = 3939,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommunicationFailure = 3940,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidEmailId = 3941,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidTelePhone = 3942,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidMobile = 3943,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidActualWeight = 3944,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidVolumetric = 3945,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidNoOfPieces = 3946,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmptyCityBankCostCentre = 3947,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidRefNumberLengthExact = 3948,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RefNoShouldBeAllNumericConfirm = 3949,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidRefNumberLengthRange = 3950,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCityBankCostCenter = 3951,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidSubProductCode = 3952,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CancelFailure = 3953,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnauthorizedUser = 3954,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NullObject = 3955,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlankContactNo = 3956,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidVendorCode = 3957,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutBoundServiceNotAvailable = 1705,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidWaybillNumber = 3958,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAwbno = 5047,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickupIsAlreadyRegister = 9982,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShipmentAlreadyPicked = 9983,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kFileDataNotFound = 10027,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AWBAlreadyManifested = 10029,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CantReregisterCancelledPU = 10050,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustForDDN = 10060,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidSrcForDDN = 10061,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustNotSendEconomyShpt = 10069,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickupRegistrationNotAllowedforEmbargoLocation = 10110,
    }
}
