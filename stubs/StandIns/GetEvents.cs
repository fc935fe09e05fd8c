// Stand-in for the hotel TV service's GetEvents SOAP service (existbus; not the real one), used by
// LanneNix. getevents(codice_hotel, id_chiave_hotel, codice_utente) answers the hotel's events not
// yet handed out (the check-ins and check-outs that the other stand-ins took), as
// <eventi><evento>…</evento></eventi>, and then forgets them.
using System.Xml.Linq;

namespace StandIns;

public class GetEvents : IStandIn
{
    public string Name => "getevents";

    public void Map(WebApplication app, Recorder recorder) =>
        ExistBus.Map(app, recorder, Name, "/existbus/GetEvents.asmx", "getevents", call =>
        {
            var hotel = ExistBus.For(call);
            lock (hotel)
            {
                var events = new XElement(ExistBus.Ns + "eventi", hotel.Events);
                hotel.Events.Clear();
                return [events];
            }
        });
}
