/*
 * Exercises registration by contact number, saving and listing road reports, route storage and the
 * Ret answer through the values endpoints. RegisteredContact and SaveReport chain together: a
 * report is saved only for a contact that Register has just accepted with "Row Added". Most checks
 * read back through the API, while the route is checked straight in its SQLite file.
 */
using Microsoft.Data.Sqlite;

namespace WebService.Tests;

/// <summary>
/// The road reports (ValuesController) on the SQL Server stand-in; each test takes a contact number of its own, and
/// reports and routes name a registered user (their foreign key).
/// </summary>
[Collection("web app")]
public class ValuesTests(WebServiceFixture site)
{
    /// <summary>
    /// Ten digits, from 1,000,000,000 up to 9,999,999,999, drawn at random so that contacts rarely
    /// collide with earlier registrations.
    /// </summary>
    private static string NewContact() => Random.Shared.NextInt64(1_000_000_000, 10_000_000_000).ToString();

    private async Task<string> Register(string contact) => (string)(await site.Send(HttpMethod.Post, "values/validateAndRegUser",
        new { U_Contact = contact, U_Name = $"Ann {site.Tag}", U_Email = "ann@example.org" }))!;

    private async Task<string> RegisteredContact()
    {
        var contact = NewContact();
        Assert.Equal("Row Added", await Register(contact));
        return contact;
    }

    /// <summary>
    /// pic_name is built from the contact so that the report can be picked out of the shared
    /// past-hour list.
    /// </summary>
    private async Task<string> SaveReport(string contact) => (string)(await site.Send(HttpMethod.Post, "values/saveReports",
        new { R_type = "pothole", R_lat = 12.5, R_long = 77.25, pic_name = $"{contact}.jpg", U_contact = contact, verify_status = "new" }))!;

    [Fact]
    public async Task RegisteredUserHasItsInfo()
    {
        var contact = NewContact();
        Assert.Equal("Row Added", await Register(contact));
        var user = await site.Get($"values/getUserInfo?contactNum={contact}");
        Assert.Equal($"Ann {site.Tag}", (string)user!["U_Name"]!);
        Assert.True((int)user["U_Id"]! > 0);
    }

    [Fact]
    public async Task ContactNumberRegistersOnce()
    {
        var contact = NewContact();
        await Register(contact);
        // Registering the same contact again answers with a message rather than an error status.
        Assert.Equal("This contact number already exists. Use another contact number", await Register(contact));
    }

    [Fact]
    public async Task SavedReportIsAmongTheUsersReports()
    {
        var contact = await RegisteredContact();
        Assert.Equal("Row Added", await SaveReport(contact));
        var report = Assert.Single((await site.Get($"values/getUserReports?contactNum={contact}"))!.AsArray());
        Assert.Equal(("pothole", 12.5, "new"), ((string)report!["R_type"]!, (double)report["R_lat"]!, (string)report["verify_status"]!));
    }

    [Fact]
    public async Task PastHourReportsHoldOneJustSaved()
    {
        var contact = await RegisteredContact();
        await SaveReport(contact);
        var reports = (await site.Get("values/pastHourReports"))!.AsArray();
        Assert.Contains(reports, r => (string)r!["pic_name"]! == $"{contact}.jpg");
    }

    [Fact]
    public async Task RegisteredRouteIsStored()
    {
        var contact = await RegisteredContact();
        var route = new { Source_latitude = 1.5, Source_longitude = 2.5, Des_latitude = 3.5, Des_longitude = 4.5, U_contact = contact };
        Assert.Equal("Row Added", (string)(await site.Send(HttpMethod.Post, "values/registerRoute", route))!);
        // Routes are read from RoadioDB.db in the run folder, not from the webservice.db that
        // site.Sql opens.
        using var db = new SqliteConnection($"Data Source={site.Root}/001_WebService/.run/RoadioDB.db");
        db.Open();
        using var command = db.CreateCommand();
        command.CommandText = "SELECT Des_longitude FROM Routes WHERE U_contact = $contact";
        command.Parameters.AddWithValue("$contact", contact);
        // ExecuteScalar boxes the SQLite REAL as a double, so it compares equal to 4.5.
        Assert.Equal(4.5, command.ExecuteScalar());
    }

    [Fact]
    public async Task RetAnswers() => Assert.Equal("Jalvelin", (string)(await site.Get("values/Ret"))!);
}
