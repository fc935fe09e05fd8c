/*
 * EF Core entity for a department, which belongs to one branch through BranchId and the optional
 * Branch navigation. It holds collections of employees, schedule groups and project hours. Name
 * and the collections start non-null, so a new record never exposes null there.
 */
using System;
using System.Collections.Generic;
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

namespace TORSATRA.Kernel.Features.Basic.Departments
{
    public class DepartmentRecord
    {
        public Guid Id { get; set; }
        public Guid BranchId { get; set; }
        public BranchRecord? Branch { get; set; }
        public string Name { get; set; } = "";

        public ICollection<EmployeeRecord> Employees { get; set; } = [];

        public ICollection<ScheduleGroupRecord> ScheduleGroups { get; set; } = [];

        public ICollection<ProjectHoursRecord> ProjectHours { get; set; } = [];
    }
}
