/*
 * A client proxy for the pickup registration service: it registers pickups, cancels pickups and
 * fetches the full product and sub-product list. Each operation has a blocking and a
 * Task-returning form. Each method passes its arguments unchanged to the channel that ClientBase
 * builds from the endpoint chosen by the constructor. Every call sends a UserProfile along with
 * its payload.
 */
namespace WebService.PickupRegistration
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PickupRegistrationClient : System.ServiceModel.ClientBase<WebService.PickupRegistration.IPickupRegistration>, WebService.PickupRegistration.IPickupRegistration
    {

        /// <summary>
        /// Takes its binding and address from the application configuration's endpoint for the
        /// IPickupRegistration contract.
        /// </summary>
        public PickupRegistrationClient()
        {
        }

        public PickupRegistrationClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        /// <summary>
        /// Uses the named configuration endpoint but replaces its address with remoteAddress.
        /// </summary>
        public PickupRegistrationClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public PickupRegistrationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Sets up the endpoint in code from the given binding and address, without reading
        /// configuration.
        /// </summary>
        public PickupRegistrationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public WebService.PickupRegistration.PickupRegistrationResponse RegisterPickup(WebService.PickupRegistration.PickupRegistrationRequest request, UserProfile profile)
        {
            // Sends the call over the shared channel; service faults and communication errors
            // surface here as exceptions.
            return base.Channel.RegisterPickup(request, profile);
        }

        public System.Threading.Tasks.Task<WebService.PickupRegistration.PickupRegistrationResponse> RegisterPickupAsync(WebService.PickupRegistration.PickupRegistrationRequest request, UserProfile profile)
        {
            // The returned task finishes when the service reply arrives; the proxy adds nothing
            // after that.
            return base.Channel.RegisterPickupAsync(request, profile);
        }

        public WebService.PickupRegistration.CancelPickupResponseEntity CancelPickup(WebService.PickupRegistration.CancelPickupRequest request, UserProfile profile)
        {
            return base.Channel.CancelPickup(request, profile);
        }

        public System.Threading.Tasks.Task<WebService.PickupRegistration.CancelPickupResponseEntity> CancelPickupAsync(WebService.PickupRegistration.CancelPickupRequest request, UserProfile profile)
        {
            return base.Channel.CancelPickupAsync(request, profile);
        }

        public WebService.PickupRegistration.GetAllProductsAndSubProductsResponseEntity GetAllProductsAndSubProducts(UserProfile profile)
        {
            // Sends only the profile, since this operation has no request object.
            return base.Channel.GetAllProductsAndSubProducts(profile);
        }

        public System.Threading.Tasks.Task<WebService.PickupRegistration.GetAllProductsAndSubProductsResponseEntity> GetAllProductsAndSubProductsAsync(UserProfile profile)
        {
            return base.Channel.GetAllProductsAndSubProductsAsync(profile);
        }
    }
}
