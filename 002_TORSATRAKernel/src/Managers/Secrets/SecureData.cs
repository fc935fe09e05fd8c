/*
 * Holds the license fields that the secrets manager stores, with a source-generated JSON context.
 * Defaults are empty strings and DateOnly.MinValue.
 */
using System.Text.Json.Serialization;

namespace TORSATRA.Kernel.Managers.Secrets;
public class SecureData
{
    public string LicenseKey { get; set; } = string.Empty;
    public string Owner { get; set; } = string.Empty;
    public DateOnly ExpirationDate { get; set; } = DateOnly.MinValue;
    public DateOnly LastCheckedAt { get; set; } = DateOnly.MinValue;
}

[JsonSerializable(typeof(SecureData))]
public partial class SecureDataJsonContext : JsonSerializerContext
{
}
