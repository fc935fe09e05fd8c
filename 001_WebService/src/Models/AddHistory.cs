namespace Models
{
    /// <summary>A page of a shop's reward statement.</summary>
    public class AddHistory
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public dynamic Summary { get; set; }
    }
}
