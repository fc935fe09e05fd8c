namespace Models
{
    /// <summary>The outcome of mailing a voucher code, or Messgae "Fail".</summary>
    public class VoucherCodeResponse
    {
        public string Messgae { get; set; }
    }
}
