/*
 * Seeds the system vacation item whose id is GuidConstants.NotAvailibleGuid at startup, if it is
 * not yet in the database. The query loads only matching ids, so later runs find the row and add
 * nothing. The seeded item has 0 hours and IsSystem set, so the handler refuses to delete it and
 * keeps its hours on edit.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public class VacationScheduleItemStartup : IStartupTask
    {
        private readonly ApplicationDbContext _dbContext;
        public VacationScheduleItemStartup(ApplicationDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task ExecuteAsync(CancellationToken ct = default)
        {
            if (!(await _dbContext.VacationScheduleItems
                .Where(x => x.Id == GuidConstants.NotAvailibleGuid)
                .Select(x => x.Id).ToListAsync(ct)).Contains(GuidConstants.NotAvailibleGuid))
            {
                _dbContext.VacationScheduleItems.Add(new VacationScheduleItemRecord
                {
                    Id = GuidConstants.NotAvailibleGuid,
                    Description = "Not availible",
                    HtmlColor = "#666666",
                    Hours = 0,
                    IsSystem = true
                });
            }

            // On runs where the item already exists nothing was added, and this save writes no
            // rows.
            await _dbContext.SaveChangesAsync(ct);
        }
    }
}
