namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

/// <summary>
/// The licence the application runs under; the unpaid Community licence is the default.
/// </summary>
public record LicenseInfoDto(bool IsPaidLicense, string Owner, DateOnly ValidTill);
