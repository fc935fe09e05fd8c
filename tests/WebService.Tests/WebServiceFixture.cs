using System.Diagnostics;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;

namespace WebService.Tests;

/// <summary>
/// Starts the web app as the README does (001_WebService/start.sh, here without its build) and waits for its home
/// page; then adds a shop of its own to the web app's database (customers and products have no API of their own
/// among these controllers), named with a tag of its own so that other data does not count.
/// </summary>
public sealed class WebServiceFixture : IDisposable
{
    public const string Api = "http://127.0.0.1:8080/api/en/";
    private readonly Process _site;
    private string _database = "";
    public HttpClient Http { get; } = new() { Timeout = TimeSpan.FromMinutes(2) };
    public string Tag { get; } = Guid.NewGuid().ToString("N")[..8];
    public string Root { get; }
    public long CustomerID, ChildCustomerID, BrandID, ShirtID, ScarfID;
    public long CategoryA = Random.Shared.Next(1_000_000, 2_000_000), CategoryB;

    public WebServiceFixture()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "TORSATRA.sln")))
            root = Path.GetDirectoryName(root)!;
        Root = root;
        _site = Process.Start(new ProcessStartInfo("bash", ["001_WebService/start.sh", "--no-build"])
        {
            WorkingDirectory = root, RedirectStandardOutput = true, RedirectStandardError = true
        })!;
        _site.OutputDataReceived += (_, _) => { };
        _site.ErrorDataReceived += (_, _) => { };
        _site.BeginOutputReadLine();
        _site.BeginErrorReadLine();
        try
        {
            Seed(root);
        }
        catch
        {
            Dispose(); // a site that started but can't be used is stopped again
            throw;
        }
    }

    private void Seed(string root)
    {
        var until = DateTime.UtcNow.AddMinutes(3);
        while (true)
        {
            try
            {
                if (Http.GetAsync("http://127.0.0.1:8080/").Result.IsSuccessStatusCode) break;
            }
            catch (AggregateException) when (DateTime.UtcNow < until) { }
            if (DateTime.UtcNow > until) throw new TimeoutException("The web app did not start.");
            Thread.Sleep(500);
        }
        Get("GetCompany").Wait(); // the first call to the data layer creates the database
        CategoryB = CategoryA + 1;
        _database = $"Data Source={root}/001_WebService/src/WebService/App_Data/webservice.db";
        using var db = new SqliteConnection(_database);
        db.Open();
        CustomerID = Insert(db, "INSERT INTO Customers (CompanyName) VALUES ($1)", $"Shop {Tag}");
        ChildCustomerID = Insert(db, "INSERT INTO Customers (CompanyName, ParentCustomerID) VALUES ($1, $2)", $"Kids {Tag}", CustomerID);
        BrandID = Insert(db, "INSERT INTO ProductBrands (BrandName, CustomerID) VALUES ($1, $2)", $"Brand {Tag}", CustomerID);
        const string product = "INSERT INTO Products (ProductIdManual, Name, CustomerID, BrandID, Material, Price, Votes, StockValue, StockBalanceAlert) VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9)";
        ShirtID = Insert(db, product, $"S-{Tag}", $"Shirt {Tag}", CustomerID, BrandID, $"Cotton {Tag}", 10, 5, 3, 5);
        ScarfID = Insert(db, product, $"W-{Tag}", $"Scarf {Tag}", ChildCustomerID, BrandID, $"Wool {Tag}", 20, 9, 0, 2);
        Insert(db, "INSERT INTO Product_Categories (ProductID, CategoryID) VALUES ($1, $2), ($3, $4)", ShirtID, CategoryA, ScarfID, CategoryB);
    }

    /// <summary>Runs SQL on the web app's database, with the values as $1, $2, ...; gives the first value it answers.</summary>
    public object? Sql(string sql, params object?[] values)
    {
        using var db = new SqliteConnection(_database);
        db.Open();
        using var command = db.CreateCommand();
        command.CommandText = sql;
        for (var i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("$" + (i + 1), values[i] ?? DBNull.Value);
        return command.ExecuteScalar();
    }

    private static long Insert(SqliteConnection db, string sql, params object[] values)
    {
        using var command = db.CreateCommand();
        command.CommandText = sql + "; SELECT last_insert_rowid()";
        for (var i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("$" + (i + 1), values[i]);
        return (long)command.ExecuteScalar()!;
    }

    public async Task<JsonNode?> Get(string path) => await Read(await Http.GetAsync(Api + path));

    public async Task<JsonNode?> Send(HttpMethod method, string path, object? body = null) =>
        await Read(await Http.SendAsync(new HttpRequestMessage(method, Api + path) { Content = body == null ? null : JsonContent.Create(body) }));

    private static async Task<JsonNode?> Read(HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}: {text}");
        return text.Length == 0 ? null : JsonNode.Parse(text);
    }

    public void Dispose()
    {
        _site.Kill(entireProcessTree: true);
        _site.WaitForExit();
    }
}

[CollectionDefinition("web app")]
public class WebAppCollection : ICollectionFixture<WebServiceFixture>;
