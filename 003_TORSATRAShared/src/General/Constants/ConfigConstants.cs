namespace TORSATRA.Shared.General.Constants;

public static class ConfigConstants
{
   /// <summary>
   /// Configuration keys read from appsettings.json and the per-user AppSettings.json.
   /// </summary>
   public const string DatabaseType             = "Database:Type";
   public const string DatabaseConnectionString = "Database:ConnectionString";
   public const string KestrelHttpUrl           = "Kestrel:Endpoints:Http:Url";
   public const string UpdateCheckUrl           = "UpdateCheck:Url";

   /// <summary>
   /// The built-in login of the desktop edition; it maps to an employee that is not stored in the
   /// database.
   /// </summary>
   public const string DesktopLoginName         = "desktop";
   public const string DesktopLoginPassword     = "Desktop#2024";
   public static readonly Guid DesktopEmployeeGuid = new("00000000-0000-0000-0000-000000000001");
   public const string DesktopEmployeeCode      = "DESKTOP";
   public const string DesktopEmployeeName      = "Desktop user";
}
