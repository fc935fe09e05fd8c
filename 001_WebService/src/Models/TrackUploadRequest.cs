namespace Models
{
    /// <summary>An order file sent to fulfilment: its name and address, and the program and user it is for.</summary>
    public class TrackUploadRequest
    {
        public string CompanyName { get; set; }
        public string UserName { get; set; }
        public int UserID { get; set; }
        public string FileName { get; set; }
        public string Filepath { get; set; }
    }
}
