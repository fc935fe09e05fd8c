namespace Models
{
    /// <summary>Moves the shop's ad at CurrentPosition to DesiredPosition.</summary>
    public class BillBoardPostion
    {
        public int CustomerID { get; set; }
        public int CurrentPosition { get; set; }
        public int DesiredPosition { get; set; }
    }
}
