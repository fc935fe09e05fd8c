// Stand-in for the URL shortener (tinyurl's api-create.php and its short addresses; not the real service), used
// by the 001 web app's ProductBrandController. GET /tinyurl/api-create.php?url=X answers, as plain text, a short
// address http://<this host>/tinyurl/<code>, the code taken from a hash of X; GET /tinyurl/<code> redirects
// (301) to X, and an unknown code gets 404.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace StandIns;

public class UrlShortener : IStandIn
{
    private readonly ConcurrentDictionary<string, string> _urls = new();

    public string Name => "tinyurl";

    public void Map(WebApplication app, Recorder recorder)
    {
        app.MapGet("/tinyurl/api-create.php", (HttpRequest request, string url) =>
        {
            recorder.Keep(Name, new { request.Path, url });
            var code = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(url)))[..8].ToLowerInvariant();
            _urls[code] = url;
            return Results.Text($"{request.Scheme}://{request.Host}/tinyurl/{code}");
        });
        app.MapGet("/tinyurl/{code}", (HttpRequest request, string code) =>
        {
            recorder.Keep(Name, new { request.Path });
            return _urls.TryGetValue(code, out var url) ? Results.Redirect(url, permanent: true) : Results.NotFound();
        });
    }
}
