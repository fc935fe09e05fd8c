/*
 * Turns a nested schedule dataset (group, then employee, then date to item) into per-date totals,
 * either counts of items or sums of their Hours, filtered by item type. Each method walks every
 * employee's date map and accumulates into a new dictionary with TryGetValue, which yields 0 for a
 * date not yet seen. Dates with no matching item are left out rather than set to zero. The methods
 * share no state and do not change their input.
 */
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.Common.Scheduling;

public static class ScheduleDataParser
{
    /// <summary>
    /// Keeps one inner map per group, keyed by the group's Id, so a group with no Project items
    /// still gets an entry, just an empty one; two groups with the same Id end up in a single
    /// entry, the later one replacing the earlier.
    /// </summary>
    public static Dictionary<Guid, Dictionary<DateOnly, int>> GetDayOccupation(Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> dataset)
    {
        Dictionary<Guid, Dictionary<DateOnly, int>> result = new(dataset.Count);

        foreach (var group in dataset)
        {
            Dictionary<DateOnly, int> groupOccupation = new();
            foreach (var employee in group.Value.Values)
            {
                foreach (var (date, item) in employee)
                {
                    if (item.ItemType == ScheduleItemType.Project)
                    {
                        // Counts only Project items; e.g. three employees with a Project item on
                        // the same date give that date 3.
                        groupOccupation.TryGetValue(date, out var currentCount);
                        groupOccupation[date] = currentCount + 1;
                    }
                }
            }
            result[group.Key.Id] = groupOccupation;
        }

        return result;
    }

    /// <summary>
    /// Same counting as the grouped overload, but over a flat employee map, returning one combined
    /// date map.
    /// </summary>
    public static Dictionary<DateOnly, int> GetDayOccupation(Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>> dataset)
    {
        Dictionary<DateOnly, int> result = new();

        foreach (var item in dataset.Values)
        {
            foreach (var (date, record) in item)
            {
                if (record.ItemType == ScheduleItemType.Project)
                {
                    result.TryGetValue(date, out var currentCount);
                    result[date] = currentCount + 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts the complement of GetDayOccupation, every item that is not Project, so for any date
    /// the two results add up to the number of items on that date.
    /// </summary>
    public static Dictionary<DateOnly, int> GetDayVacation(Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>> dataset)
    {
        Dictionary<DateOnly, int> result = new();

        foreach (var item in dataset.Values)
        {
            foreach (var (date, record) in item)
            {
                if (record.ItemType != ScheduleItemType.Project)
                {
                    result.TryGetValue(date, out var currentCount);
                    result[date] = currentCount + 1;
                }
            }
        }

        return result;
    }

    public static Dictionary<DateOnly, int> GetHoursVacation(Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>> dataset)
    {
        Dictionary<DateOnly, int> result = new();

        foreach (var item in dataset.Values)
        {
            foreach (var (date, record) in item)
            {
                if (record.ItemType != ScheduleItemType.Project)
                {
                    result.TryGetValue(date, out var currentHours);
                    // Sums Hours instead of counting; e.g. two non-Project items of 8 and 4 hours
                    // on one date give 12.
                    result[date] = currentHours + record.Hours;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts every item except Year and Vacation, so other absence types still count as
    /// scheduled. An employee listed in two groups is counted twice.
    /// </summary>
    public static Dictionary<DateOnly, int> GetDayScheduled(Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> dataset)
    {
        Dictionary<DateOnly, int> result = new();

        foreach (var group in dataset.Values)
        {
            foreach (var employee in group.Values)
            {
                foreach (var (date, record) in employee)
                {
                    if (record.ItemType != ScheduleItemType.Vacation && record.ItemType != ScheduleItemType.Year)
                    {
                        result.TryGetValue(date, out var currentCount);
                        result[date] = currentCount + 1;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same filter as GetDayScheduled but sums Hours, merging all groups into one date
    /// map.
    /// </summary>
    public static Dictionary<DateOnly, int> GetHoursScheduled(Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> dataset)
    {
        Dictionary<DateOnly, int> result = new();

        foreach (var group in dataset.Values)
        {
            foreach (var employee in group.Values)
            {
                foreach (var (date, record) in employee)
                {
                    if (record.ItemType != ScheduleItemType.Vacation && record.ItemType != ScheduleItemType.Year)
                    {
                        result.TryGetValue(date, out var currentHours);
                        result[date] = currentHours + record.Hours;
                    }
                }
            }
        }

        return result;
    }
}
