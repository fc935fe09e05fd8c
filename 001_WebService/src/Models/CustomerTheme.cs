namespace Models
{
    /// <summary>The colours of a shop's layout: its main colour and that of its labels.</summary>
    public class CustomerTheme
    {
        public string Main { get; set; }
        public string Lable { get; set; }
    }
}
