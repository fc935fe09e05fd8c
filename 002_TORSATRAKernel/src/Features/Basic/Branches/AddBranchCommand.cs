/*
 * Carries the code and name used to create a new branch.
 */
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.General.Constants;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public record AddBranchCommand(string Code, string Name);
