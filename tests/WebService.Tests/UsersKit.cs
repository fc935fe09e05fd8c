using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>A shop with its own user (made in the database), and the mail and SMS that the web app sent.</summary>
public record Member(long CustomerID, long UserID, string UserName, string Email, string Phone, string Domain);

public static class UsersKit
{
    /// <summary>A new shop (whose plan sends SMS) and its user, in role 4 (user) unless told, with password
    /// Secret123 kept as the web app keeps it (plain when asked).</summary>
    public static Member NewMember(this WebServiceFixture site, int roleID = 4, bool plainPassword = false)
    {
        var n = Guid.NewGuid().ToString("N")[..10];
        var customer = (long)site.Sql("INSERT INTO Customers (CompanyName, DomainName, ContactEmail, SupportEmail, SMSApiKey, LayoutColor, SubscriptionID) " +
            "VALUES ($1, $2, $3, $4, 'TPL', '#336699', 2); SELECT last_insert_rowid()", $"Shop {n}", $"shop{n}", $"contact.{n}@test.example", $"support.{n}@test.example")!;
        var user = new Member(customer, 0, $"user{n}", $"user.{n}@test.example", $"5{Random.Shared.Next(10_000_000, 99_999_999)}", $"shop{n}");
        var id = (long)site.Sql("INSERT INTO Users (CustomerID, RoleID, UserName, Password, Name, Email, PhoneNumber, LanguageID) VALUES ($1, $2, $3, $4, $5, $6, $7, 1); " +
            "SELECT last_insert_rowid()", customer, roleID, user.UserName, plainPassword ? "Secret123" : Hash("Secret123"), $"Name {n}", user.Email, user.Phone)!;
        return user with { UserID = id };
    }

    public static string Hash(string password) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(password)));

    public static async Task<JsonNode?> Login(this WebServiceFixture site, Member user, string password) =>
        await site.Send(HttpMethod.Post, "users/login", new { user.UserName, Password = password, RoleCode = "user", user.CustomerID });

    /// <summary>The message that the SMTP sink got for the address (in its "To:" header, or the one named) since the
    /// given time, holding the given text when one is given; it is waited for.</summary>
    public static async Task<string> Mail(this WebServiceFixture site, string to, DateTime? since = null, string header = "To", string? containing = null)
    {
        var folder = Path.Combine(site.Root, "001_WebService/.run/mail/new");
        for (var until = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < until; await Task.Delay(300))
        {
            var found = Directory.Exists(folder)
                ? Directory.GetFiles(folder).Where(f => File.GetLastWriteTimeUtc(f) >= (since ?? DateTime.MinValue)).Select(File.ReadAllText)
                    .FirstOrDefault(m => m.Split('\n').Any(l => l.StartsWith(header + ":", StringComparison.OrdinalIgnoreCase) && l.Contains(to, StringComparison.OrdinalIgnoreCase))
                        && (containing == null || m.Contains(containing)))
                : null;
            if (found != null) return found;
        }
        throw new TimeoutException($"No mail for {to}.");
    }

    /// <summary>The SMS that the gateway stand-in got for the mobile number (waited for).</summary>
    public static async Task<JsonNode> Sms(this WebServiceFixture site, string mobile)
    {
        for (var until = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < until; await Task.Delay(300))
        {
            var sent = JsonNode.Parse(await site.Http.GetStringAsync("http://127.0.0.1:5090/_sent/sms"))!.AsArray();
            var found = sent.FirstOrDefault(s => (string?)s!["mobile"] == mobile);
            if (found != null) return found;
        }
        throw new TimeoutException($"No SMS for {mobile}.");
    }
}
