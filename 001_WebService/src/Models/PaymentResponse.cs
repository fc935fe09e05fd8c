/*
 * A success flag with one message for success and one for error, both null unless set.
 */
namespace Models
{
    public class PaymentResponse
    {
        public bool IsSuccess { get; set; }
        public string SuccessMessage { get; set; }
        public string ErrorMessage { get; set; }
    }
}
