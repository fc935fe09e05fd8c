/*
 * Loads, checks and sets up a license from an owner and key.
 */
using FluentResults;

namespace TORSATRA.Kernel.Managers.License
{
    public interface ILicenseManager
    {
        void LoadLicense();
        Task CheckLicense();
        Task<Result<bool>> SetupLicense(string owner, string licenseKey);
    }
}
