namespace Models
{
    /// <summary>The user guide of a shop in one language.</summary>
    public class UserGuide
    {
        public int LanguageID { get; set; }
        public string FileName { get; set; }
        public ActionOptions Action { get; set; }
    }
}
