namespace Models
{
    /// <summary>Why an item could not be created; for a user, the name asked for and what was made.</summary>
    public class CreationError
    {
        public string Error { get; set; }
        public string UserName { get; set; }
        public int? UserID { get; set; }
        public int? CustomerID { get; set; }
    }
}
