/*
 * Reads the ApplicationSettings section into ApplicationSettingsFileDto and writes a changed DTO
 * back to the per-user JSON file. FromConfig and Save use the same key layout (Culture:WeekFormat,
 * Company:Name, Company:ScheduleHoursDay, Modules), so saved values read back unchanged.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using TORSATRA.Shared.General.Enumerations;
using Microsoft.Extensions.Configuration;

namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

public record CultureSettingsDto(WeekDefinition WeekFormat);

public record CompanySettingsDto(string Name, int ScheduleHoursDay);

public record ApplicationSettingsFileDto(CultureSettingsDto Culture, CompanySettingsDto Company, ApplicationModules Modules);

/// <summary>
/// The "ApplicationSettings" section of the configuration. Changes are written to the per-user
/// AppSettings.json, the file that AddUserAppSettings loads.
/// </summary>
public static class ApplicationSettingsFile
{
    public const string SectionName = "ApplicationSettings";

    public static ApplicationSettingsFileDto FromConfig(IConfiguration configuration)
    {
        var section = configuration.GetSection(SectionName);
        // Missing keys take defaults: ISO weeks, an empty company name, 8 scheduled hours a day
        // and no modules.
        var weekFormat = section.GetValue("Culture:WeekFormat", WeekDefinition.ISO);
        var name = section.GetValue("Company:Name", "") ?? "";
        var hours = section.GetValue("Company:ScheduleHoursDay", 8);
        // Save writes Modules as its number and the week format as its name, for example ISO; the
        // configuration binder parses either form back into the enum.
        var modules = section.GetValue("Modules", ApplicationModules.None);
        return new ApplicationSettingsFileDto(new CultureSettingsDto(weekFormat), new CompanySettingsDto(name, hours), modules);
    }

    public static void Save(ApplicationSettingsFileDto settings)
    {
        var pathRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRAMEVIA Software", "PTP");
        // Needed on the first save, when the folder does not exist yet; it does nothing when the
        // folder is already there.
        Directory.CreateDirectory(pathRoot);
        var filePath = Path.Combine(pathRoot, "AppSettings.json");

        // Other keys of the file are kept; only this section is replaced.
        JsonObject root = File.Exists(filePath) ? JsonNode.Parse(File.ReadAllText(filePath)) as JsonObject ?? new JsonObject() : new JsonObject();
        // If the file holds valid JSON that is not an object, it starts over as an empty object.
        // Invalid JSON makes Parse throw, and the handler's Store logs that and reports a failure.
        root[SectionName] = new JsonObject
        {
            ["Culture"] = new JsonObject { ["WeekFormat"] = settings.Culture.WeekFormat.ToString() },
            ["Company"] = new JsonObject { ["Name"] = settings.Company.Name, ["ScheduleHoursDay"] = settings.Company.ScheduleHoursDay },
            ["Modules"] = (int)settings.Modules
        };
        // The whole file is rewritten, with the other top-level keys carried over from root.
        File.WriteAllText(filePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }
}
