// Stand-ins for the outside services that the project talks to (not the real services): one small
// web program on http://127.0.0.1:5090. Each service is a class implementing IStandIn in a file of
// its own; its answers are computed from the request, and every request it receives is kept so that
// a run can read it back at GET /_sent/{service}.
using System.Collections.Concurrent;
using System.Reflection;

namespace StandIns;

public interface IStandIn
{
    /// <summary>The name under which received requests are kept.</summary>
    string Name { get; }
    void Map(WebApplication app, Recorder recorder);
}

/// <summary>Keeps what each stand-in was sent, in arrival order.</summary>
public class Recorder
{
    private readonly ConcurrentDictionary<string, ConcurrentQueue<object>> _sent = new();

    public void Keep(string service, object request) => _sent.GetOrAdd(service, _ => new()).Enqueue(request);

    public IReadOnlyCollection<object> Sent(string service) => _sent.TryGetValue(service, out var q) ? q.ToArray() : [];
}

public static class Program
{
    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls("http://127.0.0.1:5090");
        var app = builder.Build();
        var recorder = new Recorder();

        foreach (var type in Assembly.GetExecutingAssembly().GetTypes()
                     .Where(t => typeof(IStandIn).IsAssignableFrom(t) && t is { IsClass: true, IsAbstract: false }))
        {
            var standIn = (IStandIn)Activator.CreateInstance(type)!;
            standIn.Map(app, recorder);
            Console.WriteLine($"Stand-in ready: {standIn.Name}");
        }

        app.MapGet("/_sent/{service}", (string service) => Results.Json(recorder.Sent(service)));
        app.Run();
    }
}
