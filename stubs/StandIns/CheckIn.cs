// Stand-in for the hotel TV service's CheckIn SOAP service (existbus; not the real one), used by
// LanneNix. checkin(codice_hotel, id_chiave_hotel, descr_camera, data_apertura) checks the room in
// and gives it a new four-digit PIN: id_esito "0", descr_esito "OK", pin_corrente. A missing room or
// a data_apertura that is not yyyyMMddHHmmss gets id_esito "1" and nothing changes.
using System.Globalization;
using System.Xml.Linq;

namespace StandIns;

public class CheckIn : IStandIn
{
    public string Name => "checkin";

    public void Map(WebApplication app, Recorder recorder) =>
        ExistBus.Map(app, recorder, Name, "/existbus/CheckIn.asmx", "checkin", call =>
        {
            var room = call.GetValueOrDefault("descr_camera", "");
            var date = call.GetValueOrDefault("data_apertura", "");
            if (room == "" || !DateTime.TryParseExact(date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                return Answer("1", "dati della camera non validi", "");
            var pin = Random.Shared.Next(10000).ToString("D4");
            var hotel = ExistBus.For(call);
            lock (hotel)
            {
                hotel.Rooms[room] = pin;
                hotel.Events.Add(ExistBus.Event("Check-in camera " + room, date, "checkin", room));
            }
            return Answer("0", "OK", pin);
        });

    private static XElement[] Answer(string id, string description, string pin) =>
    [
        new(ExistBus.Ns + "id_esito", id),
        new(ExistBus.Ns + "descr_esito", description),
        new(ExistBus.Ns + "pin_corrente", pin),
    ];
}
