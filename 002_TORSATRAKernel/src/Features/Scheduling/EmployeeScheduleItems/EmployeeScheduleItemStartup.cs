/*
 * Startup task that ensures the two fixed system schedule items exist in the database. It reads
 * which of the two known ids are already stored and adds a record only for each missing id. It
 * then saves once at the end. Existing rows are left unchanged, so a repeated run adds nothing
 * once both exist.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    public class EmployeeScheduleItemStartup : IStartupTask
    {
        private readonly ApplicationDbContext _dbContext;

        /// <summary>
        /// Constructor.
        /// </summary>
        public EmployeeScheduleItemStartup(ApplicationDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Set hard coded system items.
        /// </summary>
        public async Task ExecuteAsync(CancellationToken ct = default)
        {
            // One query checks both ids at once; the list holds zero, one or two ids.
            var existingIds = await _dbContext.EmployeeScheduleItems.Where(x => x.Id == GuidConstants.DoubleAssignmentGuid || x.Id == GuidConstants.OccupiedGuid).Select(x => x.Id).ToListAsync(ct);

            if (!existingIds.Contains(GuidConstants.DoubleAssignmentGuid))
            {
                // Code keeps its empty default and Hours is 0. IsSystem makes projections report
                // this item as ProjectSystem.
                var systemItem = new EmployeeScheduleItemRecord
                {
                    Id = GuidConstants.DoubleAssignmentGuid,
                    Description = "Double",
                    HtmlColor = "#FF0000",
                    Hours = 0,
                    IsSystem = true
                };
                _dbContext.EmployeeScheduleItems.Add(systemItem);
            }
            if (!existingIds.Contains(GuidConstants.OccupiedGuid))
            {
                var systemItem = new EmployeeScheduleItemRecord
                {
                    Id = GuidConstants.OccupiedGuid,
                    Description = "Occupied",
                    HtmlColor = "#CCCCCC",
                    Hours = 0,
                    IsSystem = true
                };
                _dbContext.EmployeeScheduleItems.Add(systemItem);
            }
            // A single save commits both inserts together; when both ids already existed, there is
            // nothing to write.
            await _dbContext.SaveChangesAsync(ct);
        }
    }
}
