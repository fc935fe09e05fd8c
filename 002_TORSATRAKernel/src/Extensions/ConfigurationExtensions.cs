/*
 * Adds a per-user AppSettings.json under the local application data folder to the configuration
 * builder only when that file exists; otherwise the builder is returned unchanged and the settings
 * already in it are used. The folder is created up front even when no file is found.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using System.Linq;
using static System.Environment;

namespace TORSATRA.Kernel.Extensions;

/// <summary>
/// Use this to get the desired Application Settings
/// </summary>
public static class ConfigurationExtensions
{
    public static IConfigurationBuilder AddUserAppSettings(this IConfigurationBuilder configuration)
    {
        var pathRoot = Path.Combine(GetFolderPath(SpecialFolder.LocalApplicationData), "BRAMEVIA Software", "PTP");
        if (!Directory.Exists(pathRoot))
        {
            Directory.CreateDirectory(pathRoot);
        }
        var filePath = Path.Combine(pathRoot, "AppSettings.json");
        
        if (File.Exists(filePath))
        {
            Console.WriteLine("Using AppSettings.json from: " + pathRoot);
            // The file was just found, but optional: true keeps a later build from failing if it
            // is removed, and reloadOnChange lets edits apply while running.
            return configuration.AddJsonFile(filePath, optional: true, reloadOnChange: true);
        }
        else
        {
            Console.WriteLine("Default AppSettings.json used.");
            return configuration;
        }
    }
}
