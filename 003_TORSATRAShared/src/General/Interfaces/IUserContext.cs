/*
 * Read-only pair of an employee id and name, with no setters.
 */
namespace TORSATRA.Shared.General.Interfaces;

public interface IUserContext
{
   Guid EmployeeId { get; }
   string EmployeeName { get; }
}
