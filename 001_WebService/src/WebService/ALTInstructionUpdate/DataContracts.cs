// The data contracts that the ALTInstructionUpdate proxy names and that no file held: plain classes (nothing calls the
// proxy, so they have no members).
namespace WebService.ALTInstructionUpdate
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ALTInstructionRequest
    {
    }

    [DataContract]
    public class ALTInstructionResponse
    {
    }

    [DataContract]
    public class UserProfile
    {
    }
}
