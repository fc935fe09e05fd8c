namespace Models
{
    /// <summary>A state that an order item has reached (StateCode, e.g. production_started), with its properties (e.g. date).</summary>
    public class OrderItemState
    {
        public string StateCode { get; set; }
        public dynamic Properties { get; set; }
    }
}
