/*
 * Wraps an array of UserRightDto entries as one transfer object.
 */
namespace TORSATRA.Kernel.Features.Application.UserRights;

public record UserRightsContainerDto(UserRightDto[] UserRights);
