/*
 * Builds chart data for scheduling screens. Each public method first checks a command's year,
 * start week, week count and the id of a department, project or schedule group. It then turns the
 * week range into a start and end date and asks a charting builder for one or more series. Results
 * are wrapped in a ChartDto whose title and axis labels are translation keys. Validation and
 * builder failures come back as failed Results without logging, while exceptions thrown inside the
 * try blocks are logged and replaced by a generic ExceptionDetected error. The schedule-group
 * chart is the only one assembled here from database rows and calculation periods instead of by a
 * builder.
 */
using TORSATRA.Kernel.Common.Scheduling.Builders;
using TORSATRA.Kernel.Common.Scheduling.Readers;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.Helpers;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting
{
	/// <summary>
	/// The six methods never call one another but repeat the same validation sequence and date
	/// computation, so a change to either has to be made in every method.
	/// </summary>
	public class ScheduleChartingHandler : IScheduleChartingHandler
	{
		/// <summary>
		/// Used for the existence checks and, in the schedule-group chart, to read the group's
		/// department, its project links and the project hour rows.
		/// </summary>
		private readonly ApplicationDbContext _dbContext;
		/// <summary>
		/// Supplies Settings.Culture.WeekFormat, which decides how a week number and year become a
		/// start date.
		/// </summary>
		private readonly IApplicationSettingsContext _appContext;
		/// <summary>
		/// Produces the available and scheduled employee series used by the first four methods.
		/// </summary>
		private readonly IScheduleChartingBuilder _scheduleChartingBuilder;
		/// <summary>
		/// Produces the estimated-hours series for the project and department charts.
		/// </summary>
		private readonly IProjectChartingBuilder _projectChartingBuilder;
		/// <summary>
		/// Used only by the schedule-group chart, to get the calculation periods that become the
		/// chart's x-axis points.
		/// </summary>
		private readonly IBaseScheduleReader _baseScheduleReader;
		/// <summary>
		/// Written to only when an exception is caught.
		/// </summary>
		private readonly ILogger<IScheduleChartingHandler> _logger;

		public ScheduleChartingHandler(
			ApplicationDbContext dbContext,
			IApplicationSettingsContext appContext,
			IScheduleChartingBuilder scheduleChartingBuilder,
			IProjectChartingBuilder projectChartingBuilder,
			IBaseScheduleReader baseScheduleReader,
			ILogger<IScheduleChartingHandler> logger)
		{
			this._dbContext = dbContext;
			this._appContext = appContext;
			this._scheduleChartingBuilder = scheduleChartingBuilder;
			this._projectChartingBuilder = projectChartingBuilder;
			this._baseScheduleReader = baseScheduleReader;
			this._logger = logger;
		}

		/// <summary>
		/// Returns one series of average available employees for a department over the requested
		/// weeks.
		/// </summary>
		public async Task<Result<ChartDto>> GetAvailibleEmployeesChart(GetAvailibleEmployeesChartCommand command)
		{
			//Validate Input
			if (command.Year < 2024)
			{
				// The checks run in this order and the first failure returns at once, so a command
				// with Year 2023 and StartWeek 0 reports only Year.Invalid.
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Year.Invalid"));
			}
			// The start week must lie in 1..52, and Weeks is capped only from above, so StartWeek
			// 10, Year 2025 and Weeks 4 passes.
			if (command.StartWeek < 1 || command.StartWeek > 52)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Week.Invalid"));
			}
			if (command.Weeks > 53) //There can only be 53 weeks in a year
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.WeekRange.Invalid"));
			}
			if (command.DepartmentId == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Missing"));
			}
			// This query runs before the try block, so an exception from it reaches the caller
			// instead of being logged and turned into ExceptionDetected.
			if (await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId) == false)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Invalid"));
			}

			try
			{
				// Calculate the start and end date
				var startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.StartWeek, command.Year);
				// The end date is the start date moved forward by Weeks weeks through the helper,
				// and both dates go to the builder as they are.
				var endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

				// The available series is drawn in blue. TimeScale is passed through so the
				// builder decides how points are grouped over time.
				var chartSerie = await _scheduleChartingBuilder.GetAvgAvailibleEmployeeAmountChartSerie(command.DepartmentId, startDate, endDate, "#0000FF", command.TimeScale);
				if (chartSerie.IsFailed)
				{
					// Builder errors are forwarded unchanged, so the caller sees the builder's own
					// error objects rather than a charting error.
					return Result.Fail(chartSerie.Errors);
				}

				// The title and axis labels are translation keys, and this chart holds exactly one
				// series.
				return Result.Ok(new ChartDto("Charting.AvailibleEmployeeAmount", "Charting.Time", "Charting.Amount", new List<ChartSerieDto> { chartSerie.Value }));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while executing GetAvailibleEmployeesChart");
				// The exception itself stays in the log, and the caller gets only the generic
				// error.
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// Same validation and date range as the employee-amount chart, but the series is total
		/// available hours and the y-axis is labelled in hours.
		/// </summary>
		public async Task<Result<ChartDto>> GetAvailibleEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command)
		{
			//Validate Input
			if (command.Year < 2024)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Year.Invalid"));
			}
			if (command.StartWeek < 1 || command.StartWeek > 52)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Week.Invalid"));
			}
			if (command.Weeks > 53) //There can only be 53 weeks in a year
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.WeekRange.Invalid"));
			}
			if (command.DepartmentId == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Missing"));
			}
			if (await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId) == false)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Invalid"));
			}

			try
			{
				// Calculate the start and end date
				var startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.StartWeek, command.Year);
				var endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

				var chartSerie = await _scheduleChartingBuilder.GetTotalAvailibleEmployeeHoursChartSerie(command.DepartmentId, startDate, endDate, "#0000FF", command.TimeScale);
				if (chartSerie.IsFailed)
				{
					return Result.Fail(chartSerie.Errors);
				}

				return Result.Ok(new ChartDto("Charting.AvailibleEmployeeHours", "Charting.Time", "Charting.Hours", new List<ChartSerieDto> { chartSerie.Value }));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while executing GetAvailibleEmployeesHoursChart");
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}
		
		/// <summary>
		/// Uses the same command type as GetAvailibleEmployeesChart and returns two series on one
		/// amount axis. If the first builder call fails, the second is never made.
		/// </summary>
		public async Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesChart(GetAvailibleEmployeesChartCommand command)
		{
			//Validate Input
			if (command.Year < 2024)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Year.Invalid"));
			}
			if (command.StartWeek < 1 || command.StartWeek > 52)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Week.Invalid"));
			}
			if (command.Weeks > 53) //There can only be 53 weeks in a year
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.WeekRange.Invalid"));
			}
			if (command.DepartmentId == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Missing"));
			}
			if (await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId) == false)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Invalid"));
			}

			try
			{
				// Calculate the start and end date
				var startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.StartWeek, command.Year);
				var endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

				var availableSerieResult = await _scheduleChartingBuilder.GetAvgAvailibleEmployeeAmountChartSerie(command.DepartmentId, startDate, endDate, "#0000FF", command.TimeScale);
				if (availableSerieResult.IsFailed)
				{
					return Result.Fail(availableSerieResult.Errors);
				}

				// The scheduled series is drawn in grey so it stands apart from the blue available
				// series.
				var scheduleSerieResult = await _scheduleChartingBuilder.GetAvgScheduledEmployeeAmountChartSerie(command.DepartmentId, startDate, endDate, "#666666", command.TimeScale);
				if (scheduleSerieResult.IsFailed)
				{
					return Result.Fail(scheduleSerieResult.Errors);
				}

				// Series order is fixed: available first, scheduled second.
				return Result.Ok(new ChartDto("Charting.AvailibleVsScheduledEmployeeAmount", "Charting.Time", "Charting.Amount", new List<ChartSerieDto> { availableSerieResult.Value, scheduleSerieResult.Value }));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while executing GetAvailibleEmployeesChart");
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// Hours counterpart of the comparison chart, pairing total available hours (blue) with
		/// total scheduled hours (grey).
		/// </summary>
		public async Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command)
		{
			//Validate Input
			if (command.Year < 2024)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Year.Invalid"));
			}
			if (command.StartWeek < 1 || command.StartWeek > 52)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Week.Invalid"));
			}
			if (command.Weeks > 53) //There can only be 53 weeks in a year
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.WeekRange.Invalid"));
			}
			if (command.DepartmentId == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Missing"));
			}
			if (await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId) == false)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Invalid"));
			}

			try
			{
				// Calculate the start and end date
				var startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.StartWeek, command.Year);
				var endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

				var availableSerieResult = await _scheduleChartingBuilder.GetTotalAvailibleEmployeeHoursChartSerie(command.DepartmentId, startDate, endDate, "#0000FF", command.TimeScale);
				if (availableSerieResult.IsFailed)
				{
					return Result.Fail(availableSerieResult.Errors);
				}

				// Runs only after the available-hours series succeeded, and reuses the same
				// department, dates and TimeScale so both series cover the same range.
				var scheduleSerieResult = await _scheduleChartingBuilder.GetTotalScheduledEmployeeHoursChartSerie(command.DepartmentId, startDate, endDate, "#666666", command.TimeScale);
				if (scheduleSerieResult.IsFailed)
				{
					return Result.Fail(scheduleSerieResult.Errors);
				}

				return Result.Ok(new ChartDto("Charting.AvailibleVsScheduledEmployeeHours", "Charting.Time", "Charting.Hours", new List<ChartSerieDto> { availableSerieResult.Value, scheduleSerieResult.Value }));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while executing GetAvailibleEmployeesHoursChart");
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// Checks the project id against Projects instead of a department, and takes no TimeScale.
		/// </summary>
		public async Task<Result<ChartDto>> GetProjectEstimatedHoursChart(GetProjectEstimatedHoursCommand command)
		{
			//Validate Input
			if (command.Year < 2024)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Year.Invalid"));
			}
			if (command.StartWeek < 1 || command.StartWeek > 52)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Week.Invalid"));
			}
			if (command.Weeks > 53) //There can only be 53 weeks in a year
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.WeekRange.Invalid"));
			}
			if (command.ProjectId == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.ProjectId.Missing"));
			}
			if (await _dbContext.Projects.AnyAsync(p => p.Id == command.ProjectId) == false)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.ProjectId.Invalid"));
			}

			try
			{
				// Calculate the start and end date
				var startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.StartWeek, command.Year);
				var endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

				// This builder returns a whole list of series rather than one.
				var serieResult = await _projectChartingBuilder.GetPreCalculatedProjectHoursChartSeries(command.ProjectId, startDate, endDate);
				if (serieResult.IsFailed)
				{
					return Result.Fail(serieResult.Errors);
				}

				// The builder's list becomes the chart's series as it is, so their names and
				// colours come from the builder.
				return Result.Ok(new ChartDto("Charting.ProjectEstimatedHours", "Charting.Time", "Charting.Hours", serieResult.Value));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while executing GetProjectEstimatedHoursChart");
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// Validates against ScheduleGroups, then sums the estimated hours of the group's projects in
		/// the group's department per calculation period.
		/// </summary>
		public async Task<Result<ChartDto>> GetScheduleGroupEstimatedHoursChart(GetScheduleGroupEstimatedHoursCommand command)
		{
			//Validate Input
			if (command.Year < 2024)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Year.Invalid"));
			}
			if (command.StartWeek < 1 || command.StartWeek > 52)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Week.Invalid"));
			}
			if (command.Weeks > 53) //There can only be 53 weeks in a year
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.WeekRange.Invalid"));
			}
			if (command.ScheduleGroupId == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.ScheduleGroupId.Missing"));
			}
			if (await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == command.ScheduleGroupId) == false)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.ScheduleGroupId.Invalid"));
			}

			try
			{
				// Calculate the start and end date
				var startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.StartWeek, command.Year);
				var endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

				// The group's projects as estimated for the group's department, summed per period.
				var departmentId = await _dbContext.ScheduleGroups.Where(c => c.Id == command.ScheduleGroupId).Select(c => c.DepartmentId).FirstAsync();
				// If the group has no linked projects, this list is empty, the next query matches
				// nothing, and every period gets 0.
				var projectIds = await _dbContext.ScheduleGroupProjectLinks.Where(c => c.ScheduleGroupId == command.ScheduleGroupId).Select(c => c.ProjectId).ToListAsync();
				// Read without tracking because rows are only summed. EF Core turns Contains on
				// the local list into a set-membership condition, and the rows are not limited to
				// the date range; the period match below does that in memory.
				var hours = await _dbContext.ProjectHours.AsNoTracking().Where(c => c.DepartmentId == departmentId && projectIds.Contains(c.ProjectId)).ToListAsync();
				// The periods between the two dates decide which points the chart has, in the
				// order the reader returns them.
				var periods = await _baseScheduleReader.GetCalculationPeriods(startDate, endDate);
				if (periods.IsFailed)
				{
					return Result.Fail(periods.Errors);
				}
				// Keyed by each period's display text, which becomes the x-axis label.
				Dictionary<string, decimal> data = [];
				foreach (var period in periods.Value)
				{
					// Sums the hours whose PeriodId matches this period. Rows of 3.5 and 4 give
					// 7.5, and a period with no rows gives 0 because Sum over nothing is 0. Two
					// periods with the same display text leave only the later sum.
					data[period.DisplayText] = hours.Where(c => c.PeriodId == period.Id).Sum(c => c.Hours);
				}

				// The single series is named "Precalculated" and drawn in blue, under the same
				// title key as the project chart.
				return Result.Ok(new ChartDto("Charting.ProjectEstimatedHours", "Charting.Time", "Charting.Hours",
					new List<ChartSerieDto>() { new ChartSerieDto("Precalculated", "#0000FF", data) }));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while executing GetScheduleGroupEstimatedHoursChart");
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// Department-wide counterpart of the project chart. It checks the department id and lets
		/// the builder sum the estimated hours into one series.
		/// </summary>
		public async Task<Result<ChartDto>> GetDepartmentEstimatedHoursChart(GetDepartmentEstimatedHoursCommand command)
		{
			//Validate Input
			if (command.Year < 2024)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Year.Invalid"));
			}
			if (command.StartWeek < 1 || command.StartWeek > 52)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.Week.Invalid"));
			}
			if (command.Weeks > 53) //There can only be 53 weeks in a year
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.WeekRange.Invalid"));
			}
			if (command.DepartmentId == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Missing"));
			}
			if (await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId) == false)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleCharting.DepartmentId.Invalid"));
			}

			try
			{
				// Calculate the start and end date
				var startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.StartWeek, command.Year);
				var endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

				var serieResult = await _projectChartingBuilder.GetPreCalculatedProjectHoursSummedPerDepartmentChartSerie(command.DepartmentId, startDate, endDate);
				if (serieResult.IsFailed)
				{
					return Result.Fail(serieResult.Errors);
				}

				// The builder's single series is wrapped in a one-item list to fit ChartDto.
				return Result.Ok(new ChartDto("Charting.ProjectEstimatedHours", "Charting.Time", "Charting.Hours", 
					new List<ChartSerieDto>() { serieResult.Value }));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while executing GetDepartmentEstimatedHoursChart");
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}
	}
}
