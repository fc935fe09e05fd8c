namespace WebService.PickupRegistration {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PickupRegistration.IPickupRegistration")]
    public interface IPickupRegistration {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPickupRegistration/RegisterPickup", ReplyAction="http://tempuri.org/IPickupRegistration/RegisterPickupResponse")]
        WebService.PickupRegistration.PickupRegistrationResponse RegisterPickup(WebService.PickupRegistration.PickupRegistrationRequest request, WebService.PickupRegistration.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPickupRegistration/RegisterPickup", ReplyAction="http://tempuri.org/IPickupRegistration/RegisterPickupResponse")]
        System.Threading.Tasks.Task<WebService.PickupRegistration.PickupRegistrationResponse> RegisterPickupAsync(WebService.PickupRegistration.PickupRegistrationRequest request, WebService.PickupRegistration.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPickupRegistration/CancelPickup", ReplyAction="http://tempuri.org/IPickupRegistration/CancelPickupResponse")]
        WebService.PickupRegistration.CancelPickupResponseEntity CancelPickup(WebService.PickupRegistration.CancelPickupRequest request, WebService.PickupRegistration.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPickupRegistration/CancelPickup", ReplyAction="http://tempuri.org/IPickupRegistration/CancelPickupResponse")]
        System.Threading.Tasks.Task<WebService.PickupRegistration.CancelPickupResponseEntity> CancelPickupAsync(WebService.PickupRegistration.CancelPickupRequest request, WebService.PickupRegistration.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPickupRegistration/GetAllProductsAndSubProducts", ReplyAction="http://tempuri.org/IPickupRegistration/GetAllProductsAndSubProductsResponse")]
        WebService.PickupRegistration.GetAllProductsAndSubProductsResponseEntity GetAllProductsAndSubProducts(WebService.PickupRegistration.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPickupRegistration/GetAllProductsAndSubProducts", ReplyAction="http://tempuri.org/IPickupRegistration/GetAllProductsAndSubProductsResponse")]
        System.Threading.Tasks.Task<WebService.PickupRegistration.GetAllProductsAndSubProductsResponseEntity> GetAllProductsAndSubProductsAsync(WebService.PickupRegistration.UserProfile profile);
    }
}
