/*
 * Settings row for one employee; the initial values match the defaults GetAsync returns when no
 * row exists.
 */
using TORSATRA.Kernel.Features.Basic.Employees;

namespace TORSATRA.Kernel.Features.Application.UserSettings;

public class UserSettingsRecord
{
    public Guid Id { get; set; }

    public Guid EmployeeId { get; set; }
    public EmployeeRecord? Employee { get; set; }

    public string Theme { get; set; } = "material-base";
	public int VacationScheduleWeeks { get; set; } = 9;
    public int EmployeeScheduleWeeks { get; set; } = 8;
}
