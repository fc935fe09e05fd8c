namespace Models
{
    /// <summary>The text of an SMS and the gateway's template id that it is sent under.</summary>
    public class SMSContentList
    {
        public string TemplateContent { get; set; }
        public string TemplateId { get; set; }
        public int CustomerId { get; set; }
    }
}
