namespace Models
{
    /// <summary>Whether a shop is shown in its parent's drop-down (and side menu) of shops.</summary>
    public class WebshopDropdownStatus
    {
        public int CustomerID { get; set; }
        public bool IsWebshopDropdown { get; set; }
    }
}
