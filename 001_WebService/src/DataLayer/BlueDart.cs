using System.Data;
using Models;

namespace DataLayer
{
    /// <summary>The courier (Blue Dart) shipments of orders, and the waybills that the courier generated for them.</summary>
    public class BlueDart
    {
        /// <summary>The waybill request of the order's shipment: one row per item, each with the shipment's columns.</summary>
        public DataTable GetBlueDartReq(int? orderID)
        {
            return Database.Table("SELECT * FROM BlueDartShipments s JOIN BlueDartShipmentItems i USING (OrderID) WHERE OrderID = @order ORDER BY i.rowid", ("@order", orderID));
        }

        /// <summary>Keeps the courier's answer (its AWB number, the whole answer and the path of the bill kept); the record's ID.</summary>
        public int? BillWayResponse(WayBillResponse.Root response, string responseContent, string billPath)
        {
            return (int)Database.Scalar("INSERT INTO BlueDartWayBills (AWBNo, IsError, Response, BillPath) VALUES (@awb, @error, @response, @bill) RETURNING WayBillID",
                ("@awb", response?.GenerateWayBillResult?.AWBNo), ("@error", response?.GenerateWayBillResult?.IsError ?? true),
                ("@response", responseContent), ("@bill", string.IsNullOrEmpty(billPath) ? null : billPath));
        }
    }
}
