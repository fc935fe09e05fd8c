// Stand-in for the SMS gateway (not the real service) that the 001 web app's SMSController and UsersController
// call: GET /sms/send?uid=&pwd=&mobile=&msg=&sid=&type=0&dtTimeNow=&entityid=&tempid=. A request with user, password,
// mobile number and message is taken: the answer, as plain text, is its reference number (100001, 100002, ...);
// one without them gets "Error: " and what it lacks. Every request, with its answer, is kept under "sms".
namespace StandIns;

public class SmsGateway : IStandIn
{
    private int _sent;

    public string Name => "sms";

    public void Map(WebApplication app, Recorder recorder)
    {
        app.MapGet("/sms/send", (HttpRequest request) =>
        {
            var query = request.Query;
            var missing = new[] { "uid", "pwd", "mobile", "msg" }.Where(k => string.IsNullOrEmpty(query[k])).ToArray();
            var answer = missing.Length > 0 ? "Error: missing " + string.Join(", ", missing) : (100000 + Interlocked.Increment(ref _sent)).ToString();
            recorder.Keep(Name, new { answer, mobile = (string?)query["mobile"], msg = (string?)query["msg"], sid = (string?)query["sid"], tempid = (string?)query["tempid"] });
            return Results.Text(answer);
        });
    }
}
