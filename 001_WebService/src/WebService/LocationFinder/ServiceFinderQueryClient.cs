namespace WebService.LocationFinder
{
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents the serviceFinderQuery Channel
    /// </summary>
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceFinderQueryClient : System.ServiceModel.ClientBase<IServiceFinderQuery>, IServiceFinderQuery
    {

        /// <summary>
        /// Initializes a new instance of the ServiceFinderQueryClient class
        /// </summary>
        public ServiceFinderQueryClient()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceFinderQueryClient class
        /// </summary>
        /// <param name="endpointConfigurationName">Configuration name</param>
        public ServiceFinderQueryClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceFinderQueryClient class
        /// </summary>
        /// <param name="endpointConfigurationName">Configuration name</param>
        /// <param name="remoteAddress">Remote address</param>
        public ServiceFinderQueryClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceFinderQueryClient class
        /// </summary>
        /// <param name="endpointConfigurationName">Configuration name</param>
        /// <param name="remoteAddress">Remote address</param>
        public ServiceFinderQueryClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceFinderQueryClient class
        /// </summary>
        /// <param name="binding">Binding</param>
        /// <param name="remoteAddress">Remote address</param>
        public ServiceFinderQueryClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetServicesforPincode
        /// </summary>
        /// <param name="pinCode">pinCode</param>
        /// <param name="profile">Profile</param>
        public ServiceCenterDetailsReference GetServicesforPincode(string pinCode, UserProfile profile)
        {
            return base.Channel.GetServicesforPincode(pinCode, profile);
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetServicesforPincodeAsync
        /// </summary>
        /// <param name="pinCode">pinCode</param>
        /// <param name="profile">Profile</param>
        public System.Threading.Tasks.Task<ServiceCenterDetailsReference> GetServicesforPincodeAsync(string pinCode, UserProfile profile)
        {
            return base.Channel.GetServicesforPincodeAsync(pinCode, profile);
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetServicesforProduct
        /// </summary>
        /// <param name="pinCode">pinCode</param>
        /// <param name="pProductCode">pProductCode</param>
        /// <param name="pSubProductCode">pSubProductCode</param>
        /// <param name="profile">Profile</param>
        public PinCodeServiceDetailsReference GetServicesforProduct(string pinCode, string pProductCode, string pSubProductCode, UserProfile profile)
        {
            return base.Channel.GetServicesforProduct(pinCode, pProductCode, pSubProductCode, profile);
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetServicesforProductAsync
        /// </summary>
        /// <param name="pinCode">pinCode</param>
        /// <param name="pProductCode">pProductCode</param>
        /// <param name="pSubProductCode">pSubProductCode</param>
        /// <param name="profile">Profile</param>
        public System.Threading.Tasks.Task<PinCodeServiceDetailsReference> GetServicesforProductAsync(string pinCode, string pProductCode, string pSubProductCode, UserProfile profile)
        {
            return base.Channel.GetServicesforProductAsync(pinCode, pProductCode, pSubProductCode, profile);
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetServicesforPincodeAndProduct
        /// </summary>
        /// <param name="pinCode">pinCode</param>
        /// <param name="ProductCode">ProductCode</param>
        /// <param name="SubProductCode">SubProductCode</param>
        /// <param name="PackType">PackType</param>
        /// <param name="Feature">Feature</param>
        /// <param name="profile">Profile</param>
        public PinCodeServiceLocationDetailsReference GetServicesforPincodeAndProduct(string pinCode, string ProductCode, string SubProductCode, string PackType, string Feature, UserProfile profile)
        {
            return base.Channel.GetServicesforPincodeAndProduct(pinCode, ProductCode, SubProductCode, PackType, Feature, profile);
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetServicesforPincodeAndProductAsync
        /// </summary>
        /// <param name="pinCode">pinCode</param>
        /// <param name="ProductCode">ProductCode</param>
        /// <param name="SubProductCode">SubProductCode</param>
        /// <param name="PackType">PackType</param>
        /// <param name="Feature">Feature</param>
        /// <param name="profile">Profile</param>
        public System.Threading.Tasks.Task<PinCodeServiceLocationDetailsReference> GetServicesforPincodeAndProductAsync(string pinCode, string ProductCode, string SubProductCode, string PackType, string Feature, UserProfile profile)
        {
            return base.Channel.GetServicesforPincodeAndProductAsync(pinCode, ProductCode, SubProductCode, PackType, Feature, profile);
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetDomesticTransitTimeForPinCodeandProduct
        /// </summary>
        /// <param name="pPinCodeFrom">pPinCodeFrom</param>
        /// <param name="pPinCodeTo">pPinCodeTo</param>
        /// <param name="pProductCode">pProductCode</param>
        /// <param name="pSubProductCode">pSubProductCode</param>
        /// <param name="pPudate">pPudate</param>
        /// <param name="pPickupTime">pPickupTime</param>
        /// <param name="profile">Profile</param>
        public DomesticTranistTimeReference GetDomesticTransitTimeForPinCodeandProduct(string pPinCodeFrom, string pPinCodeTo, string pProductCode, string pSubProductCode, System.DateTime pPudate, string pPickupTime, UserProfile profile)
        {
            return base.Channel.GetDomesticTransitTimeForPinCodeandProduct(pPinCodeFrom, pPinCodeTo, pProductCode, pSubProductCode, pPudate, pPickupTime, profile);
        }

        /// <summary>
        /// Implementation of WebService.LocationFinder.IServiceFinderQuery.GetDomesticTransitTimeForPinCodeandProductAsync
        /// </summary>
        /// <param name="pPinCodeFrom">pPinCodeFrom</param>
        /// <param name="pPinCodeTo">pPinCodeTo</param>
        /// <param name="pProductCode">pProductCode</param>
        /// <param name="pSubProductCode">pSubProductCode</param>
        /// <param name="pPudate">pPudate</param>
        /// <param name="pPickupTime">pPickupTime</param>
        /// <param name="profile">Profile</param>
        public System.Threading.Tasks.Task<DomesticTranistTimeReference> GetDomesticTransitTimeForPinCodeandProductAsync(string pPinCodeFrom, string pPinCodeTo, string pProductCode, string pSubProductCode, System.DateTime pPudate, string pPickupTime, UserProfile profile)
        {
            return base.Channel.GetDomesticTransitTimeForPinCodeandProductAsync(pPinCodeFrom, pPinCodeTo, pProductCode, pSubProductCode, pPudate, pPickupTime, profile);
        }
    }
}
