namespace TORSATRA.Shared.General.Interfaces;

/// <summary>
/// Implement this for anything you need to run at startup (e.g., DB seeding).
/// Multiple implementations can be registered.
/// </summary>
public interface IStartupTask
{
    /// <summary>
    /// Every registered implementation runs at startup. The token lets the host cancel a long task
    /// such as seeding.
    /// </summary>
    Task ExecuteAsync(CancellationToken ct = default);
}
