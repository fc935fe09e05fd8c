/*
 * Registers the kernel's services with the Microsoft dependency-injection container through one
 * extension method that a host calls while building its service collection. A memory cache, a
 * password hasher and four singleton managers or contexts come first. They are followed by scoped
 * handlers, schedule readers, matrix and charting builders, two startup tasks and scoped
 * processors. Nothing is constructed here: each line only records an interface-to-type mapping,
 * and the container builds instances later when something asks for that interface. Progress lines
 * go to the console between groups.
 */
using TORSATRA.Kernel.Common.Scheduling.Builders;
using TORSATRA.Kernel.Common.Scheduling.Readers;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Features.Application.ApplicationLogin;
using TORSATRA.Kernel.Features.Application.ApplicationSettings;
using TORSATRA.Kernel.Features.Application.SystemAdmin;
using TORSATRA.Kernel.Features.Application.UserRights;
using TORSATRA.Kernel.Features.Application.UserSettings;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Basic.Suppliers;
using TORSATRA.Kernel.Features.Scheduling.CalendarBuilder;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleCharting;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Kernel.Managers.Secrets;
using TORSATRA.Kernel.Managers.Update;
using TORSATRA.Shared.General.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Identity;
using TORSATRA.Kernel.Managers.License;
using TORSATRA.Kernel.Features.Scheduling.ScheduleBuilder;
using TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

namespace TORSATRA.Kernel.Extensions;
/// <summary>
/// Static so that AddTorsatraDataLayer can be written as an extension on IServiceCollection.
/// </summary>
public static class ServiceDependancyInjection
{
    /// <summary>
    /// Adds the mappings to the given collection and returns that same collection so it can be
    /// chained with other Add calls. Calling it twice would add each mapping twice, and resolving a
    /// single service would then pick the later copy.
    /// </summary>
    public static IServiceCollection AddTorsatraDataLayer(this IServiceCollection services)
    {
        //Kernel dependancies
        services.AddMemoryCache();
        // Scoped hasher for ApplicationLoginRecord; a new instance is created per scope, which in
        // an ASP.NET Core host is each request.
        services.AddScoped<IPasswordHasher<ApplicationLoginRecord>, PasswordHasher<ApplicationLoginRecord>>();
        // Singletons live for the whole container lifetime and are shared by every scope, so these
        // four types are built once and any state they keep is seen by all requests.
        services.AddSingleton<ISecretsManager, SecretsManager>();
        services.AddSingleton<IUpdateManager, UpdateManager>();
        services.AddSingleton<ILicenseManager, LicenseManager>();
        // The settings context is likewise one shared instance, unlike the scoped settings handler
        // registered below.
        services.AddSingleton<IApplicationSettingsContext, ApplicationSettingsContext>();
        //Services
        services.AddScoped<IApplicationLoginHandler, ApplicationLoginHandler>();
        // Scoped handlers get one instance per scope; within one request, every consumer that
        // depends on the same interface receives the same object.
        services.AddScoped<IUserRightChecker, UserRightChecker>();
        services.AddScoped<ISystemAdminHandler, SystemAdminHandler>();
        services.AddScoped<IApplicationSettingsHandler, ApplicationSettingsHandler>();
        services.AddScoped<IUserSettingsHandler, UserSettingsHandler>();
        services.AddScoped<IUserRightsHandler, UserRightsHandler>();
        services.AddScoped<IBranchHandler, BranchHandler>();
        services.AddScoped<ICalculationPeriodHandler, CalculationPeriodHandler>();
        services.AddScoped<IDepartmentHandler, DepartmentHandler>();
        services.AddScoped<IEmployeeHandler, EmployeeHandler>();
        services.AddScoped<IProjectHandler, ProjectHandler>();
        services.AddScoped<ISupplierHandler, SupplierHandler>();
        services.AddScoped<ICalendarBuilderHandler, CalendarBuilderHandler>();
        services.AddScoped<IEmployeeScheduleHandler, EmployeeScheduleHandler>();
        services.AddScoped<IEmployeeScheduleItemHandler, EmployeeScheduleItemHandler>();
        services.AddScoped<IProjectHoursHandler, ProjectHoursHandler>();
        services.AddScoped<IScheduleGroupEmployeeHandler, ScheduleGroupEmployeeHandler>();
        services.AddScoped<IScheduleGroupProjectHandler, ScheduleGroupProjectHandler>();
        services.AddScoped<IScheduleGroupHandler, ScheduleGroupHandler>();
        services.AddScoped<IVacationScheduleHandler, VacationScheduleHandler>();
        services.AddScoped<IVacationScheduleItemHandler, VacationScheduleItemHandler>();
        services.AddScoped<IYearScheduleHandler, YearScheduleHandler>();
        services.AddScoped<IYearScheduleItemHandler, YearScheduleItemHandler>();
        services.AddScoped<IScheduleAnalysisHandler, ScheduleAnalysisHandler>();
        services.AddScoped<IScheduleBuilderHandler, ScheduleBuilderHandler>();
        services.AddScoped<IScheduleChartingHandler, ScheduleChartingHandler>();

        //Readers
        services.AddScoped<IBaseScheduleReader, BaseScheduleReader>();
        // Readers are scoped, so a handler and a builder resolved in the same scope share one
        // reader instance.
        services.AddScoped<IVacationScheduleReader, VacationScheduleReader>();
        services.AddScoped<IEmployeeScheduleReader, EmployeeScheduleReader>();
        services.AddScoped<IProjectScheduleReader, ProjectScheduleReader>();
        services.AddScoped<IEstimationHoursReader, EstimationHoursReader>();

        //Builders
        services.AddScoped<ICalendarMatrixBuilder, CalendarMatrixBuilder>();
        // Matrix and charting builders follow the same per-scope lifetime as the handlers above.
        services.AddScoped<ILegendaMatrixBuilder, LegendaMatrixBuilder>();
        services.AddScoped<IScheduleMatrixBuilder, ScheduleMatrixBuilder>();
        services.AddScoped<IScheduleChartingBuilder, ScheduleChartingBuilder>();
        services.AddScoped<IProjectChartingBuilder, ProjectChartingBuilder>();

        // Printed during registration, so it shows only that the mappings were added, not that any
        // handler can be built.
        Console.WriteLine("Data handlers loaded.");

        //Startup Tasks
        services.AddScoped<IStartupTask, EmployeeScheduleItemStartup>();
        // A second mapping for IStartupTask. Resolving IEnumerable<IStartupTask> yields both tasks
        // in registration order, while resolving a single IStartupTask yields only this last one.
        services.AddScoped<IStartupTask, VacationScheduleItemStartup>();
        Console.WriteLine("Startup tasks loaded.");


        //Processors

        services.AddScoped<IApplicationLoginProcessor, ApplicationLoginProcessor>();
        // Processors use the same scoped lifetime, and each is created the first time it is
        // resolved within a scope.
        services.AddScoped<IApplicationSettingsProcessor, ApplicationSettingsProcessor>();
        services.AddScoped<IUserRightsProcessor, UserRightsProcessor>();
        services.AddScoped<IUserSettingsProcessor, UserSettingsProcessor>();
        services.AddScoped<ISystemAdminProcessor, SystemAdminProcessor>();
        services.AddScoped<IBranchProcessor, BranchProcessor>();
        services.AddScoped<ICalculationPeriodProcessor, CalculationPeriodProcessor>();
        services.AddScoped<IDepartmentProcessor, DepartmentProcessor>();
        services.AddScoped<IEmployeeProcessor, EmployeeProcessor>();
        services.AddScoped<IProjectProcessor, ProjectProcessor>();
        services.AddScoped<ISupplierProcessor, SupplierProcessor>();
        services.AddScoped<ICalendarBuilderProcessor, CalendarBuilderProcessor>();
        services.AddScoped<IEmployeeScheduleProcessor, EmployeeScheduleProcessor>();
        services.AddScoped<IEmployeeScheduleItemProcessor, EmployeeScheduleItemProcessor>();
        services.AddScoped<IProjectHoursProcessor, ProjectHoursProcessor>();
        services.AddScoped<IScheduleAnalysisProcessor, ScheduleAnalysisProcessor>();
        services.AddScoped<IScheduleBuilderProcessor, ScheduleBuilderProcessor>();
        services.AddScoped<IScheduleChartingProcessor, ScheduleChartingProcessor>();
        services.AddScoped<IScheduleGroupEmployeeProcessor, ScheduleGroupEmployeeProcessor>();
        services.AddScoped<IScheduleGroupProjectProcessor, ScheduleGroupProjectProcessor>();
        services.AddScoped<IScheduleGroupProcessor, ScheduleGroupProcessor>();
        services.AddScoped<IVacationScheduleProcessor, VacationScheduleProcessor>();
        services.AddScoped<IVacationScheduleItemProcessor, VacationScheduleItemProcessor>();
        services.AddScoped<IYearScheduleProcessor, YearScheduleProcessor>();
        services.AddScoped<IYearScheduleItemProcessor, YearScheduleItemProcessor>();
        // Final console marker, also written before any processor exists.
        Console.WriteLine("Processors loaded.");

        return services;
    }
}
