/*
 * Request naming the employee whose user rights are to be read.
 */
namespace TORSATRA.Kernel.Features.Application.UserRights;

public record GetUserRightsCommand(Guid EmployeeId);
