// Stand-in for the courier Blue Dart (not the real service), used by the 001 web app's BlueDartController and
// BillboardController:
//   POST /bluedart/waybill (setting BlueDartAPI): the JSON waybill request {Profile, Request: {Consignee, Shipper,
//        Returnadds, Services}} -> {"GenerateWayBillResult": {AWBNo, AWBPrintContent, IsError, IsErrorInPU, Status}}.
//        A request with a login, a licence key, a consignee name, a six-digit consignee pincode, a shipper code and at
//        least one piece gets the next AWB number and, unless Services.PDFOutputNotRequired, a one-page PDF waybill
//        (base64) printed from the request; one without them gets IsError and what it lacks.
//   GET  /bluedart/tracking?awb={AWB} (setting BlueDartTrackingAPI): where a waybill that this stand-in made stands;
//        404 for an unknown AWB.
//   POST /bluedart/ServiceFinderQuery.svc: the LocationFinder SOAP 1.1 service, GetServicesforPincode(pinCode,
//        profile) -> the service centre of the pincode: its area, region and state follow from the pincode's first
//        digits; a pincode that is not six digits (not starting with 0) gets IsError.
// Every call is kept under "bluedart".
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace StandIns;

public class BlueDart : IStandIn
{
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace Tempuri = "http://tempuri.org/";
    private static readonly XNamespace Finder = "http://schemas.datacontract.org/2004/07/SAPI.Entities.Finder";

    // First digit of a pincode: the postal region, its service area code and the state of its first two digits' area.
    private static readonly string[] Regions = ["", "North", "North", "West", "West", "South", "South", "East", "East", "Field Post"];
    private static readonly string[] Areas = ["", "DEL", "LKO", "AMD", "BOM", "HYD", "MAA", "CCU", "PAT", "APO"];
    private static readonly string[] States = ["", "Delhi", "Uttar Pradesh", "Rajasthan", "Maharashtra", "Telangana", "Tamil Nadu", "West Bengal", "Bihar", "Army Postal Service"];

    /// <summary>
    /// Waybills live only in this process's memory, so tracking knows only the AWBs made here since
    /// start. The real Blue Dart service tracks every shipment it has booked.
    /// </summary>
    private readonly ConcurrentDictionary<string, JsonObject> _waybills = new();
    private long _lastAwb = 69_000_000_000;

    public string Name => "bluedart";

    public void Map(WebApplication app, Recorder recorder)
    {
        app.MapPost("/bluedart/waybill", async (HttpRequest request) =>
        {
            var root = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) as JsonObject;
            var result = WayBill(root);
            recorder.Keep(Name, new { call = "waybill", request = root, answer = new { AWBNo = (string?)result["AWBNo"], IsError = (bool)result["IsError"]! } });
            return Results.Json(new JsonObject { ["GenerateWayBillResult"] = result });
        });

        app.MapGet("/bluedart/tracking", (HttpRequest request) =>
        {
            string awb = request.Query["awb"].ToString();
            recorder.Keep(Name, new { call = "tracking", awb, apiKey = request.Headers["DHL-API-Key"].ToString() });
            return _waybills.TryGetValue(awb, out var shipment)
                ? Results.Json(shipment)
                : Results.Json(new { error = "No shipment with AWB " + awb }, statusCode: 404);
        });

        app.MapPost("/bluedart/ServiceFinderQuery.svc", async (HttpRequest request) =>
        {
            var envelope = await XDocument.LoadAsync(request.Body, LoadOptions.None, request.HttpContext.RequestAborted);
            var call = envelope.Root?.Element(Soap + "Body")?.Element(Tempuri + "GetServicesforPincode");
            if (call is null)
                return Results.Text(new XElement(Soap + "Envelope", new XElement(Soap + "Body", new XElement(Soap + "Fault",
                    new XElement("faultcode", "s:Client"), new XElement("faultstring", "Only GetServicesforPincode is served")))).ToString(),
                    "text/xml; charset=utf-8", statusCode: 500);
            string pinCode = call.Element(Tempuri + "pinCode")?.Value ?? "";
            var profile = call.Element(Tempuri + "profile")?.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value) ?? [];
            recorder.Keep(Name, new { call = "GetServicesforPincode", pinCode, profile });
            var answer = new XElement(Tempuri + "GetServicesforPincodeResult", new XAttribute(XNamespace.Xmlns + "a", Finder),
                ServiceCentre(pinCode, profile).OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => new XElement(Finder + p.Key, p.Value)));
            var response = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                new XElement(Soap + "Body", new XElement(Tempuri + "GetServicesforPincodeResponse", answer)));
            return Results.Text(response.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
        });
    }

    private JsonObject WayBill(JsonObject? root)
    {
        string Text(params string[] path)
        {
            JsonNode? node = root;
            foreach (var step in path) node = node?[step];
            return node is JsonValue value ? value.ToString() : "";
        }
        var missing = new List<string>();
        if (Text("Profile", "LoginID") == "" || Text("Profile", "LicenceKey") == "") missing.Add("login or licence key");
        if (Text("Request", "Consignee", "ConsigneeName") == "") missing.Add("consignee name");
        string pincode = Text("Request", "Consignee", "ConsigneePincode");
        if (!IsPincode(pincode)) missing.Add("consignee pincode");
        if (Text("Request", "Shipper", "CustomerCode") == "") missing.Add("shipper code");
        int.TryParse(Text("Request", "Services", "PieceCount"), out int pieces);
        if (pieces < 1) missing.Add("pieces");
        if (missing.Count > 0)
            return new JsonObject { ["AWBNo"] = null, ["AWBPrintContent"] = null, ["IsError"] = true, ["IsErrorInPU"] = false, ["Status"] = "Invalid " + string.Join(", ", missing) };

        string awb = Interlocked.Increment(ref _lastAwb).ToString(CultureInfo.InvariantCulture);
        var lines = new[]
        {
            "Blue Dart waybill " + awb,
            "Ref: " + Text("Request", "Services", "CreditReferenceNo") + "   Product: " + Text("Request", "Services", "ProductCode") + Text("Request", "Services", "SubProductCode"),
            "From: " + Text("Request", "Shipper", "CustomerName") + " (" + Text("Request", "Shipper", "CustomerCode") + "), " + Text("Request", "Shipper", "CustomerPincode"),
            "To: " + Text("Request", "Consignee", "ConsigneeName") + ", " + Text("Request", "Consignee", "ConsigneeAddress1") + ", " + pincode,
            "Pieces: " + pieces + "   Weight: " + Text("Request", "Services", "ActualWeight") + " kg   Declared value: " + Text("Request", "Services", "DeclaredValue"),
        };
        _waybills[awb] = new JsonObject
        {
            ["AWBNo"] = awb, ["Status"] = "Shipment booked", ["Origin"] = Text("Request", "Shipper", "CustomerPincode"),
            ["Destination"] = pincode, ["Pieces"] = pieces, ["Reference"] = Text("Request", "Services", "CreditReferenceNo"),
        };
        bool noPdf = Text("Request", "Services", "PDFOutputNotRequired") == "true";
        return new JsonObject
        {
            ["AWBNo"] = awb, ["AWBPrintContent"] = noPdf ? null : Convert.ToBase64String(Pdf(lines)),
            ["IsError"] = false, ["IsErrorInPU"] = false, ["Status"] = "Waybill generation successful",
        };
    }

    private static bool IsPincode(string pin) => pin.Length == 6 && pin.All(char.IsAsciiDigit) && pin[0] != '0';

    private static Dictionary<string, string> ServiceCentre(string pin, Dictionary<string, string> profile)
    {
        if (profile.GetValueOrDefault("LoginID", "") == "" || profile.GetValueOrDefault("LicenceKey", "") == "")
            return new() { ["IsError"] = "true", ["ErrorMessage"] = "Invalid login or licence key", ["PinCode"] = pin };
        if (!IsPincode(pin))
            return new() { ["IsError"] = "true", ["ErrorMessage"] = "Invalid pincode", ["PinCode"] = pin };
        // Area, region and state come only from the first digit of the pincode, so every pincode
        // with the same first digit gets the same answer. For example, 380001 gets AMD, West and
        // Rajasthan, although the real service places that Ahmedabad pincode in Gujarat.
        int zone = pin[0] - '0';
        string area = Areas[zone];
        return new()
        {
            ["IsError"] = "false", ["ErrorMessage"] = "", ["PinCode"] = pin, ["AreaCode"] = area, ["Region"] = Regions[zone],
            ["State"] = States[zone], ["ServiceCenterCode"] = area + pin.Substring(1, 2), ["PincodeDescription"] = area + " " + pin.Substring(0, 3),
            ["ApexInbound"] = "Y", ["ApexOutbound"] = "Y", ["GroundInbound"] = "Y", ["GroundOutbound"] = zone == 9 ? "N" : "Y",
        };
    }

    /// <summary>A one-page PDF (A6) that prints the lines in Helvetica.</summary>
    private static byte[] Pdf(IEnumerable<string> lines)
    {
        // The page holds only these text lines in Helvetica, with none of the barcode or layout of
        // a real Blue Dart waybill.
        var text = new StringBuilder("BT /F1 10 Tf 20 270 Td 14 TL");
        foreach (var line in lines)
            text.Append(" (").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '");
        text.Append(" ET");
        string[] objects =
        [
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 298 298] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {Encoding.Latin1.GetByteCount(text.ToString())} >>\nstream\n{text}\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        ];
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (int i = 0; i < objects.Length; i++)
        {
            offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        int xref = Encoding.Latin1.GetByteCount(pdf.ToString());
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (int offset in offsets) pdf.Append($"{offset:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }
}
