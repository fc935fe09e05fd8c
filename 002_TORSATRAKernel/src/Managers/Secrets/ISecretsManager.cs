/*
 * Reads secure data, saves a license key with its owner and expiry, and records the last check.
 */
namespace TORSATRA.Kernel.Managers.Secrets
{
    public interface ISecretsManager
    {
        SecureData GetSecureData();
        void SaveLicenseKey(string key, string owner, DateOnly expirationDate);
        void UpdateLastCheckedMoment();
    }
}
