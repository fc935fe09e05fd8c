namespace Models
{
    /// <summary>The text of one property (PropertyName) of an item (ObjectType) in one language.</summary>
    public class Translation
    {
        public int TranslationID { get; set; }
        public int LanguageID { get; set; }
        public string LanguageCode { get; set; }
        public string ObjectType { get; set; }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        public ActionOptions Action { get; set; }
    }
}
