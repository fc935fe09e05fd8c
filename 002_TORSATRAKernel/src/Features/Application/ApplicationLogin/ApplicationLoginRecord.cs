/*
 * Stores one employee's login: a username, a hashed password, and a setup guid that becomes blank
 * once credentials are set.
 */
using TORSATRA.Kernel.Features.Basic.Employees;

namespace TORSATRA.Kernel.Features.Application.ApplicationLogin
{
    public class ApplicationLoginRecord
    {
        public Guid Id { get; set; }
        public Guid EmployeeId { get; set; }
        public EmployeeRecord? Employee { get; set; }
        public string? Username { get; set; } = "";
        public string? HashedPassword { get; set; } = "";
        public string MagicGuid { get; set; } = "";
    }
}
