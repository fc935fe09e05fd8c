// Stand-in for the hotel TV service's CheckOut SOAP service (existbus; not the real one), used by
// LanneNix. checkout(codice_hotel, id_chiave_hotel, descr_camera, data_chiusura) checks out a room
// that the CheckIn stand-in checked in for the same hotel: id_esito "0", descr_esito "OK". Any other
// room gets id_esito "2", "camera non in check-in".
using System.Xml.Linq;

namespace StandIns;

public class CheckOut : IStandIn
{
    public string Name => "checkout";

    public void Map(WebApplication app, Recorder recorder) =>
        ExistBus.Map(app, recorder, Name, "/existbus/CheckOut.asmx", "checkout", call =>
        {
            var room = call.GetValueOrDefault("descr_camera", "");
            var hotel = ExistBus.For(call);
            lock (hotel)
            {
                if (!hotel.Rooms.Remove(room))
                    return Answer("2", "camera non in check-in");
                hotel.Events.Add(ExistBus.Event("Check-out camera " + room, call.GetValueOrDefault("data_chiusura", ""), "checkout", room));
            }
            return Answer("0", "OK");
        });

    private static XElement[] Answer(string id, string description) =>
        [new(ExistBus.Ns + "id_esito", id), new(ExistBus.Ns + "descr_esito", description)];
}
