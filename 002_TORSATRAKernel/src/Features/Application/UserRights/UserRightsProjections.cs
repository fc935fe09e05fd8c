/*
 * Maps stored right entries to DTOs. UserRightToDto does this inside a query, so only Right and
 * Flags are selected, and ToDto(List) wraps a loaded list in the container that the handler
 * caches.
 */
namespace TORSATRA.Kernel.Features.Application.UserRights;

public static class UserRightsProjections
{
    public static UserRightDto ToDto(this UserRightsRecord input)
    {
        return new UserRightDto(
            Right: input.Right,
            Flags: input.Flags
        );
    }

    public static IQueryable<UserRightDto> UserRightToDto(this IQueryable<UserRightsRecord> query)
    {
        return query.Select(s => new UserRightDto(
            Right: s.Right,
            Flags: s.Flags)
        );
    }

    public static UserRightsContainerDto ToDto(List<UserRightDto> rights)
    {
        return new ([.. rights]);
    }
}
