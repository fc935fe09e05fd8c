/*
 * Keeps one SecureData record in a single file under the user's local application data folder,
 * passed through SimpleProtector and JSON. GetSecureData reads and decodes it. SaveLicenseKey and
 * UpdateLastCheckedMoment each read the current record, change some fields and write the whole
 * record back, so any fields they do not touch are kept.
 */
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Managers.Secrets;

public class SecretsManager : ISecretsManager
{
    private readonly string _filePath;
    private readonly ILogger<ISecretsManager> _logger;

    public SecretsManager(ILogger<ISecretsManager> logger)
    {
        _logger = logger;
        // Stays empty if building the path below throws. File.Exists then reports false for it, so
        // reads give null and writes by the save methods fail inside their own catch blocks and
        // are logged.
        _filePath = "";
        try
        {
            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRAMEVIA Software", "PTP");
            if (!Directory.Exists(dataFolder))
                Directory.CreateDirectory(dataFolder);

            _filePath = Path.Combine(dataFolder, "secrets.dat");

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while creating secrets manger");
        }
    }

    public SecureData? GetSecureData()
    {
        if (!File.Exists(_filePath))
            return null;

        try
        {
            var decrypted = SimpleProtector.Decrypt(File.ReadAllBytes(_filePath));
            return System.Text.Json.JsonSerializer.Deserialize(decrypted, SecureDataJsonContext.Default.SecureData);

        }
        catch
        {
            // Any failure while reading, decoding or parsing gives null, the same result as a
            // missing file, so callers cannot tell the two apart.
            return null;
        }
    }

    public void SaveLicenseKey(string key, string owner, DateOnly expirationDate)
    {

        try
        {
            var data = GetSecureData();
            // A missing or unreadable file is treated as empty, and the write below replaces it
            // with a fresh record.
            if (data == null)
                data = new SecureData();

            data.LicenseKey = key.Trim();
            data.Owner = owner.Trim();
            data.ExpirationDate = expirationDate;
            data.LastCheckedAt = DateOnly.FromDateTime(DateTime.Now);

            var json = System.Text.Json.JsonSerializer.Serialize(data, SecureDataJsonContext.Default.SecureData);

            File.WriteAllBytes(_filePath, SimpleProtector.Encrypt(json));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while storing license information");
        }
    }

    public void UpdateLastCheckedMoment()
    {

        try
        {
            var data = GetSecureData();
            if (data == null)
                data = new SecureData();

            data.LastCheckedAt = DateOnly.FromDateTime(DateTime.Now);

            var json = System.Text.Json.JsonSerializer.Serialize(data, SecureDataJsonContext.Default.SecureData);

            File.WriteAllBytes(_filePath, SimpleProtector.Encrypt(json));
        }

        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while updating last license checkup");
        }
    }

}
