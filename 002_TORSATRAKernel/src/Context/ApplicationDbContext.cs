/*
 * Entity Framework Core context that exposes one DbSet per stored record type and builds the model
 * by handing the shared ModelBuilder to a per-feature configuration class. Options come in through
 * the primary constructor, so the provider and connection are chosen by whoever constructs or
 * registers the context. Other code, such as the rights lookup in UserRightChecker, queries
 * through these sets.
 */
using TORSATRA.Kernel.Features.Application.ApplicationLogin;
using TORSATRA.Kernel.Features.Application.UserRights;
using TORSATRA.Kernel.Features.Application.UserSettings;
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Basic.Suppliers;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Context;

/// <summary>
/// The non-generic DbContextOptions parameter is passed straight to the base DbContext constructor,
/// and nothing else is configured here.
/// </summary>
public class ApplicationDbContext(DbContextOptions options) : DbContext(options)
{
    /// <summary>
    /// EF Core discovers each DbSet property and includes its entity type in the model; the
    /// property name is the default table name unless the feature's configuration sets another.
    /// </summary>
    public DbSet<ApplicationLoginRecord> UserLogins { get; set; }

    public DbSet<UserRightsRecord> UserRights { get; set; }

    public DbSet<UserSettingsRecord> UserSettings { get; set; }

    public DbSet<BranchRecord> Branches { get; set; }

    public DbSet<DepartmentRecord> Departments { get; set; }

    public DbSet<EmployeeRecord> Employees { get; set; }

    public DbSet<ProjectRecord> Projects { get; set; }

    public DbSet<CalculationPeriodRecord> CalculationPeriods { get; set; }

    public DbSet<SupplierRecord> Suppliers { get; set; }

    public DbSet<YearScheduleItemRecord> YearScheduleItems { get; set; }

    public DbSet<VacationScheduleItemRecord> VacationScheduleItems { get; set; }

    public DbSet<EmployeeScheduleItemRecord> EmployeeScheduleItems { get; set; }

    public DbSet<ScheduleGroupRecord> ScheduleGroups { get; set; }

    public DbSet<ScheduleGroupEmployeeRecord> ScheduleGroupEmployeeLinks { get; set; }

    public DbSet<ScheduleGroupProjectRecord> ScheduleGroupProjectLinks { get; set; }

    public DbSet<YearScheduleRecord> YearSchedule { get; set; }

    public DbSet<VacationScheduleRecord> VacationSchedule { get; set; }

    public DbSet<EmployeeScheduleRecord> EmployeeSchedule { get; set; }

    public DbSet<ProjectHoursRecord> ProjectHours { get; set; }

    /// <summary>
    /// Runs when EF Core builds the model, which normally happens once per context type before the
    /// model is cached. Each feature's static OnModelCreating receives the same builder in turn. A
    /// new record type needs both a DbSet above and a call here to get its configuration; a DbSet
    /// without a matching call still enters the model, but only with EF Core's default conventions.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        ApplicationLoginDatabaseModel.OnModelCreating(modelBuilder);
        UserRightsDatabaseModel.OnModelCreating(modelBuilder);
        UserSettingsDatabaseModel.OnModelCreating(modelBuilder);
        BranchDatabaseModel.OnModelCreating(modelBuilder);
        CalculationPeriodDatabaseModel.OnModelCreating(modelBuilder);
        DepartmentDatabaseModel.OnModelCreating(modelBuilder);
        EmployeeDatabaseModel.OnModelCreating(modelBuilder);
        ProjectDatabaseModel.OnModelCreating(modelBuilder);
        SupplierDatabaseModel.OnModelCreating(modelBuilder);
        EmployeeScheduleItemDatabaseModel.OnModelCreating(modelBuilder);
        VacationScheduleItemDatabaseModel.OnModelCreating(modelBuilder);
        YearScheduleItemDatabaseModel.OnModelCreating(modelBuilder);
        ScheduleGroupsDatabaseModel.OnModelCreating(modelBuilder);
        ScheduleGroupEmployeeDatabaseModel.OnModelCreating(modelBuilder);
        ScheduleGroupProjectDatabaseModel.OnModelCreating(modelBuilder);
        YearScheduleDatabaseModel.OnModelCreating(modelBuilder);
        VacationScheduleDatabaseModel.OnModelCreating(modelBuilder);
        EmployeeScheduleDatabaseModel.OnModelCreating(modelBuilder);
        ProjectHoursDatabaseModel.OnModelCreating(modelBuilder);
    }
}
