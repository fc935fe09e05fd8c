namespace Models
{
    /// <summary>The record of one e-mail sent, or tried: IsSuccess "Y" or "N" (then with the exception).</summary>
    public class Email
    {
        public string ReceiverEmail { get; set; }
        public string CCEmail { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string SenderName { get; set; }
        public string EmailType { get; set; }
        public string IsSuccess { get; set; }
        public string Exception { get; set; }
    }
}
