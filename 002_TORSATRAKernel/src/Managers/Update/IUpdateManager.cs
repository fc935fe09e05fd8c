/*
 * Asynchronously reports, as a bool, whether an update is available.
 */
namespace TORSATRA.Kernel.Managers.Update
{
    public interface IUpdateManager
    {
        Task<bool> IsUpdateAvailableAsync();
    }
}
