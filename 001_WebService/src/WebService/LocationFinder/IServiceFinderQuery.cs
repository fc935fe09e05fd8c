namespace WebService.LocationFinder {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LocationFinder.IServiceFinderQuery")]
    public interface IServiceFinderQuery {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetServicesforPincode", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetServicesforPincodeResponse")]
        WebService.LocationFinder.ServiceCenterDetailsReference GetServicesforPincode(string pinCode, WebService.LocationFinder.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetServicesforPincode", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetServicesforPincodeResponse")]
        System.Threading.Tasks.Task<WebService.LocationFinder.ServiceCenterDetailsReference> GetServicesforPincodeAsync(string pinCode, WebService.LocationFinder.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetServicesforProduct", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetServicesforProductResponse")]
        WebService.LocationFinder.PinCodeServiceDetailsReference GetServicesforProduct(string pinCode, string pProductCode, string pSubProductCode, WebService.LocationFinder.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetServicesforProduct", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetServicesforProductResponse")]
        System.Threading.Tasks.Task<WebService.LocationFinder.PinCodeServiceDetailsReference> GetServicesforProductAsync(string pinCode, string pProductCode, string pSubProductCode, WebService.LocationFinder.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetServicesforPincodeAndProduct", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetServicesforPincodeAndProductResponse")]
        WebService.LocationFinder.PinCodeServiceLocationDetailsReference GetServicesforPincodeAndProduct(string pinCode, string ProductCode, string SubProductCode, string PackType, string Feature, WebService.LocationFinder.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetServicesforPincodeAndProduct", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetServicesforPincodeAndProductResponse")]
        System.Threading.Tasks.Task<WebService.LocationFinder.PinCodeServiceLocationDetailsReference> GetServicesforPincodeAndProductAsync(string pinCode, string ProductCode, string SubProductCode, string PackType, string Feature, WebService.LocationFinder.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetDomesticTransitTimeForPinCodeandProduct", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetDomesticTransitTimeForPinCodeandProductRespo" +
            "nse")]
        WebService.LocationFinder.DomesticTranistTimeReference GetDomesticTransitTimeForPinCodeandProduct(string pPinCodeFrom, string pPinCodeTo, string pProductCode, string pSubProductCode, System.DateTime pPudate, string pPickupTime, WebService.LocationFinder.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceFinderQuery/GetDomesticTransitTimeForPinCodeandProduct", ReplyAction="http://tempuri.org/IServiceFinderQuery/GetDomesticTransitTimeForPinCodeandProductRespo" +
            "nse")]
        System.Threading.Tasks.Task<WebService.LocationFinder.DomesticTranistTimeReference> GetDomesticTransitTimeForPinCodeandProductAsync(string pPinCodeFrom, string pPinCodeTo, string pProductCode, string pSubProductCode, System.DateTime pPudate, string pPickupTime, WebService.LocationFinder.UserProfile profile);
    }
}
