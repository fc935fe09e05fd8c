/*
 * Immutable records carrying input for the login commands (magic GUID setup and checks, credential
 * removal, login eligibility and login) and the shapes of their returned data.
 */
using System;

namespace TORSATRA.Kernel.Features.Application.ApplicationLogin;

public record CreateMagicGuidCommand(Guid EmployeeId);
public record CheckMagicGuidCommand(string MagicGuid);
public record SetByMagicGuidCommand(string MagicGuid, string Loginname, string Password);
public record RemoveLoginCredentialsCommand(Guid EmployeeId);

public record CanUserLoginCommand(Guid EmployeeId);
public record LoginCommand(
    string Loginname,
    string Password
);

/// <summary>
/// Returned on login: a token plus the employee's id and name.
/// </summary>
public record LoginDto(string Token, Guid EmployeeId, string EmployeeName);
public record UserLoginRecordDto(Guid Id, string EmployeeName);
