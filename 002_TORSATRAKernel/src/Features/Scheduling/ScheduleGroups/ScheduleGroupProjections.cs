/*
 * Maps schedule group records to DTOs in two ways: ToDto builds one from an in-memory record, and
 * ScheduleGroupToDto adds the same shape to a query as a Select, so Entity Framework translates it
 * into SQL. Both nest the department and its branch, and give null for whichever navigation is
 * absent.
 */
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.Departments;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public static class ScheduleGroupProjections
    {
        public static ScheduleGroupDto ToDto(this ScheduleGroupRecord input)
        {
            return new ScheduleGroupDto(
                input.Id, 
                input.Name, 
                input.IsActive, 
                input.DepartmentId, 
                input.Department == null ? null : new DepartmentDto(
                    input.Department.Id,
                    input.Department.Name,
                    input.Department.BranchId,
                    input.Department.Branch == null ? null : new BranchDto(input.Department.Branch.Id, input.Department.Branch.Code, input.Department.Branch.Name)));
        }

        /// <summary>
        /// Keep this shape in step with ToDto: the handler returns reads through this projection
        /// and writes through ToDto, so a mismatch would give different DTOs for the same group.
        /// </summary>
        public static IQueryable<ScheduleGroupDto> ScheduleGroupToDto(this IQueryable<ScheduleGroupRecord> query)
        {
            return query.Select(s => new ScheduleGroupDto(s.Id,
                                                  s.Name,
                                                  s.IsActive,
                                                  s.DepartmentId,
                                                  s.Department == null ? null : new DepartmentDto(
                                                      s.Department.Id,
                                                      s.Department.Name,
                                                      s.Department.BranchId,
                                                      s.Department.Branch == null ? null : new BranchDto(s.Department.Branch.Id, s.Department.Branch.Code, s.Department.Branch.Name))));
        }
    }
}
