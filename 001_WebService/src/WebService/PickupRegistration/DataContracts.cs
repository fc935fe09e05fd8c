// The data contracts that the PickupRegistration proxy names and that no file held: plain classes (nothing calls the
// proxy, so they have no members).
namespace WebService.PickupRegistration
{
    using System.Runtime.Serialization;

    [DataContract]
    public class PickupRegistrationRequest
    {
    }

    [DataContract]
    public class PickupRegistrationResponse
    {
    }

    [DataContract]
    public class CancelPickupRequest
    {
    }

    [DataContract]
    public class CancelPickupResponseEntity
    {
    }

    [DataContract]
    public class GetAllProductsAndSubProductsResponseEntity
    {
    }

    [DataContract]
    public class UserProfile
    {
    }
}
