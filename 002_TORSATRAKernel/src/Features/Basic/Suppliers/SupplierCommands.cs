using TORSATRA.Shared.General.Enumerations;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Suppliers;

/// <summary>
/// Command to add a new Supplier
/// </summary>
/// <param name="Code"> Supplier code (required, max length 10, unique) </param>
/// <param name="Name"> Supplier name (required, max length 30) </param>
public record AddSupplierCommand(
    string Code,
    string Name
);

/// <summary>
/// Command to edit an existing Supplier
/// </summary>
/// <param name="Id"> Unique internal identifier for the supplier </param>
/// <param name="Code"> Supplier code (required, max length 10, unique) </param>
/// <param name="Name"> Supplier name (required, max length 30) </param>
/// <param name="IsActive"> Flag indicating if the record is active in the system </param>
public record EditSupplierCommand(
    Guid Id,
    string Code,
    string Name,
    bool IsActive
);

/// <summary>
/// Command to get suppliers 
/// </summary>
/// <param name="Filter"> Filter indicating which records to be retrieved </param>
public record GetSupplierRecordsCommand(
    DataFilter Filter
);
