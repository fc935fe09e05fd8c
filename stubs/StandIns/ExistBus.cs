// Shared part of the stand-ins for the hotel TV service's "existbus" SOAP services CheckIn, CheckOut
// and GetEvents (not the real service): reads a SOAP 1.1 document/literal call into its parameters,
// writes the answer envelope, and keeps per hotel (codice_hotel and id_chiave_hotel) the rooms
// checked in and the events (each check-in and check-out) until GetEvents hands them out.
using System.Collections.Concurrent;
using System.Xml.Linq;

namespace StandIns;

public static class ExistBus
{
    public static readonly XNamespace Ns = "http://www.reply.it/existbus";
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly ConcurrentDictionary<string, Hotel> Hotels = new();

    public class Hotel
    {
        public Dictionary<string, string> Rooms { get; } = new();
        public List<XElement> Events { get; } = new();
    }

    public static Hotel For(IReadOnlyDictionary<string, string> call) =>
        Hotels.GetOrAdd(call.GetValueOrDefault("codice_hotel", "") + "/" + call.GetValueOrDefault("id_chiave_hotel", ""), _ => new());

    public static XElement Event(string description, string date, string type, string room) =>
        new(Ns + "evento",
            new XElement(Ns + "descrizione_evento", description),
            new XElement(Ns + "data_acquisto", date),
            new XElement(Ns + "tipo_evento", type),
            new XElement(Ns + "costo", "0"),
            new XElement(Ns + "descr_camera", room));

    /// <summary>
    /// Maps POST {path} for the operation {operation}: the call's parameters are kept under the
    /// stand-in's name and handed to answer, whose elements make up {operation}Response.
    /// </summary>
    public static void Map(WebApplication app, Recorder recorder, string name, string path, string operation,
        Func<IReadOnlyDictionary<string, string>, IEnumerable<XElement>> answer)
    {
        app.MapPost(path, async (HttpRequest request) =>
        {
            var envelope = await XDocument.LoadAsync(request.Body, LoadOptions.None, request.HttpContext.RequestAborted);
            var call = envelope.Root?.Element(Soap + "Body")?.Element(Ns + operation);
            if (call is null)
                return Results.Text(Fault("No " + operation + " call in the request"), "text/xml; charset=utf-8", statusCode: 500);
            var parameters = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
            recorder.Keep(name, parameters);
            var response = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", new XElement(Ns + (operation + "Response"), answer(parameters)))));
            return Results.Text(response.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
        });
    }

    private static string Fault(string message) =>
        new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
            new XElement(Soap + "Body", new XElement(Soap + "Fault",
                new XElement("faultcode", "soap:Client"), new XElement("faultstring", message)))).ToString();
}
