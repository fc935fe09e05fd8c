/*
 * CreateAsync builds the output tests' data set from scratch through the processors. A random tag
 * keeps codes and names unique in the shared database. The master data comes first (branch,
 * department, two employees, project and group with its members), then the work and vacation
 * items, the calculation period and the 40-hour estimate. Last come the three work bookings and
 * the one vacation booking that refer to them by id. Charting, analysis and schedule-builder tests
 * all compute their expected numbers from this fixed layout.
 */
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using static TORSATRA.Kernel.Tests.MasterDataKit;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// A department of its own for the output tests, made through the processors: employees Alice and
/// Bob in one schedule group with one project. In ISO week 23 of 2026 (1 to 5 June) Alice works on
/// Monday and Wednesday and is on vacation on Tuesday, Bob works on Monday; the project is
/// estimated at 40 hours for a calculation period of 1 to 12 June.
/// </summary>
public sealed record OutputTestData(
    DepartmentDto Department, EmployeeDto Alice, EmployeeDto Bob, ProjectDto Project, ScheduleGroupDto Group,
    ScheduleItemDto WorkItem, ScheduleItemDto VacationItem, CalculationPeriodDto Period)
{
    /// <summary>
    /// Monday 1 June 2026 is the first day of ISO week 23; every booking and the period are offsets
    /// from it.
    /// </summary>
    public static readonly DateOnly Monday = new(2026, 6, 1);

    public static async Task<OutputTestData> CreateAsync(KernelFixture kernel)
    {
        var user = kernel.User;
        // Five hex digits of a new Guid tag every code and name in this data set, so repeated
        // calls do not collide.
        var tag = Guid.NewGuid().ToString("N")[..5];
        var branch = Ok(await kernel.Get<IBranchProcessor>().AddAsync(new AddBranchCommand(tag, "Branch " + tag), user, default));
        var department = Ok(await kernel.Get<IDepartmentProcessor>().AddAsync(new AddDepartmentCommand("Department " + tag, branch.Id), user, default));
        var employees = kernel.Get<IEmployeeProcessor>();
        // Employee codes are a letter plus the tag's first four characters; the Carol test in
        // ScheduleBuilderTests builds its code the same way from Alice's.
        var alice = Ok(await employees.AddAsync(new AddEmployeeCommand("A" + tag[..4], "Alice " + tag, department.Id), user, default));
        var bob = Ok(await employees.AddAsync(new AddEmployeeCommand("B" + tag[..4], "Bob " + tag, department.Id), user, default));
        var project = Ok(await kernel.Get<IProjectProcessor>().AddAsync(new AddProjectCommand("P" + tag, "Project " + tag, branch.Id), user, default));
        var group = Ok(await kernel.Get<IScheduleGroupProcessor>().AddAsync(new AddScheduleGroupCommand("Group " + tag, department.Id), user, default));
        Ok(await kernel.Get<IScheduleGroupEmployeeProcessor>().AddAsync(new AddScheduleGroupEmployeeCommand(group.Id, alice.Id), user, default));
        Ok(await kernel.Get<IScheduleGroupEmployeeProcessor>().AddAsync(new AddScheduleGroupEmployeeCommand(group.Id, bob.Id), user, default));
        Ok(await kernel.Get<IScheduleGroupProjectProcessor>().AddAsync(new AddScheduleGroupProjectCommand(group.Id, project.Id), user, default));
        // Both items count 8 hours a day, which gives the 8, 16 and 24-hour totals the tests
        // expect.
        var work = Ok(await kernel.Get<IEmployeeScheduleItemProcessor>().AddAsync(new AddScheduleItemCommand("W", "#00FF00", "Work " + tag, 8), user, default));
        var vacation = Ok(await kernel.Get<IVacationScheduleItemProcessor>().AddAsync(new AddScheduleItemCommand("V", "#FF0000", "Vacation " + tag, 8), user, default));
        // The period runs from 1 June to Monday plus 11 days, which is 12 June; it covers weeks 23
        // and 24.
        var period = Ok(await kernel.Get<ICalculationPeriodProcessor>().AddAsync(new AddCalculationPeriodCommand("C" + tag, Monday, Monday.AddDays(11)), user, default));
        Ok(await kernel.Get<IProjectHoursProcessor>().AddAsync(new AddProjectHoursCommand(department.Id, project.Id, period.Id, 40), user, default));
        var schedule = kernel.Get<IEmployeeScheduleProcessor>();
        // Alice is booked on Monday and on Monday plus 2 days, which is Wednesday; Bob only on
        // Monday.
        Ok(await schedule.AddAsync(new AddEmployeeScheduleCommand(Monday, group.Id, alice.Id, work.Id), user, default));
        Ok(await schedule.AddAsync(new AddEmployeeScheduleCommand(Monday.AddDays(2), group.Id, alice.Id, work.Id), user, default));
        Ok(await schedule.AddAsync(new AddEmployeeScheduleCommand(Monday, group.Id, bob.Id, work.Id), user, default));
        // Alice's vacation falls on the Tuesday between her two work days.
        Ok(await kernel.Get<IVacationScheduleProcessor>().AddAsync(new AddVacationScheduleCommand(Monday.AddDays(1), alice.Id, vacation.Id), user, default));
        // Returns a copy of the department record with its Branch set to the branch just created.
        return new OutputTestData(department with { Branch = branch }, alice, bob, project, group, work, vacation, period);
    }
}
