/*
 * Lays out a printable year calendar as a grid of cells: RenderCalendar places twelve month blocks
 * in three bands of four and then gives the grid 29 columns of equal size. RenderMonthCalendar
 * fills one block with a month title, weekday headings, ISO-style week numbers from the configured
 * culture, and one cell per weekday date. Dates found in the dataset are drawn bold, with a border
 * and the schedule item's colour, and carry its id. Errors are logged rather than thrown, so
 * callers receive null when the year grid fails validation or rendering throws.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.DataObjects;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.Helpers;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

/// <summary>
/// Calendar Builder to create a calendar in Printformat
/// </summary>
internal class CalendarMatrixBuilder : ICalendarMatrixBuilder
{
    /// <summary>
    /// Read only for the culture's week format when numbering weeks.
    /// </summary>
    private readonly IApplicationSettingsContext _appContext;
    private readonly ILogger<ICalendarMatrixBuilder> _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    public CalendarMatrixBuilder(IApplicationSettingsContext appContext, ILogger<ICalendarMatrixBuilder> logger)
    {
        _appContext = appContext;
        _logger = logger;
    }

    /// <summary>
    /// Fills one month block whose top-left corner is (row, col): the title on row, Monday to
    /// Friday headings on row + 1, and date rows from row + 2, with week numbers in column col and
    /// weekdays in col + 1 to col + 5.
    /// </summary>
    private void RenderMonthCalendar(ref GridMatrix matrix, int year, int month, int row, int col, Dictionary<DateOnly, ScheduleItemDto> dataset)
    {
        try
        {
            // The title is a translation key with the year as its argument, spanning six cells so
            // it covers the week-number column and the five weekday columns.
            matrix.Set(row, col, new GridCell()
            {
                TextBlock = new GridCellText()
                {
                    ToBeTranslatedText = $"Month.{month}.Year",
                    Arguments = [year.ToString()],
                    TextSize = 12,
                    Bold = true,
                    TextAlignment = TextAligment.Center,
                    VerticalAlignment = VerticalTextAligment.Center
                },
                ForegroundColor = "#000000",
                IncludeCells = 6,
            });

            // Heading columns follow the DayOfWeek numbering used below (Monday is 1, Friday is
            // 5), so each date lands under its own heading.
            row += 1;
            matrix.Set(row, col + 1, new GridCell() { TextBlock = new GridCellText() { ToBeTranslatedText = "Day.Monday.Short", TextAlignment = TextAligment.Center, VerticalAlignment = VerticalTextAligment.Center }, ForegroundColor = "#666666", BottomBorder = new("#000000") });
            matrix.Set(row, col + 2, new GridCell() { TextBlock = new GridCellText() { ToBeTranslatedText = "Day.Tuesday.Short", TextAlignment = TextAligment.Center, VerticalAlignment = VerticalTextAligment.Center }, ForegroundColor = "#666666", BottomBorder = new("#000000") });
            matrix.Set(row, col + 3, new GridCell() { TextBlock = new GridCellText() { ToBeTranslatedText = "Day.Wednesday.Short", TextAlignment = TextAligment.Center, VerticalAlignment = VerticalTextAligment.Center }, ForegroundColor = "#666666", BottomBorder = new("#000000") });
            matrix.Set(row, col + 4, new GridCell() { TextBlock = new GridCellText() { ToBeTranslatedText = "Day.Thursday.Short", TextAlignment = TextAligment.Center, VerticalAlignment = VerticalTextAligment.Center }, ForegroundColor = "#666666", BottomBorder = new("#000000") });
            matrix.Set(row, col + 5, new GridCell() { TextBlock = new GridCellText() { ToBeTranslatedText = "Day.Friday.Short", TextAlignment = TextAligment.Center, VerticalAlignment = VerticalTextAligment.Center }, ForegroundColor = "#666666", BottomBorder = new("#000000") });

            DateOnly start = new DateOnly(year, month, 1);
            int? weekNumber = null;

            row += 1;
            // Loop through the days of the month
            while (start.Month == month)
            {
                // Weekends have no column in the block; they are skipped without moving to a new
                // row.
                if (start.DayOfWeek == DayOfWeek.Saturday || start.DayOfWeek == DayOfWeek.Sunday)
                {
                    start = start.AddDays(1);
                    continue;
                }
                int thisWeekNumber = start.GetWeekNumber(_appContext.Settings.Culture.WeekFormat);

                // The week number is written once per week, on the first weekday seen in it, which
                // is the 1st of the month when the month starts midweek.
                if (weekNumber == null || weekNumber != thisWeekNumber)
                {
                    matrix.Set(row, col, new GridCell() { TextBlock = new GridCellText() { Text = thisWeekNumber.ToString(), TextAlignment = TextAligment.Center, VerticalAlignment = VerticalTextAligment.Center }, ForegroundColor = "#666666", RightBorder = new("#000000") });
                    weekNumber = thisWeekNumber;
                }

                // For example, Wednesday gives 3, so in the block at col 7 the date goes to column
                // 10.
                int dayNum = (int)start.DayOfWeek;
                int colNum = col + dayNum;

                // A date present in the dataset with a null item gets no cell at all; only dates
                // absent from the dataset fall through to the plain cell.
                if (dataset.ContainsKey(start))
                {
                    var scheduleItem = dataset[start];
                    if (scheduleItem != null)
                    {
                        GridCell cell = new GridCell()
                        {
                            TextBlock = new GridCellText()
                            {
                                Text = start.Day.ToString(),
                                Bold = true,
                                TextAlignment = TextAligment.Center,
                                VerticalAlignment = VerticalTextAligment.Center
                            },
                            ForegroundColor = "#000000",
                            BackgroundColor = scheduleItem.HtmlColor,
                            Timestamp = start,
                        };

                        // ScheduleItemId links the cell back to the item that coloured it.
                        cell.AllBorders();
                        cell.ScheduleItemId = scheduleItem.Id;
                        matrix.Set(row, colNum, cell);
                    }
                }
                else
                {
                    matrix.Set(row, colNum, new GridCell()
                    {
                        TextBlock = new GridCellText()
                        {
                            Text = start.Day.ToString(),
                            TextAlignment = TextAligment.Center,
                            VerticalAlignment = VerticalTextAligment.Center
                        },
                        ForegroundColor = "#000000",
                        Timestamp = start,
                    });
                }

                // Add a row when a Friday is detected
                if (start.DayOfWeek == DayOfWeek.Friday)
                {
                    // Advancing after Friday is what starts each new week row; a month ending on a
                    // weekend still leaves row pointing at an unused row.
                    row += 1;
                }
                start = start.AddDays(1);
            }

        }
        catch (Exception ex)
        {
            // The exception is swallowed, so whatever part of this month was already written stays
            // in the matrix and the remaining months are still rendered.
            _logger.LogError(ex, "Exception detected while rendering month calendar");
        }
    }

    /// <summary>
    /// Renders a calendar grid
    /// </summary>
    public GridMatrix RenderCalendar(int year, Dictionary<DateOnly, ScheduleItemDto> dataset)
    {
        try
        {
            GridMatrix matrix = new GridMatrix();
            for (int i = 1; i <= 12; i++)
            {
                // Each band is 9 rows tall and each block 7 columns wide, leaving one empty column
                // between months; for example, month 6 gives row (5 / 4) * 9 = 9 and col (5 % 4) *
                // 7 = 7.
                int row = ((i - 1) / 4) * 9;
                int col = ((i - 1) % 4) * 7;
                RenderMonthCalendar(ref matrix, year, i, row, col, dataset);
            }

            // Columns 0 to 28 are sized, which covers the rightmost block (columns 21 to 27) plus
            // one extra column.
            for (int i = 0; i < 29; i++)
            {
                matrix.SetColumn(i, new GridColumn() { Size = 25 });
            }

            // An invalid grid is turned into an exception so that it takes the same logging path
            // and null result as any other failure.
            if (!matrix.IsValid())
            {
                throw new Exception("Calendar is invalid!");
            }

            return matrix;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while rendering year calendar");
        }
        return null!;
    }
}
