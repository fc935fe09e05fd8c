/*
 * Request setting one named right's UserRightFlags for an employee.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Application.UserRights;

public record SetUserRightsCommand(Guid EmployeeId, string Right, UserRightFlags Flags);
