/*
 * Maps project-hours records to ProjectHoursDto, either one loaded record at a time or as a query
 * projection. Both paths copy the same fields. They nest a CalculationPeriodDto only when the
 * record's calculation period is present, and leave it null otherwise.
 */
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Shared.General.Enumerations;
using System.Linq.Expressions;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public static class ProjectHoursProjections
    {
        /// <summary>
        /// Works on an object already in memory, so a calculation period that was never loaded
        /// gives a null period in the DTO.
        /// </summary>
        public static ProjectHoursDto ToDto(this ProjectHoursRecord input)
        {
            return new ProjectHoursDto(
                input.Id,
                input.PeriodId,
                input.ProjectId,
                input.DepartmentId,
                input.Hours,
                input.CalculationPeriod is null
                    ? null
                    : new CalculationPeriodDto(
                        input.CalculationPeriod.Id,
                        input.CalculationPeriod.Code,
                        input.CalculationPeriod.PeriodStart,
                        input.CalculationPeriod.PeriodEnd));
        
        }

        /// <summary>
        /// Select on IQueryable builds an expression tree that the query provider can translate.
        /// The null check uses == because an expression tree may not contain an "is" pattern.
        /// </summary>
        public static IQueryable<ProjectHoursDto> ProjectHoursToDto(this IQueryable<ProjectHoursRecord> query)
            => query.Select(s => new ProjectHoursDto(
                s.Id, 
                s.PeriodId, 
                s.ProjectId,
                s.DepartmentId,                
                s.Hours,
                s.CalculationPeriod == null ? null : new
                CalculationPeriodDto(        
                    Id: s.CalculationPeriod.Id,
                    Code: s.CalculationPeriod.Code,
                    PeriodStart: s.CalculationPeriod.PeriodStart,
                    PeriodEnd: s.CalculationPeriod.PeriodEnd)
                ));  

    }
   
}
