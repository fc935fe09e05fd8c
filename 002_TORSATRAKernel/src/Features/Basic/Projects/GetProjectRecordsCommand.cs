/*
 * Carries a data filter and an optional branch id for listing projects.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Basic.Projects;

public record GetProjectRecordsCommand(DataFilter Filter, Guid? BranchId);
