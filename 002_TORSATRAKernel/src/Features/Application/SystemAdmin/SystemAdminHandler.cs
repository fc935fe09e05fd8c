/*
 * Copies the application's data between the injected database context and a standalone SQLite
 * file, in both directions. Export builds a new file in a temp folder under local application
 * data, migrates it to the current schema, copies the same nineteen tables into it inside a
 * transaction, then returns the file's bytes. Import writes an uploaded stream to a file in that
 * folder, migrates it, and in one transaction on the injected context deletes every row of those
 * tables before inserting the file's rows. Both methods log any exception and return a failed
 * Result instead of throwing.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.SystemAdmin;

public class SystemAdminHandler : ISystemAdminHandler
{
    /// <summary>
    /// Source of the rows on export and target of the deletes and inserts on import; the import
    /// transaction is opened on this context, so its deletes and inserts commit or roll back
    /// together.
    /// </summary>
    private readonly ApplicationDbContext _dbContext;

    private readonly ILogger<SystemAdminHandler> _logger;

    public SystemAdminHandler(ApplicationDbContext dbContext, ILogger<SystemAdminHandler> logger)
    {
        _dbContext = dbContext;

        _logger = logger;
    }

    /// <summary>
    /// Returns the whole backup file as a byte array; on any exception the result is failed and the
    /// file may be left half written.
    /// </summary>
    public async Task<Result<byte[]>> ExportDatabaseAsync()
    {
        try
        {
            // Export and import share this folder, each with its own fixed file name that is
            // reused on every call.
            string path = Path.Combine
            (
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "BRAMEVIA Software",
                "PTP",
                "Temp"
            );

            // CreateDirectory also creates any missing parent folders in the path.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var backupFile = Path.Combine(path, "backup.db");
            // Removing the previous backup makes the migration below start from an empty file
            // instead of adding rows to old data.
            if (File.Exists(backupFile))
            {
                File.Delete(backupFile);
            }

            // With pooling off, closing the connection releases the file, so it can be read back
            // below and deleted by the next export.
            var backupOptions = new DbContextOptionsBuilder<ApplicationDbContext>()
                .UseSqlite($"Data Source={backupFile};Pooling=False")
                .Options;
            using var backupDb = new ApplicationDbContext(backupOptions);
            // Creates every table from the context's migrations, so the copy has the same schema
            // the entity model expects.
            await backupDb.Database.MigrateAsync();

            await backupDb.SaveChangesAsync();

            await backupDb.Database.ExecuteSqlRawAsync("PRAGMA foreign_keys = OFF;");

            // All inserts into the backup commit together or not at all.
            using var transaction = await backupDb.Database.BeginTransactionAsync();
            try
            {
                // Rows are read untracked, so adding them to the backup context marks them as new
                // inserts and carries their key values across; each table is fully loaded into
                // memory first.
                backupDb.Branches.AddRange(await _dbContext.Branches.AsNoTracking().ToListAsync());
                backupDb.Departments.AddRange(await _dbContext.Departments.AsNoTracking().ToListAsync());
                backupDb.Employees.AddRange(await _dbContext.Employees.AsNoTracking().ToListAsync());
                backupDb.Projects.AddRange(await _dbContext.Projects.AsNoTracking().ToListAsync());
                backupDb.CalculationPeriods.AddRange(await _dbContext.CalculationPeriods.AsNoTracking().ToListAsync());
                backupDb.Suppliers.AddRange(await _dbContext.Suppliers.AsNoTracking().ToListAsync());
                backupDb.UserLogins.AddRange(await _dbContext.UserLogins.AsNoTracking().ToListAsync());
                backupDb.UserRights.AddRange(await _dbContext.UserRights.AsNoTracking().ToListAsync());
                backupDb.UserSettings.AddRange(await _dbContext.UserSettings.AsNoTracking().ToListAsync());
                backupDb.YearScheduleItems.AddRange(await _dbContext.YearScheduleItems.AsNoTracking().ToListAsync());
                backupDb.VacationScheduleItems.AddRange(await _dbContext.VacationScheduleItems.AsNoTracking().ToListAsync());
                backupDb.EmployeeScheduleItems.AddRange(await _dbContext.EmployeeScheduleItems.AsNoTracking().ToListAsync());
                backupDb.ScheduleGroups.AddRange(await _dbContext.ScheduleGroups.AsNoTracking().ToListAsync());
                backupDb.ScheduleGroupEmployeeLinks.AddRange(await _dbContext.ScheduleGroupEmployeeLinks.AsNoTracking().ToListAsync());
                backupDb.ScheduleGroupProjectLinks.AddRange(await _dbContext.ScheduleGroupProjectLinks.AsNoTracking().ToListAsync());
                backupDb.YearSchedule.AddRange(await _dbContext.YearSchedule.AsNoTracking().ToListAsync());
                backupDb.VacationSchedule.AddRange(await _dbContext.VacationSchedule.AsNoTracking().ToListAsync());
                backupDb.EmployeeSchedule.AddRange(await _dbContext.EmployeeSchedule.AsNoTracking().ToListAsync());
                backupDb.ProjectHours.AddRange(await _dbContext.ProjectHours.AsNoTracking().ToListAsync());

                // A single SaveChanges writes every added row, from all tables, inside the open
                // transaction.
                await backupDb.SaveChangesAsync();
                await transaction.CommitAsync();
            }
            catch
            {
                // The rollback runs before the exception is rethrown, so the outer handler logs it
                // and returns a failed result.
                await transaction.RollbackAsync();

                throw;
            }
            finally
            {
                await _dbContext.Database.ExecuteSqlRawAsync("PRAGMA foreign_keys = ON;");
            }

            // The connection is closed before the file is read so that no open handle holds it.
            await backupDb.Database.CloseConnectionAsync();

            backupDb.Dispose();

            // The entire file is loaded into memory; a large database gives an equally large
            // array.
            return Result.Ok(await File.ReadAllBytesAsync(backupFile));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while creating backup database");

            // Callers get only the generic error; the exception details go to the log.
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Replaces the contents of the listed tables with those of the uploaded SQLite file; the
    /// stream is read from its current position to the end.
    /// </summary>
    public async Task<Result> ImportDatabaseAsync(Stream uploadStream)
    {
        try
        {
            string path = Path.Combine
            (
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "BRAMEVIA Software",
                "PTP",
                "Temp"
            );

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var importFile = Path.Combine(path, "import.db");
            // Deleting the old import file ensures the copy below starts from an empty file.
            if (File.Exists(importFile))
            {
                File.Delete(importFile);
            }

            // The using block flushes and closes the file before SQLite opens it.
            using (var targetStream = File.Create(importFile))
            {
                await uploadStream.CopyToAsync(targetStream);
            }

            var sourceOptions = new DbContextOptionsBuilder<ApplicationDbContext>()
                .UseSqlite($"Data Source={importFile};Pooling=False")
                .Options;

            using var bronDb = new ApplicationDbContext(sourceOptions);
            // Brings the uploaded file to the schema this context knows before reading it. An
            // empty upload becomes an empty database here, so the import then clears every listed
            // table and inserts nothing.
            await bronDb.Database.MigrateAsync();

            await bronDb.SaveChangesAsync();

            // Turned off before the transaction starts, so SQLite does not check references while
            // tables are emptied and refilled.
            await _dbContext.Database.ExecuteSqlRawAsync("PRAGMA foreign_keys = OFF;");

            using var transaction = await _dbContext.Database.BeginTransactionAsync();
            try
            {
                // ExecuteDeleteAsync sends a DELETE at once, bypassing the change tracker, and
                // runs inside the open transaction, so a later failure rolls the deletes back too.
                await _dbContext.Branches.ExecuteDeleteAsync();
                await _dbContext.Departments.ExecuteDeleteAsync();
                await _dbContext.Employees.ExecuteDeleteAsync();
                await _dbContext.Projects.ExecuteDeleteAsync();
                await _dbContext.CalculationPeriods.ExecuteDeleteAsync();
                await _dbContext.Suppliers.ExecuteDeleteAsync();
                await _dbContext.UserLogins.ExecuteDeleteAsync();
                await _dbContext.UserRights.ExecuteDeleteAsync();
                await _dbContext.UserSettings.ExecuteDeleteAsync();
                await _dbContext.YearScheduleItems.ExecuteDeleteAsync();
                await _dbContext.VacationScheduleItems.ExecuteDeleteAsync();
                await _dbContext.EmployeeScheduleItems.ExecuteDeleteAsync();
                await _dbContext.ScheduleGroups.ExecuteDeleteAsync();
                await _dbContext.ScheduleGroupEmployeeLinks.ExecuteDeleteAsync();
                await _dbContext.ScheduleGroupProjectLinks.ExecuteDeleteAsync();
                await _dbContext.YearSchedule.ExecuteDeleteAsync();
                await _dbContext.VacationSchedule.ExecuteDeleteAsync();
                await _dbContext.EmployeeSchedule.ExecuteDeleteAsync();
                await _dbContext.ProjectHours.ExecuteDeleteAsync();

                // Nothing is tracked at this point, so this writes no rows; the deletes have
                // already been sent.
                await _dbContext.SaveChangesAsync();

                // Untracked rows from the uploaded file are added as new entities, keeping their
                // keys, so references between tables still match after the import.
                _dbContext.Branches.AddRange(await bronDb.Branches.AsNoTracking().ToListAsync());
                _dbContext.Departments.AddRange(await bronDb.Departments.AsNoTracking().ToListAsync());
                _dbContext.Employees.AddRange(await bronDb.Employees.AsNoTracking().ToListAsync());
                _dbContext.Projects.AddRange(await bronDb.Projects.AsNoTracking().ToListAsync());
                _dbContext.CalculationPeriods.AddRange(await bronDb.CalculationPeriods.AsNoTracking().ToListAsync());
                _dbContext.Suppliers.AddRange(await bronDb.Suppliers.AsNoTracking().ToListAsync());
                _dbContext.UserLogins.AddRange(await bronDb.UserLogins.AsNoTracking().ToListAsync());
                _dbContext.UserRights.AddRange(await bronDb.UserRights.AsNoTracking().ToListAsync());
                _dbContext.UserSettings.AddRange(await bronDb.UserSettings.AsNoTracking().ToListAsync());
                _dbContext.YearScheduleItems.AddRange(await bronDb.YearScheduleItems.AsNoTracking().ToListAsync());
                _dbContext.VacationScheduleItems.AddRange(await bronDb.VacationScheduleItems.AsNoTracking().ToListAsync());
                _dbContext.EmployeeScheduleItems.AddRange(await bronDb.EmployeeScheduleItems.AsNoTracking().ToListAsync());
                _dbContext.ScheduleGroups.AddRange(await bronDb.ScheduleGroups.AsNoTracking().ToListAsync());
                _dbContext.ScheduleGroupEmployeeLinks.AddRange(await bronDb.ScheduleGroupEmployeeLinks.AsNoTracking().ToListAsync());
                _dbContext.ScheduleGroupProjectLinks.AddRange(await bronDb.ScheduleGroupProjectLinks.AsNoTracking().ToListAsync());
                _dbContext.YearSchedule.AddRange(await bronDb.YearSchedule.AsNoTracking().ToListAsync());
                _dbContext.VacationSchedule.AddRange(await bronDb.VacationSchedule.AsNoTracking().ToListAsync());
                _dbContext.EmployeeSchedule.AddRange(await bronDb.EmployeeSchedule.AsNoTracking().ToListAsync());
                _dbContext.ProjectHours.AddRange(await bronDb.ProjectHours.AsNoTracking().ToListAsync());

                // Inserts all added rows in one call; the commit after it makes the deletes and
                // inserts permanent together.
                await _dbContext.SaveChangesAsync();
                await transaction.CommitAsync();
            }
            catch
            {
                // Undoes both the deletes and any inserts, leaving the tables as they were before
                // the import.
                await transaction.RollbackAsync();

                throw;
            }
            finally
            {
                // Runs whether the transaction committed or failed, so this context leaves the
                // method with foreign key checks on.
                await _dbContext.Database.ExecuteSqlRawAsync("PRAGMA foreign_keys = ON;");
            }

            // Closing the unpooled connection releases the import file so the next import can
            // delete it.
            await bronDb.Database.CloseConnectionAsync();

            bronDb.Dispose();

            return Result.Ok();
        }
        catch (Exception ex)
        {
            // Any failure, from the file copy through the commit, is logged here and returned as a
            // failed result.
            _logger.LogError(ex, "Exception detected while reading backup database");

            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
