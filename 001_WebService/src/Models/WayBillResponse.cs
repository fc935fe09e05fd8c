namespace Models
{
    /// <summary>The courier's (Blue Dart) answer to a JSON waybill request.</summary>
    public class WayBillResponse
    {
        public class Root
        {
            public GenerateWayBillResult GenerateWayBillResult { get; set; }
        }

        /// <summary>The waybill (AWB) number, and its printable form (a PDF) unless the request declined it.</summary>
        public class GenerateWayBillResult
        {
            public string AWBNo { get; set; }
            public byte[] AWBPrintContent { get; set; }
            public bool IsError { get; set; }
            public bool IsErrorInPU { get; set; }
        }
    }
}
