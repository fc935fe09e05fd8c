// The data contracts that the LocationFinder proxy names and that no file held: plain classes, with the members that
// the callers use.
namespace WebService.LocationFinder
{
    using System.Runtime.Serialization;

    /// <summary>The courier account that a call is made for.</summary>
    [DataContract]
    public class UserProfile
    {
        [DataMember] public string Api_type { get; set; }
        [DataMember] public string Area { get; set; }
        [DataMember] public string Customercode { get; set; }
        [DataMember] public string IsAdmin { get; set; }
        [DataMember] public string LicenceKey { get; set; }
        [DataMember] public string LoginID { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string Version { get; set; }
    }

    [DataContract]
    public class Holiday
    {
    }

    [DataContract]
    public class PinCodeServiceDetailsReference
    {
    }

    [DataContract]
    public class PinCodeServiceLocationDetailsReference
    {
    }

    [DataContract]
    public class DomesticTranistTimeReference
    {
    }
}
