namespace Models
{
    /// <summary>Why an item could not be created.</summary>
    public class CreationError
    {
        public string Error { get; set; }
    }
}
