/*
 * Manages employee login records through Entity Framework: a caller issues a random setup guid for
 * an employee, the guid is later redeemed once to store a username and a hashed password, and
 * those credentials are then checked at login. CreateMagicGuidAsync creates or updates the
 * employee's record, and SetByMagicGuidAsync finds that record by guid, writes the credentials and
 * blanks the guid so it cannot be reused. The remaining methods verify credentials, list records,
 * remove them or test whether they exist. Expected failures come back as failed Results carrying
 * message keys, while exceptions inside the try blocks are logged and turned into a generic
 * exception error.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Constants;
using FluentResults;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.ApplicationLogin
{
    public class ApplicationLoginHandler : IApplicationLoginHandler
    {
        private readonly ApplicationDbContext _dbContext;
        private readonly ILogger<IApplicationLoginHandler> _logger;
        /// <summary>
        /// The login record type is the hasher's user type, and the same record instance is passed
        /// when hashing and when verifying.
        /// </summary>
        private readonly IPasswordHasher<ApplicationLoginRecord> _passwordHasher;

        public ApplicationLoginHandler(ApplicationDbContext dbContext, IPasswordHasher<ApplicationLoginRecord> passwordHasher, ILogger<IApplicationLoginHandler> logger)
        {
            _dbContext = dbContext;
            _passwordHasher = passwordHasher;
            _logger = logger;
        }

        /// <summary>
        /// Issues a fresh random setup guid for an existing employee and returns it as a string.
        /// The first call creates the employee's login record, and later calls overwrite its guid,
        /// so only the newest guid can still be redeemed.
        /// </summary>
        public async Task<Result<string>> CreateMagicGuidAsync(CreateMagicGuidCommand command)
        {
            if (command.EmployeeId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.EmployeeId.Missing"));

            // Ids with no matching employee are rejected before any login record is read or
            // written.
            if (!await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.EmployeeId.Invalid"));

            try
            {
                // Only the first record found for the employee is used.
                var login = await _dbContext.UserLogins.Where(c => c.EmployeeId == command.EmployeeId).FirstOrDefaultAsync();

                var magicguid = Guid.NewGuid().ToString();

                if (login == null)
                {
                    var record = new ApplicationLoginRecord
                    {
                        EmployeeId = command.EmployeeId,
                        MagicGuid = magicguid
                    };

                    await _dbContext.AddAsync(record);
                    await _dbContext.SaveChangesAsync();
                }
                else
                {
                    // Username and HashedPassword are left as they are, so existing credentials
                    // keep working until the new guid is redeemed.
                    login.MagicGuid = magicguid;

                    _dbContext.Update(login);
                    await _dbContext.SaveChangesAsync();
                }

                return Result.Ok(magicguid);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while creating magic guid");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Reports whether a guid belongs to a pending setup. An unknown guid gives a successful
        /// false, not a failure.
        /// </summary>
        public async Task<Result<bool>> CheckMagicGuid(CheckMagicGuidCommand command)
        {
            // Redeemed records carry an empty MagicGuid, so without this check an empty string
            // would match them and report true.
            if (string.IsNullOrEmpty(command.MagicGuid))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.MagicGuid.Missing"));

            try
            {
                var login = await _dbContext.UserLogins.Where(c => c.MagicGuid == command.MagicGuid).FirstOrDefaultAsync();
                if (login != null)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while checking magic guid");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Redeems a setup guid. It validates the login name and password, stores the name and a
        /// hash of the password on the guid's record, then blanks the guid.
        /// </summary>
        public async Task<Result> SetByMagicGuidAsync(SetByMagicGuidCommand command)
        {
            if (string.IsNullOrEmpty(command.MagicGuid))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.MagicGuid.Missing"));

            if (string.IsNullOrEmpty(command.Loginname))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.LoginName.Missing"));

            if (string.IsNullOrEmpty(command.Password))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.Password.Missing"));

            if (command.Loginname.Length > ApplicationLoginValidation.MaxEmployeeUsernameLength)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.LoginName.TooLong"));

            if (command.Password.Length > ApplicationLoginValidation.MaxEmployeePasswordLength)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.Password.TooLong"));

            if (command.Loginname.Length < ApplicationLoginValidation.MinEmployeeUsernameLength)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.LoginName.TooShort"));

            if (command.Password.Length < ApplicationLoginValidation.MinEmployeePasswordLength)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.Password.TooShort"));

            // The password must contain at least one uppercase letter, one lowercase letter, one
            // digit and one punctuation or symbol character. For example "Abcdef1!" passes all
            // four tests, while "abcdef1!" fails for lack of an uppercase letter.
            bool hasUpper = command.Password.Any(char.IsUpper);
            bool hasLower = command.Password.Any(char.IsLower);
            bool hasDigit = command.Password.Any(char.IsDigit);
            bool hasSpecial = command.Password.Any(c => char.IsPunctuation(c) || char.IsSymbol(c));

            if (!hasUpper || !hasLower || !hasDigit || !hasSpecial)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.Password.Invalid"));

            if (!await _dbContext.UserLogins.AnyAsync(p => p.MagicGuid == command.MagicGuid))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.MagicGuid.Invalid"));

            try
            {
                var login = await _dbContext.UserLogins.Where(c => c.MagicGuid == command.MagicGuid).FirstOrDefaultAsync();
                if(login == null)
                    return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.MagicGuid.Invalid"));

                // No other employee may already use the name. The employee's own record is
                // excluded, so re-entering its current name passes.
                if (await _dbContext.UserLogins.AnyAsync(p => p.Username == command.Loginname && p.EmployeeId != login.EmployeeId))
                    return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.LoginName.Exists"));

                login.Username = command.Loginname;
                // The record itself is the user argument to the hasher, which matches the verify
                // call in LoginAsync.
                login.HashedPassword = _passwordHasher.HashPassword(login, command.Password);
                // Blanking the guid makes it single use: a second call with the same guid fails
                // the lookups above, and CheckMagicGuid returns false for it.
                login.MagicGuid = "";

                _dbContext.Update(login);
                await _dbContext.SaveChangesAsync();
                return Result.Ok();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while setting login credentials for employee by magic guid");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Verifies a login name and password and returns the employee's id and name. Every
        /// rejected case returns the same InvalidLogin key, so the caller cannot tell which check
        /// failed.
        /// </summary>
        public async Task<Result<LoginDto>> LoginAsync(LoginCommand command)
        {
            if (string.IsNullOrEmpty(command.Loginname))
                return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

            if (string.IsNullOrEmpty(command.Password))
                return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

            if (command.Loginname.Length > ApplicationLoginValidation.MaxEmployeeUsernameLength)
                return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

            if (command.Password.Length > ApplicationLoginValidation.MaxEmployeePasswordLength)
                return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

            if (command.Loginname.Length < ApplicationLoginValidation.MinEmployeeUsernameLength)
                return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

            if (command.Password.Length < ApplicationLoginValidation.MinEmployeePasswordLength)
                return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

            // This is the same complexity rule as in SetByMagicGuidAsync, so a password that could
            // never have been stored is rejected without a database query.
            bool hasUpper = command.Password.Any(char.IsUpper);
            bool hasLower = command.Password.Any(char.IsLower);
            bool hasDigit = command.Password.Any(char.IsDigit);
            bool hasSpecial = command.Password.Any(c => char.IsPunctuation(c) || char.IsSymbol(c));

            if (!hasUpper || !hasLower || !hasDigit || !hasSpecial)
                return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

            try
            {
                EmployeeDto employeeDto;

                // Credentials equal to the desktop constants skip the database and build the
                // employee DTO from the constants. To get here, they must also have passed the
                // length and complexity checks above.
                if (command.Loginname == ConfigConstants.DesktopLoginName && command.Password == ConfigConstants.DesktopLoginPassword)
                {
                    employeeDto = new EmployeeDto(
                        ConfigConstants.DesktopEmployeeGuid,
                        ConfigConstants.DesktopEmployeeCode,
                        ConfigConstants.DesktopEmployeeName,
                        true, Guid.NewGuid(), null);
                }
                else
                {
                    // The record is only read here, so it is loaded without tracking, with its
                    // employee included.
                    var login = await _dbContext.UserLogins.AsNoTracking().Where(b => b.Username == command.Loginname).Include(link => link.Employee).FirstOrDefaultAsync();

                    // A missing record or one with no stored hash fails the same way as a wrong
                    // password.
                    if (login == null || login.HashedPassword == null)
                        return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

                    var result = _passwordHasher.VerifyHashedPassword(login, login.HashedPassword, command.Password);
                    // Any result other than Failed is accepted, including SuccessRehashNeeded, and
                    // the stored hash is not rewritten here.
                    if (result == PasswordVerificationResult.Failed)
                        return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

                    if(login.Employee == null)
                        return Result.Fail(ApplicationError.InvalidLogin("ApplicationLogin.LoginCredentials.Invalid"));

                    employeeDto = login.Employee.ToDto();
                }

                return Result.Ok(new LoginDto("", employeeDto.Id, employeeDto.Name));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while logging in employee");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Lists every login record as an employee id and name, whether or not credentials have
        /// been set yet.
        /// </summary>
        public async Task<Result<List<UserLoginRecordDto>>> GetAuthorizedUsersAsync()
        {
            try
            {
                var list = await _dbContext.UserLogins.AsNoTracking().Include(c => c.Employee).Select(c => new UserLoginRecordDto(c.EmployeeId, c.Employee.Name)).ToListAsync();
                return Result.Ok(list);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while executing GetAuthorizedUsersAsync");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Deletes the employee's login record. It returns true when a record was removed and false
        /// when none existed, which still counts as a success.
        /// </summary>
        public async Task<Result<bool>> RemoveLoginCredentialsAsync(RemoveLoginCredentialsCommand command)
        {
            if (command.EmployeeId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.EmployeeId.Missing"));

            if (!await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.EmployeeId.Invalid"));

            try
            {
                var login = await _dbContext.UserLogins.Where(c => c.EmployeeId == command.EmployeeId).FirstOrDefaultAsync();
                if (login != null)
                {
                    _dbContext.UserLogins.Remove(login);
                    await _dbContext.SaveChangesAsync();
                    return Result.Ok(true);
                }
                else
                    return Result.Ok(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while removing login credentials");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Returns true when any login record exists for the employee, including one that holds
        /// only an unredeemed setup guid.
        /// </summary>
        public async Task<Result<bool>> IsUserLoginEnabledAsync(CanUserLoginCommand command)
        {
            if (command.EmployeeId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.EmployeeId.Missing"));

            if (!await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId))
                return Result.Fail(ApplicationError.ValidationError("ApplicationLogin.EmployeeId.Invalid"));

            try
            {
                var login = await _dbContext.UserLogins.AsNoTracking().Where(c => c.EmployeeId == command.EmployeeId).FirstOrDefaultAsync();

                if (login != null)
                    return Result.Ok(true);
                else
                    return Result.Ok(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while checking if user can login");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }
    }
}
