/*
 * Holds fixed English texts for five failures: a missing connection string, a database type the
 * desktop edition rejects, an unknown database type, an unreachable database and an unknown user
 * right.
 */
namespace TORSATRA.Shared.General;

public static class ExceptionMessages
{
   /// <summary>
   /// Texts of the exceptions that stop startup or a request.
   /// </summary>
   public const string AppSettings_ConnectionString            = "The database connection string is missing in the application settings.";
   public const string AppSettings_DatabaseNotSupported_Dektop = "The desktop edition only supports a SQLite database.";
   public const string AppSettings_Unknown_DatabaseType        = "The database type in the application settings is unknown.";
   public const string Database_Offline                        = "The database can not be reached.";
   public const string UnknownUserRight                        = "The requested user right is unknown.";
}
