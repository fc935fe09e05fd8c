/*
 * Builds GridMatrix layouts for schedule rendering: a calendar strip of month, week number,
 * day-of-month and weekday labels, and grids that put employees (and, in the project views,
 * projects and daily occupation counts) beside one cell per weekday. Saturdays and Sundays never
 * get a position, so each week takes exactly five date positions, and in every builder the second
 * index passed to Set advances by one per weekday. The calendar's date positions start at index 1
 * in Vacation mode and index 2 in EmployeeProject mode, the same indices where the vacation grid
 * and the employee-project grids put their first date cell. The private ArrayToMatrix and
 * NumbersToMatrix helpers fill those weekday runs for one line, and every public builder sets
 * column widths last, logs any exception and then returns null instead of a matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.Helpers;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

/// <summary>
/// Holds no state between calls apart from the logger; each public method creates, fills and
/// returns its own GridMatrix.
/// </summary>
internal class ScheduleMatrixBuilder : IScheduleMatrixBuilder
{
    /// <summary>
    /// Used only in the catch blocks, to record why a builder returned null.
    /// </summary>
    private readonly ILogger<IScheduleMatrixBuilder> _logger;

    public ScheduleMatrixBuilder(ILogger<IScheduleMatrixBuilder> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Counts the weekdays from myDate through the end of its month, stopping once the day equal to
    /// maxDate has been counted, so maxDate itself counts when it is a weekday. For example, from
    /// day 28 of a 30-day month where the 28th is a Thursday, the Thursday and Friday count and the
    /// Saturday does not, giving 2; with maxDate on that Thursday the result is 1. A maxDate in a
    /// later month never matches, so counting runs to the month's last day.
    /// </summary>
    private int CalculateMonthCellSize(DateOnly myDate, DateOnly maxDate)
    {
        var lastDay = DateTime.DaysInMonth(myDate.Year, myDate.Month);
        var cellSize = 0;
        for(int i = myDate.Day; i <= lastDay; i++)
        {
            var calcDate = new DateOnly(myDate.Year, myDate.Month, i);
            if(calcDate.DayOfWeek != DayOfWeek.Saturday && calcDate.DayOfWeek != DayOfWeek.Sunday) cellSize++;
            if(calcDate == maxDate) break;
        }

        return cellSize;
    }

    /// <summary>
    /// Lays out the calendar strip for the given number of Monday-to-Friday weeks. The four label
    /// kinds sit at first indices startCol to startCol + 3 (month, week number, day of month,
    /// weekday name), while each weekday takes one second-index position, so a week moves startRow
    /// on by five.
    /// </summary>
    public DataObjects.GridMatrix? MakeCalendar(WeekDefinition weekDefinition, ScheduleRenderMethod renderMethod, DateOnly startDate, int weeks)
    {
        try
        {
            // The weekday labels below are fixed per offset, Monday at 0 through Friday at 4, so
            // they only match when startDate is a Monday after this helper runs.
            startDate = DateOnlyHelper.EnsureMonday(startDate);
            
            // endDate is the Friday of the last week: with weeks = 2 and a Monday start it lies 14
            // - 3 = 11 days later. It bounds the month-label spans.
            var endDate = startDate.AddDays(weeks * 7).AddDays(-3);
            var startCol = 0;
            // EmployeeProject leaves row 0 empty, so the header and all date rows start one row
            // lower.
            var startRow = renderMethod == ScheduleRenderMethod.EmployeeProject ? 1 : 0;
            var gridMatrix = new DataObjects.GridMatrix();
            
            // Screen has no caption row. In the other modes the four captions take one row, and
            // startRow moves past it.
            if (renderMethod != ScheduleRenderMethod.Screen)
            {
                gridMatrix.Set(startCol, startRow, new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText
                    {
                        ToBeTranslatedText = "Date.Month",
                        TextAlignment = TextAligment.Center,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                });
                gridMatrix.Set(startCol + 1, startRow, new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText
                    {
                        ToBeTranslatedText = "Date.Week",
                        TextAlignment = TextAligment.Center,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                });
                gridMatrix.Set(startCol + 2, startRow, new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText
                    {
                        ToBeTranslatedText = "Date.Date",
                        TextAlignment = TextAligment.Center,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                });
                gridMatrix.Set(startCol + 3, startRow, new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText
                    {
                        ToBeTranslatedText = "Date.Day",
                        TextAlignment = TextAligment.Center,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                });
                startRow++;
            }
            
            // Holds the month key already labelled; days that share it start no new month cell.
            // Empty means nothing is labelled yet, so the first day of the loop always starts one
            // unless the branch below sets it.
            string currentMonthText = "";
            // After the 25th only a few weekdays of the start month remain, so they get a bordered
            // cell with no text, and currentMonthText is set to that month so the loop gives it no
            // label; the next label appears where the month changes.
            if(startDate.Day > 25)
            {                
                var monthText = $"Month.{startDate.Month}.Year";
                // The limit is the Saturday after endDate. From a Monday on day 29 of a 31-day
                // month the span is 3: the 29th, 30th and 31st.
                var mCelSize = CalculateMonthCellSize(startDate, endDate.AddDays(1));
                gridMatrix.Set(startCol, startRow, new DataObjects.GridCell()
                {
                    LeftBorder = new DataObjects.GridCellBorder("#000000"),
                    IncludeCells = mCelSize,
                    TopBorder = new DataObjects.GridCellBorder("#000000"),
                });

                currentMonthText = monthText;
            }

            // Each pass fills one week: at most one month cell, the week-number cell at the Monday
            // position, and a date cell and a weekday-name cell for each of the five days.
            for(int w = 0; w < weeks; w++)
            {
                // Finds the first weekday of this week whose month differs from the last labelled
                // one; that day's position starts the new month cell.
                for(int d = 0; d < 5; d++)
                {
                    var monthText = $"Month.{startDate.AddDays(d).Month}.Year";
                    if (currentMonthText != monthText)
                    {
                        // The span runs, in weekdays, from that day to the month's end or to
                        // endDate, whichever comes first. With weeks = 2 starting on Monday the
                        // 10th, the first pass gives the Monday through Friday the 21st, 10
                        // positions, provided the month lasts that long.
                        var mCelSize = CalculateMonthCellSize(startDate.AddDays(d), endDate);
                        // Before the last week the cell always shows the month name with the year
                        // as its argument. In the last week a span of more than three weekdays
                        // also gets the text; a span of one to three gets the same bordered cell
                        // with empty text, so a month that begins only in the final days of the
                        // range shows no name.
                        if (w < weeks-1)
                        {
                            gridMatrix.Set(startCol, startRow + d, new DataObjects.GridCell
                            {
                                TextBlock = new DataObjects.GridCellText
                                {
                                    ToBeTranslatedText = monthText,
                                    Arguments = new[] { startDate.AddDays(d).Year.ToString() },
                                    TextAlignment = TextAligment.Left,
                                    VerticalAlignment = VerticalTextAligment.Center
                                },
                                IncludeCells = mCelSize,       
                                LeftBorder = new DataObjects.GridCellBorder("#000000"),
                                TopBorder = new DataObjects.GridCellBorder("#000000"),
                                RightBorder = new DataObjects.GridCellBorder("#000000")
                                });
                        }
                        else if (mCelSize > 3)
                        {
                            gridMatrix.Set(startCol, startRow + d, new DataObjects.GridCell
                            {
                                TextBlock = new DataObjects.GridCellText
                                {
                                    ToBeTranslatedText = monthText,
                                    Arguments = new[] { startDate.AddDays(d).Year.ToString() },
                                    TextAlignment = TextAligment.Left,
                                    VerticalAlignment = VerticalTextAligment.Center
                                },
                                IncludeCells = mCelSize,       
                                LeftBorder = new DataObjects.GridCellBorder("#000000"),
                                TopBorder = new DataObjects.GridCellBorder("#000000"),
                                RightBorder = new DataObjects.GridCellBorder("#000000")
                            });
                        }
                        else 
                        {
                            gridMatrix.Set(startCol, startRow + d, new DataObjects.GridCell
                            {
                                TextBlock = new DataObjects.GridCellText
                                {
                                    ToBeTranslatedText = "",
                                    Arguments = new[] { startDate.AddDays(d).Year.ToString() },
                                    TextAlignment = TextAligment.Left,
                                    VerticalAlignment = VerticalTextAligment.Center
                                },
                                IncludeCells = mCelSize,
                                LeftBorder = new DataObjects.GridCellBorder("#000000"),
                                TopBorder = new DataObjects.GridCellBorder("#000000"),
                                RightBorder = new DataObjects.GridCellBorder("#000000")
                            });
                        }
                        
                        // Recording the month here stops the remaining days and later weeks of the
                        // same month from starting another cell.
                        currentMonthText = monthText;

                        // Stops after the first change; Monday to Friday can never cross two month
                        // boundaries.
                        break;
                    }
                }
                // One week-number cell per week at the Monday position, spanning the five weekday
                // positions; the number comes from DateOnlyHelper.GetWeekNumber under the given
                // weekDefinition.
                gridMatrix.Set(startCol + 1, startRow, new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText
                    {
                        Text = DateOnlyHelper.GetWeekNumber(weekDefinition, startDate).ToString(),
                        TextAlignment = TextAligment.Right,
                        VerticalAlignment = VerticalTextAligment.Center
                    },
                    IncludeCells = 5,
                    LeftBorder = new DataObjects.GridCellBorder("#000000"),
                    TopBorder = new DataObjects.GridCellBorder("#000000"),
                    RightBorder = new DataObjects.GridCellBorder("#000000")
                });
                
                // The Monday and Friday cells pass through GridCell.WeekSeperator with their own
                // dates; the Tuesday to Thursday cells are stored as built.
                gridMatrix.Set(startCol + 2, startRow, DataObjects.GridCell.WeekSeperator(startDate, DataObjects.GridCell.DrawCell(startDate.Day.ToString())));
                gridMatrix.Set(startCol + 3, startRow, DataObjects.GridCell.WeekSeperator(startDate, DataObjects.GridCell.DrawTranslatedCell("Day.Monday.Short")));
                
                gridMatrix.Set(startCol + 2, startRow + 1, DataObjects.GridCell.DrawCell(startDate.AddDays(1).Day.ToString()));
                gridMatrix.Set(startCol + 3, startRow + 1, DataObjects.GridCell.DrawTranslatedCell("Day.Tuesday.Short"));
                
                gridMatrix.Set(startCol + 2, startRow + 2, DataObjects.GridCell.DrawCell(startDate.AddDays(2).Day.ToString()));
                gridMatrix.Set(startCol + 3, startRow + 2, DataObjects.GridCell.DrawTranslatedCell("Day.Wednesday.Short"));
                
                gridMatrix.Set(startCol + 2, startRow + 3, DataObjects.GridCell.DrawCell(startDate.AddDays(3).Day.ToString()));
                gridMatrix.Set(startCol + 3, startRow + 3, DataObjects.GridCell.DrawTranslatedCell("Day.Thursday.Short"));
                
                gridMatrix.Set(startCol + 2, startRow + 4, DataObjects.GridCell.WeekSeperator(startDate.AddDays(4), DataObjects.GridCell.DrawCell(startDate.AddDays(4).Day.ToString())));
                gridMatrix.Set(startCol + 3, startRow + 4, DataObjects.GridCell.WeekSeperator(startDate.AddDays(4), DataObjects.GridCell.DrawTranslatedCell("Day.Friday.Short")));
                

                // Advancing the date by seven days but the position by five gives Saturday and
                // Sunday no positions, so the next Monday directly follows this Friday.
                startDate = startDate.AddDays(7);
                startRow += 5;
            }

            int sizeStart = 0;
            // Fixed-width leading columns come before the date columns: one for Vacation, two for
            // EmployeeProject. sizeStart shifts the 25-wide columns to after them.
            if(renderMethod == ScheduleRenderMethod.Vacation)
            {
                gridMatrix.SetColumn(0, new DataObjects.GridColumn
                {
                    Size = DrawingContants.NameGridWidth
                });
                sizeStart = 1;
            }
            else if(renderMethod == ScheduleRenderMethod.EmployeeProject)
            {
                gridMatrix.SetColumn(0, new DataObjects.GridColumn
                {
                    Size = DrawingContants.ProjectGridWidth
                });
                gridMatrix.SetColumn(1, new DataObjects.GridColumn
                {
                    Size = DrawingContants.NameGridWidth
                });
                sizeStart = 2;
            }
            
            //Date Column
            for(int col = sizeStart; col < ((weeks * 5) + 1 + sizeStart); col++)
            {
                // Gives ScheduleGridWidth to weeks * 5 + 1 columns starting at sizeStart; with
                // weeks = 2 in Vacation mode that is columns 1 to 11.
                gridMatrix.SetColumn(col, new DataObjects.GridColumn
                {
                    Size = DrawingContants.ScheduleGridWidth
                });
            }

            if (!gridMatrix.IsValid())
            {
                new Exception("Calendar row is invalid!");
            }
            return gridMatrix;
        }
        catch (Exception e)
        {
            // Any exception while building ends here: it is logged, and the method falls through
            // to return null, so callers get null instead of a partial matrix.
            _logger.LogError(e, "Exception detected while executing MakeCalendar");
        }

        return null;
    }
    
    /// <summary>
    /// Builds one line per employee in dictionary order: the name at second index 0 with light grey
    /// borders, and one schedule cell per weekday from index 1, matching the calendar's Vacation
    /// layout. The schedule cells carry the employee id but no group id.
    /// </summary>
    public DataObjects.GridMatrix? MakeVacationSchedule(Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>?> dataset, DateOnly startDate, DateOnly endDate)
    {
        try
        {
            var gridMatrix = new DataObjects.GridMatrix();

            var rowNumber = 0;
            foreach (var employee in dataset)
            {
                var cell = new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText()
                    {
                        Text = employee.Key.DisplayText,
                        TextAlignment = TextAligment.Left,
                        VerticalAlignment = VerticalTextAligment.Center
                    },
                };
                cell.AllBorders("#CCCCCC");
                gridMatrix.Set(rowNumber, 0, cell);

                // Fills the weekdays from startDate up to but not including endDate. A null inner
                // dictionary makes the TryGetValue inside ArrayToMatrix throw, and the catch below
                // then returns null.
                ArrayToMatrix(ref gridMatrix, rowNumber, 1, employee.Value, employee.Key.Id, null, startDate, endDate);

                rowNumber++;
                // Records the index just after each employee's line, so three employees give 1, 2
                // and 3.
                gridMatrix.ParagraphsEnd.Add(rowNumber);
            }

            // Counts weeks from the day span, rounding so that a range ending on a Friday counts
            // that week: Monday to the Friday 11 days later gives (11 + 3) / 7 = 2, and Monday to
            // the Monday 14 days later gives 17 / 7 = 2.
            var weekCount = (endDate.DayNumber - startDate.DayNumber + 3) / 7;
            gridMatrix.SetColumn(0, new DataObjects.GridColumn
            {
                Size = DrawingContants.NameGridWidth
            });
            //Date Column
            for(int col = 1; col < ((weekCount * 5) + 2); col++)
            {
                // Column 0 holds names; columns 1 to weekCount * 5 + 1 get the date width, so two
                // weeks set columns 1 to 11.
                gridMatrix.SetColumn(col, new DataObjects.GridColumn
                {
                    Size = DrawingContants.ScheduleGridWidth
                });
            }

            if (!gridMatrix.IsValid())
            {
                new Exception("Schedule is invalid!");
            }
            
            return gridMatrix;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while executing MakeVacationSchedule");
        }

        return null;
    }
    
    /// <summary>
    /// Builds the grid for a single schedule group. The first row holds the yellow group title and
    /// a bordered blank over the date positions, the second row holds the project and employee
    /// captions with the group's daily occupation counts, and the rows after pair projects at
    /// position 0 with employees and their schedule cells from position 1 on. A null projectList,
    /// dataset or dayOccupation raises an exception that the catch turns into a null result.
    /// </summary>
    public DataObjects.GridMatrix? MakeEmployeeProjectGroupSchedule(ScheduleGroupDto scheduleGroup, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>?>? dataset, List<ProjectDto>? projectList, Dictionary<DateOnly, int>? dayOccupation, DateOnly startDate, DateOnly endDate)
    {
        try
        {
            var gridMatrix = new DataObjects.GridMatrix();

            // Same week count as the vacation grid; columnEnd is the number of date positions, 10
            // for two weeks, and sets the blank cell's span.
            var weekCount = (endDate.DayNumber - startDate.DayNumber + 3) / 7;
            var columnEnd = weekCount * 5;
            
            int rowPos = 0;
            int colPos = 0;
            
            var titleCell = new DataObjects.GridCell
            {
                TextBlock = new DataObjects.GridCellText()
                {
                    Text = scheduleGroup.Name,
                    Bold = true,
                    TextAlignment = TextAligment.Left,
                    VerticalAlignment = VerticalTextAligment.Center
                },
                BackgroundColor = "#FFFF00",
                ForegroundColor = "#000000",
                IncludeCells = 2,
            };
            titleCell.AllBorders();
            titleCell.GroupId = scheduleGroup.Id;
            // The title spans positions 0 and 1 through IncludeCells = 2, so the blank goes at
            // position 2, where the date cells begin.
            gridMatrix.Set(rowPos, colPos, titleCell);

            var blankCell = new DataObjects.GridCell
            {
                IncludeCells = columnEnd
            };
            blankCell.AllBorders();
            gridMatrix.Set(rowPos, colPos+2, blankCell);
            
            //projects
            var rowsToInclude = Math.Max(projectList.Count, dataset.Count);
            // rowsToInclude is the larger of the project and employee counts; both sides are
            // padded to it so the block is rectangular and its last row has the bottom border.
            // With 3 projects and 5 employees it is 5.
            rowPos++;
            
            var projectsCell = new DataObjects.GridCell
            {
                TextBlock = new DataObjects.GridCellText()
                {
                    ToBeTranslatedText = "TemplatePrint.EmployeeProject.Projects",
                    Bold = true,
                    TextAlignment = TextAligment.Left,
                    VerticalAlignment = VerticalTextAligment.Center
                },
                ForegroundColor = "#0000AA",
            };
            projectsCell.AllBorders();
            gridMatrix.Set(rowPos, colPos, projectsCell);

            var employeesCell = new DataObjects.GridCell
            {
                TextBlock = new DataObjects.GridCellText()
                {
                    ToBeTranslatedText = "TemplatePrint.EmployeeProject.Employees.Dayoccupation",
                    Bold = true,
                    TextAlignment = TextAligment.Left,
                    VerticalAlignment = VerticalTextAligment.Center
                },
                ForegroundColor = "#0000AA",
            };
            employeesCell.AllBorders();
            gridMatrix.Set(rowPos, colPos+1, employeesCell);
            
            // The caption row also carries the occupation counts, one per weekday from position 2,
            // showing 0 for a date with no entry.
            NumbersToMatrix(ref gridMatrix, rowPos, colPos+2, dayOccupation, startDate, endDate);
            rowPos++;
            
            // Project rows start right below the captions. Only a project on the block's last row
            // gets the bottom border; with more employees than projects none does, and the padding
            // supplies it.
            var rowNumber = 0;
            foreach (var project in projectList)
            {
                var cell = new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText()
                    {
                        Text = project.DisplayText,
                        Bold = false,
                        TextAlignment = TextAligment.Left,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                };
                cell.LeftBorder = new DataObjects.GridCellBorder("#000000");
                cell.RightBorder = new DataObjects.GridCellBorder("#000000");
                cell.GroupId = scheduleGroup.Id;
                cell.ProjectId = project.Id;
                if (rowNumber == rowsToInclude-1)
                {
                    cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                }
                gridMatrix.Set(rowPos+rowNumber, colPos, cell);
                rowNumber++;
            }

            // Pads the project position with bordered empty cells up to rowsToInclude; with 3
            // projects and 5 employees this fills block rows 3 and 4, the last with the bottom
            // border. It does nothing when projects are the larger list.
            for(;rowNumber < rowsToInclude; rowNumber++)
            {
                var cell = new DataObjects.GridCell();
                cell.LeftBorder = new DataObjects.GridCellBorder("#000000");
                cell.RightBorder = new DataObjects.GridCellBorder("#000000");
                if (rowNumber == rowsToInclude-1)
                {
                    cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                }
                
                gridMatrix.Set(rowPos+rowNumber, colPos, cell);
            }
            
            rowNumber = 0;
            foreach (var employee in dataset)
            {
                var cell = new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText()
                    {
                        Text = employee.Key.DisplayText,
                        Bold = false,
                        TextAlignment = TextAligment.Left,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                };
                cell.AllBorders();
                cell.GroupId = scheduleGroup.Id;
                cell.EmployeeId = employee.Key.Id;
                if (rowNumber == rowsToInclude-1)
                {
                    cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                }
                
                gridMatrix.Set(rowPos+rowNumber, colPos+1, cell);

                // These schedule cells carry both the employee id and the group id.
                ArrayToMatrix(ref gridMatrix, rowPos+rowNumber, colPos+2, employee.Value, employee.Key.Id, scheduleGroup.Id, startDate, endDate);

                rowNumber++;
            }

            // Pads the employee position the same way when there are more projects than employees;
            // these rows get no schedule cells.
            for(;rowNumber < rowsToInclude; rowNumber++)
            {
                var cell = new DataObjects.GridCell();
                cell.LeftBorder = new DataObjects.GridCellBorder("#000000");
                cell.RightBorder = new DataObjects.GridCellBorder("#000000");
                if (rowNumber == rowsToInclude-1)
                {
                    cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                }
                
                gridMatrix.Set(rowPos+rowNumber, colPos+1, cell);
            }
            
            //Date Column
            gridMatrix.SetColumn(0, new DataObjects.GridColumn
            {
                Size = DrawingContants.ProjectGridWidth
            });
            gridMatrix.SetColumn(1, new DataObjects.GridColumn
            {
                Size = DrawingContants.NameGridWidth
            });
            // Positions 0 and 1 take the project and name widths; date columns run from 2 to
            // weekCount * 5 + 2.
            for(int col = 2; col < ((weekCount * 5) + 3); col++)
            {
                gridMatrix.SetColumn(col, new DataObjects.GridColumn
                {
                    Size = DrawingContants.ScheduleGridWidth
                });
            }

            if (!gridMatrix.IsValid())
            {
                new Exception("Schedule is invalid!");
            }
            
            return gridMatrix;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while executing MakeEmployeeProjectGroupSchedule");
        }

        return null;
    }
    
    /// <summary>
    /// Stacks one block per schedule group in dataset order, then a final block listing
    /// occupationData. Projects and day occupation are looked up by group id, falling back to an
    /// empty list or dictionary when the id is missing.
    /// </summary>
    public DataObjects.GridMatrix? MakeEmployeeProjectSchedule(
        Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>?>> dataset, 
        Dictionary<Guid, List<ProjectDto>> projects,
        Dictionary<Guid, Dictionary<DateOnly, int>> dayOccupation,
        Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>?> occupationData,
        DateOnly startDate, 
        DateOnly endDate)
    {
        try
        {
            var gridMatrix = new DataObjects.GridMatrix();

            var weekCount = (endDate.DayNumber - startDate.DayNumber + 3) / 7;
            var columnEnd = weekCount * 5;
            
            int rowPos = 0;
            int colPos = 0;
            foreach (var employeeGroup in dataset)
            {
                var groupProjects = projects.ContainsKey(employeeGroup.Key.Id) ? projects[employeeGroup.Key.Id] : new List<ProjectDto>();
                var groupEmployees = employeeGroup.Value;
                if (groupProjects.Count == 0 && groupEmployees.Count == 0)
                {
                    continue;
                }

                // Only groups with employees produce rows, so a group with projects but no
                // employees is skipped like an empty one, and rowPos stays where it was for the
                // next group.
                if (groupEmployees.Count != 0)
                {
                    var titleCell = new DataObjects.GridCell
                    {
                        TextBlock = new DataObjects.GridCellText()
                        {
                            Text = employeeGroup.Key.Name,
                            Bold = true,
                            TextAlignment = TextAligment.Left,
                            VerticalAlignment = VerticalTextAligment.Center
                        },
                        BackgroundColor = "#FFFF00",
                        ForegroundColor = "#000000",
                        IncludeCells = 2,
                    };
                    titleCell.AllBorders();
                    titleCell.GroupId = employeeGroup.Key.Id;
                    gridMatrix.Set(rowPos, colPos, titleCell);

                    Dictionary<DateOnly, int> occupation = new Dictionary<DateOnly, int>();
                    if(dayOccupation.ContainsKey(employeeGroup.Key.Id)) occupation = dayOccupation[employeeGroup.Key.Id];
                    // Here the title row carries the group's occupation counts from position 2
                    // instead of a blank cell; a group missing from dayOccupation gets the empty
                    // dictionary and so a row of zeros.
                    NumbersToMatrix(ref gridMatrix, rowPos, colPos+2, occupation, startDate, endDate);
                    
                    // With 2 projects and 4 employees this is 4, and the project padding below
                    // fills block rows 2 and 3.
                    var rowsToInclude = Math.Max(groupProjects.Count, groupEmployees.Count);
                    rowPos++;
                    var rowNumber = 0;
                    foreach (var project in groupProjects)
                    {
                        var cell = new DataObjects.GridCell
                        {
                            TextBlock = new DataObjects.GridCellText()
                            {
                                Text = project.DisplayText,
                                Bold = false,
                                TextAlignment = TextAligment.Left,
                                VerticalAlignment = VerticalTextAligment.Center
                            }
                        };
                        cell.LeftBorder = new DataObjects.GridCellBorder("#000000");
                        cell.RightBorder = new DataObjects.GridCellBorder("#000000");
                        cell.GroupId = employeeGroup.Key.Id;
                        cell.ProjectId = project.Id;
                        if (rowNumber == rowsToInclude-1)
                        {
                            cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                        }
                        gridMatrix.Set(rowPos+rowNumber, colPos, cell);
                        rowNumber++;
                    }

                    // Only the shorter side is padded; with equal counts neither branch runs, and
                    // the last project and last employee already carry the bottom border.
                    if (groupProjects.Count < groupEmployees.Count)
                    {
                        for(; rowNumber < rowsToInclude; rowNumber++)
                        {
                            var cell = new DataObjects.GridCell();
                            cell.LeftBorder = new DataObjects.GridCellBorder("#000000");
                            cell.RightBorder = new DataObjects.GridCellBorder("#000000");
                            if (rowNumber == rowsToInclude-1)
                            {
                                cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                            }
                    
                            gridMatrix.Set(rowPos+rowNumber, 0, cell);
                        }
                    }

                    rowNumber = 0;
                    foreach (var employee in groupEmployees)
                    {
                        var cell = new DataObjects.GridCell
                        {
                            TextBlock = new DataObjects.GridCellText()
                            {
                                Text = employee.Key.DisplayText,
                                Bold = false,
                                TextAlignment = TextAligment.Left,
                                VerticalAlignment = VerticalTextAligment.Center
                            }
                        };
                        cell.AllBorders();
                        cell.GroupId = employeeGroup.Key.Id;
                        cell.EmployeeId = employee.Key.Id;
                        if (rowNumber == rowsToInclude-1)
                        {
                            cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                        }
                    
                        gridMatrix.Set(rowPos+rowNumber, colPos+1, cell);

                        ArrayToMatrix(ref gridMatrix, rowPos+rowNumber, colPos+2, employee.Value, employee.Key.Id, employeeGroup.Key.Id, startDate, endDate);

                        rowNumber++;
                    }

                    if (groupProjects.Count > groupEmployees.Count)
                    {
                        for(; rowNumber < rowsToInclude; rowNumber++)
                        {
                            var cell = new DataObjects.GridCell();
                            cell.LeftBorder = new DataObjects.GridCellBorder("#000000");
                            cell.RightBorder = new DataObjects.GridCellBorder("#000000");
                            if (rowNumber == rowsToInclude-1)
                            {
                                cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                            }
                    
                            gridMatrix.Set(rowPos+rowNumber, colPos+1, cell);
                        }
                    }
                    
                    // After the title rowPos points to the first block row, so rowPos +
                    // rowsToInclude is the index just past the block. With the title at 0 and
                    // block rows 1 to 3, 4 is recorded and the next group starts at 5, leaving
                    // index 4 with no cells.
                    gridMatrix.ParagraphsEnd.Add(rowPos+rowsToInclude);
                    rowPos = rowPos + rowsToInclude + 1; //because of new group title
                }
            }
            
            //the occupation total
            var titleOccupationCell = new DataObjects.GridCell
            {
                TextBlock = new DataObjects.GridCellText()
                {
                    ToBeTranslatedText = "TemplatePrint.EmployeeProject.OccupationSchedule",
                    Bold = true,
                    TextAlignment = TextAligment.Left,
                    VerticalAlignment = VerticalTextAligment.Center
                },
                BackgroundColor = "#0000AA",
                ForegroundColor = "#FFFFFF",
                IncludeCells = 2,
            };
            titleOccupationCell.AllBorders();
            gridMatrix.Set(rowPos, colPos, titleOccupationCell);

            var blankCell = new DataObjects.GridCell
            {
                IncludeCells = columnEnd
            };
            blankCell.AllBorders();
            gridMatrix.Set(rowPos, colPos+2, blankCell);
            rowPos++;
            
            // Each entry gets an empty bordered cell at position 0, its name at 1 and schedule
            // cells from 2, directly under the blue title row.
            foreach (var employee in occupationData)
            {
                var cell = new DataObjects.GridCell();
                cell.LeftBorder = new DataObjects.GridCellBorder("#000000");
                cell.RightBorder = new DataObjects.GridCellBorder("#000000");
                // The entry whose Id matches the last entry's Id gets the bottom border, closing
                // the block; with no entries the loop never reaches this.
                if (employee.Key.Id == occupationData.Last().Key.Id)
                {
                    cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                }
                gridMatrix.Set(rowPos, colPos, cell);
                
                cell = new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText()
                    {
                        Text = employee.Key.DisplayText,
                        Bold = false,
                        TextAlignment = TextAligment.Left,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                };
                cell.AllBorders();
                gridMatrix.Set(rowPos, colPos+1, cell);

                // The null ids leave these cells with only their date and schedule item id, unlike
                // the cells in the group blocks.
                ArrayToMatrix(ref gridMatrix, rowPos, colPos+2, employee.Value, null, null, startDate, endDate);                
                rowPos++;
            }
            
            // Ends the occupation block with the index just past its last row.
            gridMatrix.ParagraphsEnd.Add(rowPos);
            
            //Date Column
            gridMatrix.SetColumn(0, new DataObjects.GridColumn
            {
                Size = DrawingContants.ProjectGridWidth
            });
            gridMatrix.SetColumn(1, new DataObjects.GridColumn
            {
                Size = DrawingContants.NameGridWidth
            });
            for(int col = 2; col < ((weekCount * 5) + 3); col++)
            {
                gridMatrix.SetColumn(col, new DataObjects.GridColumn
                {
                    Size = DrawingContants.ScheduleGridWidth
                });
            }

            if (!gridMatrix.IsValid())
            {
                new Exception("Schedule is invalid!");
            }
            
            return gridMatrix;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while executing MakeEmployeeProjectSchedule");
        }

        return null;
    }
    
    /// <summary>
    /// Writes one cell per weekday from startDate up to, but not including, endDate at positions
    /// col, col + 1, and so on within the given row; weekend dates use no position. Monday to the
    /// following Monday yields five cells, col to col + 4.
    /// </summary>
    private void ArrayToMatrix(ref DataObjects.GridMatrix matrix, int row, int col, Dictionary<DateOnly, ScheduleItemDto?> dataset, Guid? employeeId, Guid? groupId, DateOnly startDate, DateOnly endDate)
    {
        int i = 0;
        for (var currentDate = startDate; currentDate < endDate; currentDate = currentDate.AddDays(1))
        {
            if (currentDate.DayOfWeek != DayOfWeek.Sunday && currentDate.DayOfWeek != DayOfWeek.Saturday)
            {
                // A date counts as filled only when its key exists and its item is not null;
                // otherwise the cell has empty text on white and no schedule item id. A null
                // dataset makes this call throw.
                var hasValue = dataset.TryGetValue(currentDate, out var value) && value != null;
                
                var cell = new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText()
                    {
                        Text = hasValue ? value.Code : "",
                        Bold = true,
                        TextAlignment = TextAligment.Right,
                        VerticalAlignment = VerticalTextAligment.Center
                    },
                    ForegroundColor = "#000000",
                    BackgroundColor = hasValue ? value.HtmlColor : "#FFFFFF",
                    Timestamp = currentDate,
                    ScheduleItemId = hasValue ? value.Id : null,
                    EmployeeId = employeeId,
                    GroupId = groupId
                };
                cell.AllBorders("#CCCCCC");
                // The cell stored is the one WeekSeperator returns for this date, so every
                // schedule cell passes through it.
                cell = DataObjects.GridCell.WeekSeperator(currentDate, cell);
                
                matrix.Set(row, col+i, cell);
                i++;
            }
        }
    }
    
    /// <summary>
    /// Uses the same weekday walk as ArrayToMatrix, but each cell shows the count for its date, or
    /// 0 when the date is missing. A null dataset makes TryGetValue throw, which the calling
    /// builder's catch turns into a null result.
    /// </summary>
    private void NumbersToMatrix(ref DataObjects.GridMatrix matrix, int row, int col, Dictionary<DateOnly, int>? dataset, DateOnly startDate, DateOnly endDate)
    {
        int i = 0;
        for (var currentDate = startDate; currentDate < endDate; currentDate = currentDate.AddDays(1))
        {
            if (currentDate.DayOfWeek != DayOfWeek.Sunday && currentDate.DayOfWeek != DayOfWeek.Saturday)
            {
                var hasValue = dataset.TryGetValue(currentDate, out var value);
                
                var cell = new DataObjects.GridCell
                {
                    TextBlock = new DataObjects.GridCellText()
                    {
                        Text = hasValue ? value.ToString() : "0",
                        Bold = true,
                        TextAlignment = TextAligment.Right,
                        VerticalAlignment = VerticalTextAligment.Center
                    },
                    ForegroundColor = "#0000AA",
                };
                cell.AllBorders("#CCCCCC");
                // Black top and bottom borders replace the grey ones set by AllBorders, so the
                // count run is edged in black above and below while the separators between days
                // stay grey.
                cell.TopBorder = new DataObjects.GridCellBorder("#000000");
                cell.BottomBorder = new DataObjects.GridCellBorder("#000000");
                cell = DataObjects.GridCell.WeekSeperator(currentDate, cell);
                
                matrix.Set(row, col+i, cell);
                i++;
            }
        }
    }
}
