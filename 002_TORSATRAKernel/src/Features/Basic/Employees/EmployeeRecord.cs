/*
 * Entity for an employee. It holds a code, a name, an active flag and a department id. It also
 * holds collections of logins, rights, settings, schedule group links, scheduled items and
 * vacation items.
 */
using TORSATRA.Kernel.Features.Application.ApplicationLogin;
using TORSATRA.Kernel.Features.Application.UserRights;
using TORSATRA.Kernel.Features.Application.UserSettings;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
namespace TORSATRA.Kernel.Features.Basic.Employees;
public class EmployeeRecord
{
    public Guid Id { get; set; }
    /// <summary>
    /// Code and Name start as empty strings rather than null.
    /// </summary>
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    /// <summary>
    /// New employees are active unless set otherwise.
    /// </summary>
    public bool IsActive { get; set; } = true;
    /// <summary>
    /// DepartmentId holds the link; Department stays null unless it is filled in, so readers must
    /// handle null, as the projections do.
    /// </summary>
    public Guid DepartmentId { get; set; }
    public DepartmentRecord? Department { get; set; } = null;
    /// <summary>
    /// Every collection starts as an empty list, so items can be added to a new record without a
    /// null check.
    /// </summary>
    public ICollection<ApplicationLoginRecord> UserLogins { get; set; } = new List<ApplicationLoginRecord>();
    public ICollection<UserRightsRecord> UserRights { get; set; } = new List<UserRightsRecord>();
    public ICollection<UserSettingsRecord> UserSettings { get; set; } = new List<UserSettingsRecord>();
    public ICollection<ScheduleGroupEmployeeRecord> ScheduleGroupEmployeeLinks { get; set; } = new List<ScheduleGroupEmployeeRecord>();
    public ICollection<EmployeeScheduleRecord> ScheduledItems { get; set; } = new List<EmployeeScheduleRecord>();
    public ICollection<VacationScheduleRecord> ScheduledVacationItems { get; set; } = new List<VacationScheduleRecord>();
}
