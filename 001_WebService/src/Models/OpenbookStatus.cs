namespace Models
{
    /// <summary>Whether a shop is open to look at without logging in.</summary>
    public class OpenbookStatus
    {
        public int CustomerID { get; set; }
        public bool IsOpenBook { get; set; }
    }
}
