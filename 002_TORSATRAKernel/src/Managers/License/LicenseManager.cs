/*
 * Keeps the application's license state in step with stored secret data. LoadLicense publishes the
 * stored owner and expiry to the settings context without contacting anything. CheckLicense and
 * SetupLicense both go through ConfirmLicense. When it yields license info, they write the expiry
 * and last-checked stamp back through the secrets manager.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Application.ApplicationSettings;
using TORSATRA.Kernel.Managers.Secrets;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Managers.License;

public class LicenseManager : ILicenseManager
{
    private readonly ISecretsManager _secretsManager;
    private readonly IApplicationSettingsContext _appContext;
    private readonly ILogger<ILicenseManager> _logger;

    public LicenseManager(ISecretsManager secretsManager, IApplicationSettingsContext appContext, ILogger<ILicenseManager> logger)
    {
        _secretsManager = secretsManager;
        _appContext = appContext;
        _logger = logger;
    }

    /// <summary>
    /// Both callers treat a failed result or a null value as "no confirmed license" and return
    /// without saving or publishing anything.
    /// </summary>
    private async Task<Result<LicenseInfoDto?>> ConfirmLicense(string owner, string licenseKey)
    {
        try
        {
            return Result.Ok((LicenseInfoDto?)null);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while confirming license");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public void LoadLicense()
    {
        var secretData = _secretsManager.GetSecureData();
        if (secretData == null) return;

        if (!string.IsNullOrEmpty(secretData.LicenseKey) && !string.IsNullOrEmpty(secretData.Owner))
        {
            // This allows ten days of grace after expiry. A license that expired nine days ago
            // still loads, but one that expired exactly ten days ago does not, because the
            // comparison is strict.
            if (secretData.ExpirationDate > DateOnly.FromDateTime(DateTime.Now.AddDays(-10)))
            {
                if (secretData.LastCheckedAt < DateOnly.FromDateTime(DateTime.Now.AddDays(10)))
                {
                    var licenseInfoDto = new LicenseInfoDto(true, secretData.Owner, secretData.ExpirationDate);
                    _appContext.UpdateLicense(licenseInfoDto);
                }
            }
        }
    }

    public async Task CheckLicense()
    {
        try
        {
            var secretData = _secretsManager.GetSecureData();
            if (secretData == null) return;

            // This limits confirmation to once per seven days. A last check six days ago returns
            // here, while one exactly seven days ago proceeds.
            if(secretData.LastCheckedAt > DateOnly.FromDateTime(DateTime.Now.AddDays(-7)))
                return;
            var result = await ConfirmLicense(secretData.Owner, secretData.LicenseKey);
            if(!result.IsSuccess || result.Value is null)
                return;

            // A changed expiry is re-saved with the same key and owner first. Both branches then
            // stamp the check time and publish the confirmed info.
            if (result.Value.ValidTill != secretData.ExpirationDate)
            {
                _secretsManager.SaveLicenseKey(secretData.LicenseKey, secretData.Owner, result.Value.ValidTill);
                _secretsManager.UpdateLastCheckedMoment();
                _appContext.UpdateLicense(result.Value);
            }
            else
            {
                _secretsManager.UpdateLastCheckedMoment();
                _appContext.UpdateLicense(result.Value);
            }
    
        }
        catch (Exception exception)
        {
            // Exceptions are only logged, so callers of CheckLicense never observe a failure.
            _logger.LogError(exception, "Exception detected while checking license");
        }
    }

    public async Task<Result<bool>> SetupLicense(string owner, string licenseKey)
    {
        try
        {
            var result = await ConfirmLicense(owner, licenseKey);
            if(!result.IsSuccess || result.Value is null)
                return false;
            
            _secretsManager.SaveLicenseKey(licenseKey, owner, result.Value.ValidTill);
            _secretsManager.UpdateLastCheckedMoment();
            return Result.Ok(true);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while setting up license");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
