/*
 * Carries the id, code and name used to edit an existing branch.
 */
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.General.Constants;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public record EditBranchCommand(Guid Id, string Code, string Name);
