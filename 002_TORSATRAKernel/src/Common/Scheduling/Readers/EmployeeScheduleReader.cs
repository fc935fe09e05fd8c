/*
 * Builds read-only schedule grids from the employee schedule, year schedule, vacation schedule and
 * schedule-group links in the database context. Each grid is keyed by employee or by schedule
 * group, and then by day. Each public method runs its own no-tracking queries, then merges the
 * rows in memory into nested dictionaries of ScheduleItemDto. A per-method precedence decides
 * which item a day holds when sources collide. Year schedule rows are never filtered by employee
 * or group, so every employee in a result gets the same year items. The methods share only the
 * injected context and logger; any exception is logged and returned as a failed Result instead of
 * being thrown.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

/// <summary>
/// Implements IEmployeeScheduleReader over ApplicationDbContext; every method loads what it needs
/// itself, so calls do not depend on one another or on call order.
/// </summary>
internal class EmployeeScheduleReader(ApplicationDbContext dbContext,ILogger<IEmployeeScheduleReader> logger) : IEmployeeScheduleReader
{
    /// <summary>
    /// Every query through this context uses AsNoTracking, so loaded entities are not attached to
    /// the change tracker and nothing here writes back.
    /// </summary>
    private readonly ApplicationDbContext _dbContext = dbContext;
    /// <summary>
    /// Categorised under the interface type and used only in the catch blocks.
    /// </summary>
    private readonly ILogger<IEmployeeScheduleReader> _logger = logger;

    /// <summary>
    /// Grid for one schedule group. Every employee linked to the group gets an inner day map, even
    /// if it stays empty. Later loops overwrite earlier ones, so a year item beats a vacation item,
    /// which beats the group's project item. When operationalItem is non-null, every vacation day
    /// shows that same item instead of the leave type.
    /// </summary>
    public async Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeSchedulePerGroup(Guid scheduleGroupId, DateOnly startDate, DateOnly endDate,ScheduleItemDto operationalItem)
    {
        // Any exception from the queries or the merge is caught below and reported as
        // ApplicationError.ExceptionDetected; the same pattern wraps every method.
        try
        {
            // Only this group's entries, with both ends of the range inclusive; ScheduleType is
            // included because each item is built from its fields.
            var projectSchedule = await _dbContext.EmployeeSchedule.AsNoTracking()
                .Where(c => c.ScheduleGroupId == scheduleGroupId && c.Timestamp >= startDate && c.Timestamp <= endDate)
                .Include(link => link.ScheduleType).ToListAsync();
            // No group or employee filter: each year row in range is later stamped onto every
            // employee.
            var yearData = await _dbContext.YearSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                .Include(link => link.ScheduleType).ToListAsync();
            // Membership comes from the link table rather than from schedule entries, so linked
            // employees with no entries in the range still appear.
            var linkedEmployees = await _dbContext.ScheduleGroupEmployeeLinks.AsNoTracking()
                .Where(c => c.ScheduleGroupId == scheduleGroupId)
                .Select(c => c.EmployeeId).ToListAsync();
            // linkedEmployees is an in-memory list, and Contains on it becomes a set-membership
            // filter in the database query.
            var employees = await _dbContext.Employees.AsNoTracking()
              .Where(c => linkedEmployees.Contains(c.Id))
              .EmployeeToDto().ToListAsync();
            // Leave is loaded for the linked employees without regard to group, since the vacation
            // rows are matched on employee only.
            var vacationSchedule = await _dbContext.VacationSchedule.AsNoTracking()
               .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && linkedEmployees.Contains(c.EmployeeId))
               .Include(link => link.ScheduleType).ToListAsync();

            var result = new Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>();
            foreach (var employee in employees)
            {
                // Created before filling, so an employee with no data still appears with an empty
                // day map.
                result[employee] = [];
                // Project entries are written first; IsSystem on the type picks ProjectSystem over
                // Project. If two entries share a day, the later one in the list wins.
                foreach (var item in projectSchedule.Where(c => c.EmployeeId == employee.Id))
                    result[employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                        item.ScheduleType.Description, item.ScheduleType.Hours,
                         item.ScheduleType.IsSystem ? ScheduleItemType.ProjectSystem : ScheduleItemType.Project);

                // Written after the project items, so a leave day replaces that day's project
                // item.
                foreach (var item in vacationSchedule.Where(c => c.EmployeeId == employee.Id))
                {
                    // With a null operationalItem the leave type's own fields are used; otherwise
                    // the one supplied object is stored for every leave day.
                    if(operationalItem == null)
                        result[employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                                        item.ScheduleType.Description, item.ScheduleType.Hours,
                                         item.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                    else { result[employee][item.Timestamp] = operationalItem; }
                }

                // Last pass, so a year item overrides both sources. Example: project entry, leave
                // and a year row all on day D leave D holding the Year item.
                foreach (var item in yearData)
                    result[employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                        item.ScheduleType.Description, item.ScheduleType.Hours,
                         ScheduleItemType.Year);
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            // Only the log gets the exception details; the caller receives a generic error without
            // them.
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetEmployeeSchedulePerGroup)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Department grid over the active groups of the department, ordered by name. Employees are
    /// only those with project entries in those groups in the range, so a linked employee without
    /// entries is absent. Within each group only employees with entries there get a day map, filled
    /// with the same year over vacation over project precedence. A group with no entries still gets
    /// an empty employee dictionary.
    /// </summary>
    public async Task<Result<Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>>> GetEmployeeSchedulePerDepartment(Guid departmentId, DateOnly startDate, DateOnly endDate, ScheduleItemDto operationalItem)
    {
        try
        {
            // Inactive groups are dropped; the name order decides the order in which groups are
            // processed.
            var scheduleGroups = await _dbContext.ScheduleGroups.AsNoTracking()
              .Where(b => b.DepartmentId == departmentId && b.IsActive).OrderBy(c => c.Name).ScheduleGroupToDto().ToListAsync();
            var groupIds = scheduleGroups.Select(c => c.Id).ToList();

            // Entries for all department groups come in one query; splitting by group happens in
            // memory below.
            var projectSchedule = await _dbContext.EmployeeSchedule.AsNoTracking()
              .Where(c => c.Timestamp >= startDate && c.Timestamp < endDate && groupIds.Contains(c.ScheduleGroupId))
              .Include(link => link.ScheduleType).ToListAsync();
            var yearData = await _dbContext.YearSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                .Include(link => link.ScheduleType).ToListAsync();
            // Distinct ids of employees with at least one entry; this list bounds who can appear
            // anywhere in the result.
            var employeeIds = projectSchedule.Select(c => c.EmployeeId).Distinct().ToList();
            // Sorted by name, and the per-group loop walks this list, so each group's employees
            // are added in name order.
            var employees = await _dbContext.Employees.AsNoTracking()
              .Where(c => employeeIds.Contains(c.Id))
              .OrderBy(c => c.Name)
              .EmployeeToDto().ToListAsync();
            // Leave is not tied to a group, so the same rows are copied under every group the
            // employee appears in.
            var vacationSchedule = await _dbContext.VacationSchedule.AsNoTracking()
               .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
               .Include(link => link.ScheduleType).ToListAsync();

            var result = new Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>();
            foreach (var group in scheduleGroups)
            {
                // Holds one id per entry, so ids repeat; it is only used for membership checks.
                var employeeIdsPerGroup = projectSchedule.Where(c => c.ScheduleGroupId == group.Id).Select(c=>c.EmployeeId).ToList();
                result[group] = [];
                foreach (var employee in employees)
                {
                    // Skips employees whose entries all belong to other groups of the department.
                    if (employeeIdsPerGroup.Contains(employee.Id))
                    {
                        result[group][employee] = [];
                        // Only this employee's entries in this group, so someone working in two
                        // groups gets a separate day map under each.
                        foreach (var item in projectSchedule.Where(c => c.EmployeeId == employee.Id && c.ScheduleGroupId == group.Id))
                            result[group][employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                               item.ScheduleType.Description, item.ScheduleType.Hours,
                                item.ScheduleType.IsSystem ? ScheduleItemType.ProjectSystem : ScheduleItemType.Project);

                        // The same leave rows are written under each group the employee belongs
                        // to.
                        foreach (var item in vacationSchedule.Where(c => c.EmployeeId == employee.Id))
                        {
                            if (operationalItem == null)
                                result[group][employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                                                item.ScheduleType.Description, item.ScheduleType.Hours,
                                                 item.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                            else { result[group][employee][item.Timestamp] = operationalItem; }
                        }

                        // Year items are again applied last and to everyone, overriding project
                        // and leave for those days.
                        foreach (var item in yearData)
                            result[group][employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                               item.ScheduleType.Description, item.ScheduleType.Hours,
                                ScheduleItemType.Year);
                    }
                }
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetEmployeeSchedulePerDepartment)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Same shape and precedence as GetEmployeeSchedulePerDepartment, but group membership comes
    /// from the link table. Every employee linked to an active group appears, with an empty day map
    /// if they have no entries. An employee linked to two groups appears under both, and their
    /// vacation and year items repeat under each.
    /// </summary>
    public async Task<Result<Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>>> GetAllEmployeesSchedulePerDepartment(Guid departmentId, DateOnly startDate, DateOnly endDate, ScheduleItemDto operationalItem)
    {
        try
        {
            var scheduleGroups = await _dbContext.ScheduleGroups.AsNoTracking()
              .Where(b => b.DepartmentId == departmentId && b.IsActive).OrderBy(c => c.Name).ScheduleGroupToDto().ToListAsync();
            var groupIds = scheduleGroups.Select(c => c.Id).ToList();

            // Both ends of the range are inclusive here.
            var projectSchedule = await _dbContext.EmployeeSchedule.AsNoTracking()
              .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && groupIds.Contains(c.ScheduleGroupId))
              .Include(link => link.ScheduleType).ToListAsync();
            var yearData = await _dbContext.YearSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                .Include(link => link.ScheduleType).ToListAsync();
            // Whole link rows are kept rather than just ids, because the loop below needs each
            // link's ScheduleGroupId.
            var linkedEmployees = await _dbContext.ScheduleGroupEmployeeLinks.AsNoTracking()
               .Where(c => groupIds.Contains(c.ScheduleGroupId)).ToListAsync();

            // Distinct because one employee may be linked to several groups.
            var employeeIds = linkedEmployees.Select(c => c.EmployeeId).Distinct().ToList();
            var employees = await _dbContext.Employees.AsNoTracking()
              .Where(c => employeeIds.Contains(c.Id))
              .OrderBy(c => c.Name)
              .EmployeeToDto().ToListAsync();
            var vacationSchedule = await _dbContext.VacationSchedule.AsNoTracking()
               .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
               .Include(link => link.ScheduleType).ToListAsync();

            var result = new Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>();
            foreach (var group in scheduleGroups)
            {
                // Members of this group by link; employees linked only to other groups are skipped
                // below.
                var employeeIdsPerGroup = linkedEmployees.Where(c => c.ScheduleGroupId == group.Id).Select(c => c.EmployeeId).ToList();
                result[group] = [];
                foreach (var employee in employees)
                {
                    if (employeeIdsPerGroup.Contains(employee.Id))
                    {
                        result[group][employee] = [];
                        // Only entries of this group, even for employees who also work in other
                        // groups.
                        foreach (var item in projectSchedule.Where(c => c.EmployeeId == employee.Id && c.ScheduleGroupId == group.Id))
                            result[group][employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                               item.ScheduleType.Description, item.ScheduleType.Hours,
                                item.ScheduleType.IsSystem ? ScheduleItemType.ProjectSystem : ScheduleItemType.Project);

                        foreach (var item in vacationSchedule.Where(c => c.EmployeeId == employee.Id))
                        {
                            if (operationalItem == null)
                                result[group][employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                                                item.ScheduleType.Description, item.ScheduleType.Hours,
                                                 item.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                            else { result[group][employee][item.Timestamp] = operationalItem; }
                        }

                        foreach (var item in yearData)
                            result[group][employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                               item.ScheduleType.Description, item.ScheduleType.Hours,
                                ScheduleItemType.Year);
                    }
                }
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetAllEmployeesSchedulePerDepartment)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Occupation view over all active employees, ordered by name. Instead of project types, each
    /// booked day shows the stored Occupied item, or the double-assignment item when two or more
    /// project entries fall on the same otherwise free day. Year items are written first, and
    /// vacation only fills days still free. Project entries only fill free days or upgrade Occupied
    /// ones, so year beats vacation, which beats project.
    /// </summary>
    public async Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeOccupation(DateOnly startDate, DateOnly endDate, ScheduleItemDto operationalItem)
    {
        try
        {
            var yearData = await _dbContext.YearSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                .Include(link => link.ScheduleType).ToListAsync();
            // Only active employees; their ids drive the next two queries, so inactive employees'
            // entries are never loaded.
            var employees = await _dbContext.Employees.AsNoTracking()
              .Where(c => c.IsActive)
              .OrderBy(c => c.Name)
              .EmployeeToDto().ToListAsync();

            var employeeIds = employees.Select(c => c.Id).ToList();
            // Entries from every group count; only the fact that the employee is booked on a day
            // matters here.
            var projectSchedule = await _dbContext.EmployeeSchedule.AsNoTracking()
              .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
              .Include(link => link.ScheduleType).ToListAsync();

            var vacationSchedule = await _dbContext.VacationSchedule.AsNoTracking()
               .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
               .Include(link => link.ScheduleType).ToListAsync();

            // The Occupied marker is loaded from EmployeeScheduleItems by a fixed id in
            // GuidConstants; FirstOrDefaultAsync gives null if no row has that id.
            var scheduledDay = await _dbContext.EmployeeScheduleItems.AsNoTracking().Where(b => b.Id == GuidConstants.OccupiedGuid)
                      .ScheduleItemToDto().FirstOrDefaultAsync();
            // The double-assignment marker is loaded the same way.
            var doubleUsage = await _dbContext.EmployeeScheduleItems.AsNoTracking().Where(b => b.Id == GuidConstants.DoubleAssignmentGuid)
                       .ScheduleItemToDto().FirstOrDefaultAsync();

            var result = new Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>();
            foreach (var employee in employees)
            {
                // Per-employee lists are filtered once and reused by the loops below.
                var employeeSchedule = projectSchedule.Where(c => c.EmployeeId == employee.Id).ToList();
                var employeeVacationSchedule = vacationSchedule.Where(c => c.EmployeeId == employee.Id).ToList();
                result[employee] = [];

                // Year items go in first; the later steps check ContainsKey, so they never replace
                // them.
                foreach (var item in yearData)
                    result[employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                        item.ScheduleType.Description, item.ScheduleType.Hours,
                         ScheduleItemType.Year);

                foreach (var item in employeeVacationSchedule)
                {
                    // Leave only fills days without a year item; operationalItem, when given,
                    // replaces the leave type on those days.
                    if (!result[employee].ContainsKey(item.Timestamp))
                    {
                        if (operationalItem == null)
                            result[employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                                            item.ScheduleType.Description, item.ScheduleType.Hours,
                                             item.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                        else { result[employee][item.Timestamp] = operationalItem; }
                    }
                }
                // Counts bookings per day. The first entry on a free day sets Occupied, and a
                // second finds Occupied and upgrades the day to double assignment. A third finds
                // the double-assignment marker and leaves it. Days holding a year or vacation item
                // ignore project entries.
                foreach (var item in employeeSchedule)
                {
                    if (!result[employee].ContainsKey(item.Timestamp))
                    {
                        result[employee][item.Timestamp] = scheduledDay;
                    }
                    else
                    {
                        // Compared by Id, not by reference. Example: entries in groups A and B on
                        // day D give Occupied after A and double assignment after B.
                        if (result[employee][item.Timestamp].Id == scheduledDay.Id)
                            result[employee][item.Timestamp] = doubleUsage;
                    }
                }
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetEmployeeOccupation)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Same as GetEmployeeOccupation, but limited to active employees whose DepartmentId matches.
    /// Their entries in any group count, including groups that belong to other departments.
    /// </summary>
    public async Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeOccupationPerDepartment(Guid departmentId, DateOnly startDate, DateOnly endDate, ScheduleItemDto operationalItem)
    {
        try
        {
            var yearData = await _dbContext.YearSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                .Include(link => link.ScheduleType).ToListAsync();
            var employees = await _dbContext.Employees.AsNoTracking()
              .Where(c => c.DepartmentId == departmentId && c.IsActive)
              .OrderBy(c => c.Name)
              .EmployeeToDto().ToListAsync();

            var employeeIds = employees.Select(c => c.Id).ToList();
            // Filtered by employee rather than by the department's groups, which is why bookings
            // elsewhere still mark a day as occupied.
            var projectSchedule = await _dbContext.EmployeeSchedule.AsNoTracking()
              .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
              .Include(link => link.ScheduleType).ToListAsync();

            var vacationSchedule = await _dbContext.VacationSchedule.AsNoTracking()
               .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
               .Include(link => link.ScheduleType).ToListAsync();

            // Same fixed-id lookups of the Occupied and double-assignment markers as in
            // GetEmployeeOccupation.
            var scheduledDay = await _dbContext.EmployeeScheduleItems.AsNoTracking().Where(b => b.Id == GuidConstants.OccupiedGuid)
                      .ScheduleItemToDto().FirstOrDefaultAsync();
            var doubleUsage = await _dbContext.EmployeeScheduleItems.AsNoTracking().Where(b => b.Id == GuidConstants.DoubleAssignmentGuid)
                       .ScheduleItemToDto().FirstOrDefaultAsync();

            var result = new Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>();
            foreach (var employee in employees)
            {
                var employeeSchedule = projectSchedule.Where(c => c.EmployeeId == employee.Id).ToList();
                var employeeVacationSchedule = vacationSchedule.Where(c => c.EmployeeId == employee.Id).ToList();
                result[employee] = [];

                foreach (var item in yearData)
                    result[employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                        item.ScheduleType.Description, item.ScheduleType.Hours,
                         ScheduleItemType.Year);

                foreach (var item in employeeVacationSchedule)
                {
                    if (!result[employee].ContainsKey(item.Timestamp))
                    {
                        if (operationalItem == null)
                            result[employee][item.Timestamp] = new(item.ScheduleType.Id, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                                            item.ScheduleType.Description, item.ScheduleType.Hours,
                                             item.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                        else { result[employee][item.Timestamp] = operationalItem; }
                    }
                }
                // Same Occupied to double-assignment upgrade as in GetEmployeeOccupation, and days
                // with year or leave items are left alone.
                foreach (var item in employeeSchedule)
                {
                    if (!result[employee].ContainsKey(item.Timestamp))
                    {
                        result[employee][item.Timestamp] = scheduledDay;
                    }
                    else
                    {
                        if (result[employee][item.Timestamp].Id == scheduledDay.Id)
                            result[employee][item.Timestamp] = doubleUsage;
                    }
                }
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetEmployeeOccupationPerDepartment)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
    /// <summary>
    /// Per-employee view with one day map for each schedule group in which the employee has entries
    /// in the range. With withVacationAndYearItems false, project days that fall on a year or
    /// vacation day are dropped. With it true, every project day is kept but shows the year item if
    /// present, else the vacation item, else the project item. Days without a project entry never
    /// appear, and project items are typed Project regardless of IsSystem.
    /// </summary>
    public async Task<Result<Dictionary<ScheduleGroupDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeInvolvement(Guid employeeId, DateOnly startDate, DateOnly endDate, bool withVacationAndYearItems)
    {
        try
        {
            var yearData = await _dbContext.YearSchedule.AsNoTracking()
               .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
               .Include(c => c.ScheduleType).ToListAsync();
            // Only this employee's leave; it becomes a lookup keyed by day inside the loop.
            var vacationSchedule = await _dbContext.VacationSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && c.EmployeeId == employeeId)
                .Include(c => c.ScheduleType).ToListAsync();

            // Yields one ScheduleGroup per schedule entry, so a group repeats once for every entry
            // it has in the range.
            var groups = await _dbContext.EmployeeSchedule
                .AsNoTracking().Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && c.EmployeeId == employeeId)
                .Include(c => c.ScheduleGroup).ThenInclude(c => c.Department).ThenInclude(c => c.Branch)
                .Select(c => c.ScheduleGroup).ToListAsync();
            
            // Same filter as the previous query, now with ScheduleType for building the items.
            var projectSchedule = await _dbContext.EmployeeSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && c.EmployeeId == employeeId)
                .Include(link => link.ScheduleType)
                .ToListAsync();


            var result = new Dictionary<ScheduleGroupDto, Dictionary<DateOnly, ScheduleItemDto>>();
            // A group that repeats is processed each time, and its key is assigned a map with
            // identical content again.
            foreach (var group in groups)
            {
                // Skips entries whose ScheduleGroup came back null.
                if (group != null)
                {
                    // Rebuilt for each group from the same lists. ToDictionary throws on two year
                    // rows with the same Timestamp, and the catch then fails the whole call.
                    var yearDataDictionary = yearData.ToDictionary(c => c.Timestamp, c =>
                        new ScheduleItemDto(c.ScheduleTypeId, c.ScheduleType.Code, c.ScheduleType.HtmlColor,
                        c.ScheduleType.Description, c.ScheduleType.Hours, ScheduleItemType.Year));
                    // Leave is always labelled Vacation here, whatever IsSystem says,
                    // unlike the group and occupation views.
                    var vacationScheduleDictionary = vacationSchedule.ToDictionary(c => c.Timestamp, c =>
                        new ScheduleItemDto(c.ScheduleTypeId, c.ScheduleType.Code, c.ScheduleType.HtmlColor,
                     c.ScheduleType.Description, c.ScheduleType.Hours, ScheduleItemType.Vacation));
                    // Only this group's entries feed its map.
                    var projectScheduleGroup = projectSchedule.Where(c => c.ScheduleGroupId == group.Id).ToList();
                 
                    var dic = new Dictionary<DateOnly, ScheduleItemDto>();

                    foreach (var item in projectScheduleGroup)
                    {
                        // Example: entries on D1 and D2 with a year row on D2. False keeps only D1
                        // as Project; true gives D1 Project and D2 the Year item.
                        if (!withVacationAndYearItems)
                        {
                            // A day is kept only when it is neither a year day nor a leave day.
                            if(!yearDataDictionary.ContainsKey(item.Timestamp) && !vacationScheduleDictionary.ContainsKey(item.Timestamp))
                                dic[item.Timestamp] = new(item.ScheduleTypeId, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                               item.ScheduleType.Description, item.ScheduleType.Hours, ScheduleItemType.Project);
                        }else if (yearDataDictionary.ContainsKey(item.Timestamp))
                            dic[item.Timestamp] = yearDataDictionary[item.Timestamp];
                        else if (vacationScheduleDictionary.ContainsKey(item.Timestamp))
                            dic[item.Timestamp] = vacationScheduleDictionary[item.Timestamp];
                        else
                            dic[item.Timestamp] = new(item.ScheduleTypeId, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                                   item.ScheduleType.Description, item.ScheduleType.Hours, ScheduleItemType.Project);
                    }
                    // The key is the group entity converted with ToDto.
                    result[group.ToDto()] = dic;
                }
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetEmployeeInvolvement)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
    /// <summary>
    /// Per-project view covering the employees who have entries in any schedule group linked to the
    /// project. Each employee gets one day map merging those entries, under the same
    /// withVacationAndYearItems rule as GetEmployeeInvolvement. Employees are not sorted. An
    /// employee scheduled in two linked groups on the same day keeps whichever entry comes later in
    /// the list.
    /// </summary>
    public async Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetProjectInvolvement(Guid projectId, DateOnly startDate, DateOnly endDate, bool withVacationAndYearItems)
    {
        try
        {
            var yearData = await _dbContext.YearSchedule.AsNoTracking()
               .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
               .Include(c => c.ScheduleType).ToListAsync();

            // Groups are reached through the project links; a linked group without entries in the
            // range contributes nothing.
            var groups = await _dbContext.ScheduleGroupProjectLinks
                .AsNoTracking().Where(c => c.ProjectId == projectId)
                .Include(c => c.ScheduleGroup).Select(c => c.ScheduleGroup).ToListAsync();

            var groupIds = groups.Select(c => c.Id).ToList();
            // Entries of every linked group in the inclusive range, with ScheduleType for building
            // items.
            var projectSchedule = await _dbContext.EmployeeSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && groupIds.Contains(c.ScheduleGroupId))
                .Include(link => link.ScheduleType).ToListAsync();

            // Employees come from the entries, so a linked but unscheduled employee is absent from
            // the result.
            var employeeIds = projectSchedule.Select(c=>c.EmployeeId).Distinct().ToList();
            
            var employees = await _dbContext.Employees.AsNoTracking().Where(c => employeeIds.Contains(c.Id)).EmployeeToDto().ToListAsync();

            var vacationSchedule = await _dbContext.VacationSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
                .Include(c => c.ScheduleType).ToListAsync();
            

            // Built once outside the loop because year items apply to every employee; duplicate
            // Timestamps make ToDictionary throw, which the catch turns into a failed result.
            var yearDataDictionary = yearData.ToDictionary(c => c.Timestamp, c =>
                new ScheduleItemDto(c.ScheduleTypeId, c.ScheduleType.Code, c.ScheduleType.HtmlColor,
                c.ScheduleType.Description, c.ScheduleType.Hours, ScheduleItemType.Year));
           
            var result = new Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>();
            foreach (var employee in employees)
            {
                // Built per employee because leave rows belong to one person; two leave rows on
                // one day for the same employee also make ToDictionary throw.
                var vacationScheduleDictionary = vacationSchedule.Where(c => c.EmployeeId == employee.Id).ToDictionary(c => c.Timestamp, c =>
                 new ScheduleItemDto(c.ScheduleTypeId, c.ScheduleType.Code, c.ScheduleType.HtmlColor,
                c.ScheduleType.Description, c.ScheduleType.Hours, ScheduleItemType.Vacation));
                // Merges this employee's entries from all linked groups into one list.
                var employeeProjectSchedule = projectSchedule.Where(c => c.EmployeeId == employee.Id).ToList();

                var dic = new Dictionary<DateOnly, ScheduleItemDto>();

                foreach (var item in employeeProjectSchedule)
                {
                    // With the flag false, project days on year or leave days are dropped; with it
                    // true, year items win over leave, and leave wins over project.
                    if (!withVacationAndYearItems)
                    {
                        if (!yearDataDictionary.ContainsKey(item.Timestamp) && !vacationScheduleDictionary.ContainsKey(item.Timestamp))
                            dic[item.Timestamp] = new(item.ScheduleTypeId, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                           item.ScheduleType.Description, item.ScheduleType.Hours, ScheduleItemType.Project);
                    }
                    else if (yearDataDictionary.ContainsKey(item.Timestamp))
                        dic[item.Timestamp] = yearDataDictionary[item.Timestamp];
                    else if (vacationScheduleDictionary.ContainsKey(item.Timestamp))
                        dic[item.Timestamp] = vacationScheduleDictionary[item.Timestamp];
                    else
                        dic[item.Timestamp] = new(item.ScheduleTypeId, item.ScheduleType.Code, item.ScheduleType.HtmlColor,
                               item.ScheduleType.Description, item.ScheduleType.Hours, ScheduleItemType.Project);
                }
                // Every scheduled employee gets an entry, which is empty when all their days were
                // dropped by the flag.
                result[employee] = dic;
            }

            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetProjectInvolvement)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
