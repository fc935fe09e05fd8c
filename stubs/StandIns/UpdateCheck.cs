// Stand-in for the planner's update server (not the real one). GET /version-check/ answers
// {"latest_version": ...}; the latest version starts as the one asked about in ?current= (or "1.1")
// and a POST /version-check/?latest=X sets it, so a run can make an update appear.
namespace StandIns;

public class UpdateCheck : IStandIn
{
    private string? _latest;

    public string Name => "update-check";

    public void Map(WebApplication app, Recorder recorder)
    {
        app.MapGet("/version-check/", (HttpRequest request) =>
        {
            recorder.Keep(Name, new { request.Path, Query = request.QueryString.Value });
            return Results.Json(new { latest_version = _latest ?? request.Query["current"].FirstOrDefault() ?? "1.1" });
        });
        app.MapPost("/version-check/", (string latest) =>
        {
            _latest = latest;
            return Results.Ok();
        });
    }
}
