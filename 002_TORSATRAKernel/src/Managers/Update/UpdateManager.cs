/*
 * Asks a configured URL for the latest version number and compares it with the running version.
 * IsUpdateAvailableAsync calls GetLatestVersionAsync at most once per successful calendar day and
 * reuses the answer until the local date changes.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace TORSATRA.Kernel.Managers.Update;

/// <summary>
/// The lower-case property name matches the JSON key latest_version expected in the response.
/// </summary>
public record VersionInfoDto(string latest_version);


public class UpdateManager : IUpdateManager
{
    private readonly ILogger<UpdateManager> _logger;
    private readonly IApplicationSettingsContext _appContext;

    /// <summary>
    /// Shared by every instance, so all requests reuse one client.
    /// </summary>
    private static readonly HttpClient _httpClient = new HttpClient();
    private readonly string VersionUrl;
    private bool _isUpdateAvailableCached = false;
    private DateOnly _lastCheck = DateOnly.MinValue;

    public UpdateManager(IApplicationSettingsContext appContext, IConfiguration configuration, ILogger<UpdateManager> logger)
    {
        VersionUrl = configuration[ConfigConstants.UpdateCheckUrl] ?? "";
        _logger = logger;
        _appContext = appContext;
    }

    public async Task<string?> GetLatestVersionAsync(int timeoutSeconds = 5)
    {
        // Cancels the request after the given number of seconds, which surfaces as
        // OperationCanceledException and yields null.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds));

        try
        {
            
            var data = await _httpClient.GetFromJsonAsync<VersionInfoDto>(VersionUrl, cts.Token);

            return data?.latest_version;
        }
        catch (OperationCanceledException)
        {
            // Timeout reached 
            return null;
        }
        catch (HttpRequestException)
        {
            // Handle network issues
            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public async Task<bool> IsUpdateAvailableAsync()
    {
        int timeoutSeconds = 5;
        string currentVersion = _appContext.Version;
        if (_lastCheck == DateOnly.FromDateTime(DateTime.Now))
            return _isUpdateAvailableCached;

        string? latestVersion = await GetLatestVersionAsync(timeoutSeconds);

        if (string.IsNullOrEmpty(latestVersion))
        {
            _logger.LogDebug($"Could not check for the latest version");
            // A failed fetch leaves _lastCheck unchanged, so the next call tries again instead of
            // reusing the cached answer.
            return false;
        }


        _lastCheck = DateOnly.FromDateTime(DateTime.Now);
        // This is plain string inequality: "1.2.1" against "1.2.0" is true, and so is any other
        // difference, including an older remote version.
        _isUpdateAvailableCached = latestVersion != currentVersion;

        _logger.LogDebug($"The latest version is {latestVersion} and this version is {currentVersion}");

        return latestVersion != currentVersion;
    }

}
