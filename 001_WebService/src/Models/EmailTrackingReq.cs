namespace Models
{
    /// <summary>Which sent e-mails to look up: by receiver and, when given, by type (subject).</summary>
    public class EmailTrackingReq
    {
        public string ReceiverEmail { get; set; }
        public string EmailType { get; set; }
    }
}
