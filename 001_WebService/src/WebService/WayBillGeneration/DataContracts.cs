// The data contracts that the WayBillGeneration proxy names and that no file held: plain classes (nothing calls the
// proxy, so they have no members).
namespace WebService.WayBillGeneration
{
    using System.Runtime.Serialization;

    [DataContract]
    public class WayBillGenerationResponse
    {
    }

    [DataContract]
    public class AWBCancelationRequest
    {
    }

    [DataContract]
    public class AWBCancelationResponse
    {
    }

    [DataContract]
    public class EwayBillRequest
    {
    }

    [DataContract]
    public class EwayBillResponse
    {
    }

    [DataContract]
    public class Shipper
    {
    }

    [DataContract]
    public class CommodityDetail
    {
    }

    [DataContract]
    public class Dimension
    {
    }

    [DataContract]
    public class DynamicQCDetails
    {
    }

    [DataContract]
    public class ItemDetails
    {
    }

    [DataContract]
    public class ItemImage
    {
    }

    [DataContract]
    public class UserProfile
    {
    }
}
