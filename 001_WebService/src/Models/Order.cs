namespace Models
{
    /// <summary>A shop's order. Its members come with the orders controller; the payments only name the type.</summary>
    public partial class Order
    {
    }
}
