/*
 * Pairs one right's name with its UserRightFlags value for transfer.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Application.UserRights;

public record UserRightDto(string Right, UserRightFlags Flags);
