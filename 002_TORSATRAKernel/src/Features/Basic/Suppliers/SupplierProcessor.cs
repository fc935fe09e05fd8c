/*
 * Wraps the supplier handler with right checks, debug logging and audit entries. Add and edit
 * require the Edit right on suppliers, while remove requires the Delete right; the two get methods
 * check no rights. Each method logs the call, forwards it to the handler, logs the first error
 * message if the handler fails, and returns the handler's result unchanged. An audit entry is
 * written only after a successful add, edit or remove, so refused or failed calls leave no audit
 * trace.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Basic.Suppliers;

public class SupplierProcessor(ISupplierHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<ISupplierProcessor> logger) : ISupplierProcessor
{
   public async Task<Result<SupplierDto>> AddAsync(AddSupplierCommand command, IUserContext userContext, CancellationToken ct)
   {
      // A missing right returns a failure carrying a message key before anything is logged or the
      // handler is called.
      if(!rightChecker.HasRight(userContext, UserRightsConstants.Suppliers, UserRightFlags.Edit)) 
      {
         return Result.Fail("Common.RightsConflict");
      }

      logger.LogDebug("Executing AddAsync({0})", command);

      var result = await handler.AddAsync(command);

      if(result.IsFailed)
      {
         logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
         return result;
      }

      // The id comes from the handler's returned DTO, because the add command carries none.
      auditLogger.LogAction(userContext, $"Created new supplier; id {result.Value.Id}");

      return result;
   }

   public async Task<Result<SupplierDto>> EditAsync(EditSupplierCommand command, IUserContext userContext, CancellationToken ct)
   {
      if(!rightChecker.HasRight(userContext, UserRightsConstants.Suppliers, UserRightFlags.Edit)) 
      {
         return Result.Fail("Common.RightsConflict");
      }

      logger.LogDebug("Executing EditAsync({0})", command);

      var result = await handler.EditAsync(command);

      if(result.IsFailed)
      {
         logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
         return result;
      }

      auditLogger.LogAction(userContext, $"Changed supplier; id {result.Value.Id}");

      return result;
   }

   public async Task<Result<List<SupplierDto>>> GetAllAsync(GetSupplierRecordsCommand command, IUserContext userContext, CancellationToken ct)
   {
      logger.LogDebug("Executing GetAllAsync({0})", command);

      var result = await handler.GetAllAsync(command);

      if(result.IsFailed)
      {
         logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
      }

      return result;
   }

   public async Task<Result<SupplierDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
   {
      logger.LogDebug("Executing GetAsync({0})", id);

      var result = await handler.GetAsync(id);

      if(result.IsFailed)
      {
         logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
      }

      return result;
   }

   public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
   {
      // Deletion checks its own Delete flag, separate from the Edit flag used by add and edit.
      if(!rightChecker.HasRight(userContext, UserRightsConstants.Suppliers, UserRightFlags.Delete))
      {
         return Result.Fail("Common.RightsConflict");
      }

      logger.LogDebug("Executing RemoveAsync({0})", id);

      var result = await handler.RemoveAsync(id);

      if(result.IsFailed)
      {
         logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
         return result;
      }

      // The id comes from the argument, because a plain Result carries no value.
      auditLogger.LogAction(userContext, $"Deleted supplier; id {id}");

      return result;
   }
}
