/*
 * Immutable request for building an employee-project schedule: a starting week and year, the
 * number of weeks to cover, a department, and four switches that turn optional content on or off.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Shared.Features.Scheduling.Contracts;

/// <summary>
/// Record equality compares all eight values, so two commands with matching fields are equal.
/// </summary>
public record CreateEmployeeProjectScheduleCommand(            int     Week
                                                             , int     Year
                                                             , int     Weeks
                                                             , Guid    DepartmentId
                                                             , bool    IncludeOccupationData
                                                             , bool    OperationalDocument
                                                             , bool    IncludeLegenda
                                                             , bool    FilterEmployees
);
