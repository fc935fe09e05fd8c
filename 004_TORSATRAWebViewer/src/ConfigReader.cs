/*
 * Adds an optional per-user JSON settings file, kept under the local application data folder, to a
 * configuration builder. The folder is created if missing.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.IO;

namespace TORSATRA.WebViewer
{
    public static class ConfigReader
    {
        public static IConfigurationBuilder AddUserAppSettings(this IConfigurationBuilder configuration)
        {
            string aCommonDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRAMEVIA Software", "PTP");
            if (!Directory.Exists(aCommonDataDir))
            {
                Directory.CreateDirectory(aCommonDataDir);
            }

            string aUserSettingsFilePath = Path.Combine(aCommonDataDir, "AppSettings.json");

            // The file is registered only if it exists at startup. Otherwise the builder is
            // returned unchanged, so only earlier sources apply.
            if (File.Exists(aUserSettingsFilePath))
            {
                Console.WriteLine("Using AppSettings.json from: " + aCommonDataDir);
                return configuration.AddJsonFile(aUserSettingsFilePath, optional: true, reloadOnChange: true);
            }

            Console.WriteLine("Default AppSettings.json used.");
            return configuration;
        }
    }
}
