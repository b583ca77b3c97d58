/*
 * Checks the calendar a new game starts with, then builds a thirteen-year calendar under a fixed
 * random seed and walks every year, month and week to check numbering, names, show ids and show
 * types. Last, it draws the final month on the calendar panel. The calendar is stored in the
 * static Session, so the panel draws whatever the test puts there.
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

public class CalendarGenerationTests : GameTest
{
    [Fact]
    public void TheNewGameAndAThirteenYearCalendar()
    {
        Assert.Equal(2, Session.myCalendar.years.Length);
        string screen = Run("press PlayButton");
        foreach (string line in new[] { "Year: 1980", "Month: Jan", "Week1Show: Your First Show", "Week3Show: Teams and Feuds", "Week5Name: Week 4", "Week5Show: Summer Spectacular" })
        {
            Assert.Contains(line, screen);
        }
        Find<CalendarGenerator>("UIManager").numberOfYears = 13;
        UnityEngine.Random.InitState(2);
        Session.myCalendar = new CalendarObject().GenerateCalendar();
        YearItem[] years = Session.myCalendar.years;
        Assert.Equal(13, years.Length);
        HashSet<int> week3Types = new HashSet<int>();
        for (int y = 0; y < 13; y++)
        {
            // Year names take the last digit of the index. Year 12 is therefore named "1982",
            // which the panel check at the end expects.
            Assert.Equal((y, "198" + y % 10), (years[y].yearNum, years[y].yearName));
            Assert.Equal(12, years[y].months.Length);
            for (int m = 0; m < 12; m++)
            {
                MonthItem month = years[y].months[m];
                Assert.Equal((m, CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames[m]), (month.monthNum, month.monthName));
                Assert.Equal(5, month.weeks.Length);
                // the tutorial types in the first month; else 5, 6, 5 or 6, and week 4 by month from the scene's { 3, 7 }, the last entry from February
                int[] types = y == 0 && m == 0 ? new[] { 0, 1, 2, 4, 3 } : new[] { 5, 6, month.weeks[2].showTypeID, 4, new[] { 3, 7 }[System.Math.Min(m, 1)] };
                for (int w = 0; w < 5; w++)
                {
                    WeekItem week = month.weeks[w];
                    string name = w == 3 ? "Now You Know!" : "Week " + (w < 3 ? w + 1 : 4);
                    // Show ids run five per month and sixty per year. For example, year 2, March,
                    // fifth week gives 2*60 + 2*5 + 4 = 134.
                    Assert.Equal((w, y * 60 + m * 5 + w, name, types[w]), (week.weekNum, week.showID, week.weekName, week.showTypeID));
                }
                // The first January is skipped here because its third week holds tutorial type 2.
                if (y + m > 0) { week3Types.Add(month.weeks[2].showTypeID); }
            }
        }
        // Across the other 155 months, the third week takes both 5 and 6, so seed 2 does not leave
        // it on a single type.
        Assert.Equal(new HashSet<int> { 5, 6 }, week3Types);

        Session.currentYear = 12;
        Session.currentMonth = 11;
        // With year 12 and month 11 set, reopening the panel draws December 1982. The loop above
        // expects that month's fifth week to have type 7.
        screen = Run("call CalendarPanel OpenCalendar");
        foreach (string line in new[] { "Year: 1982", "Month: Dec", "Week2Name: Week 2", "Week5Name: Week 4", "Week5Show: Fall Brawl" })
        {
            Assert.Contains(line, screen);
        }
    }
}
