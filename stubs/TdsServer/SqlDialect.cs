// Part of the SQL Server stand-in (see Program.cs): puts the T-SQL forms that the web app's calls use in SQLite's words.
using System.Text.RegularExpressions;

namespace TdsServer;

public static class SqlDialect
{
    public static string ToSqlite(string sql) => Regex.Replace(sql, @"\[dbo\]\.", "", RegexOptions.IgnoreCase);
}
