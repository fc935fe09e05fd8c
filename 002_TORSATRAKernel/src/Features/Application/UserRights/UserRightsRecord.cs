/*
 * Stores one named right for one employee together with its flags; the handler treats the employee
 * and right pair as its key, and Flags defaults to zero.
 */
using System.ComponentModel;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Application.UserRights;

public class UserRightsRecord
{
	public Guid Id { get; set; }
	public Guid EmployeeId { get; set; }

	public string Right { get; set; } = "";

	[DefaultValue(0)]
	public UserRightFlags Flags { get; set; }

	// *********************
	// Relations
	// *********************

	public EmployeeRecord? Employee { get; set; }
}
