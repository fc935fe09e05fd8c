namespace WebService.WayBillGeneration {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductType", Namespace="http://schemas.datacontract.org/2004/07/SAPI.Entities.Enums.AWBGeneration")]
    public enum ProductType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Docs = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dutiables = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OTPBasedDelivery", Namespace="http://schemas.datacontract.org/2004/07/SAPI.Entities.Enums.AWBGeneration")]
    public enum OTPBasedDelivery : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastMileFixedOTPAutoGenerate = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastMileFixedOTPpredefined = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastMileDynamicOTP = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PrinterLableSize", Namespace="http://schemas.datacontract.org/2004/07/SAPI.Entities.Enums.AWBGeneration")]
    public enum PrinterLableSize : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelSizeA4S = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelSizeA4T = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelSize55X30 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelSize89X60 = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WayBillGeneration.IWayBillGeneration")]
    public interface IWayBillGeneration {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/GenerateWayBill", ReplyAction="http://tempuri.org/IWayBillGeneration/GenerateWayBillResponse")]
        WebService.WayBillGeneration.WayBillGenerationResponse GenerateWayBill(WebService.WayBillGeneration.WayBillGenerationRequest Request, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/GenerateWayBill", ReplyAction="http://tempuri.org/IWayBillGeneration/GenerateWayBillResponse")]
        System.Threading.Tasks.Task<WebService.WayBillGeneration.WayBillGenerationResponse> GenerateWayBillAsync(WebService.WayBillGeneration.WayBillGenerationRequest Request, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/ImportData", ReplyAction="http://tempuri.org/IWayBillGeneration/ImportDataResponse")]
        WebService.WayBillGeneration.WayBillGenerationResponse[] ImportData(WebService.WayBillGeneration.WayBillGenerationRequest[] Request, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/ImportData", ReplyAction="http://tempuri.org/IWayBillGeneration/ImportDataResponse")]
        System.Threading.Tasks.Task<WebService.WayBillGeneration.WayBillGenerationResponse[]> ImportDataAsync(WebService.WayBillGeneration.WayBillGenerationRequest[] Request, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/CancelWaybill", ReplyAction="http://tempuri.org/IWayBillGeneration/CancelWaybillResponse")]
        WebService.WayBillGeneration.AWBCancelationResponse CancelWaybill(WebService.WayBillGeneration.AWBCancelationRequest Request, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/CancelWaybill", ReplyAction="http://tempuri.org/IWayBillGeneration/CancelWaybillResponse")]
        System.Threading.Tasks.Task<WebService.WayBillGeneration.AWBCancelationResponse> CancelWaybillAsync(WebService.WayBillGeneration.AWBCancelationRequest Request, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/UpdateEwayBill", ReplyAction="http://tempuri.org/IWayBillGeneration/UpdateEwayBillResponse")]
        WebService.WayBillGeneration.EwayBillResponse UpdateEwayBill(WebService.WayBillGeneration.EwayBillRequest ERequest, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/UpdateEwayBill", ReplyAction="http://tempuri.org/IWayBillGeneration/UpdateEwayBillResponse")]
        System.Threading.Tasks.Task<WebService.WayBillGeneration.EwayBillResponse> UpdateEwayBillAsync(WebService.WayBillGeneration.EwayBillRequest ERequest, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/UpdateWayBill", ReplyAction="http://tempuri.org/IWayBillGeneration/UpdateWayBillResponse")]
        WebService.WayBillGeneration.WayBillGenerationResponse UpdateWayBill(WebService.WayBillGeneration.WayBillGenerationRequest Request, WebService.WayBillGeneration.UserProfile Profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWayBillGeneration/UpdateWayBill", ReplyAction="http://tempuri.org/IWayBillGeneration/UpdateWayBillResponse")]
        System.Threading.Tasks.Task<WebService.WayBillGeneration.WayBillGenerationResponse> UpdateWayBillAsync(WebService.WayBillGeneration.WayBillGenerationRequest Request, WebService.WayBillGeneration.UserProfile Profile);
    }
}
