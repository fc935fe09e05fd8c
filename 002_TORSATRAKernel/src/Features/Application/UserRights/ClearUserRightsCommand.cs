/*
 * Request naming the employee whose user rights are to be cleared.
 */
namespace TORSATRA.Kernel.Features.Application.UserRights;

public record ClearUserRightsCommand(Guid EmployeeId);
