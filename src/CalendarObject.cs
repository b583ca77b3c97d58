/*
 * Builds a serializable calendar of years, months and five weeks per month from settings on the
 * CalendarGenerator component of the object named UIManager. GenerateCalendar replaces the years
 * array and gives each week two values: a running showID across the whole calendar, and a show
 * type taken from the generator's arrays. It returns the same instance. MonthItem and YearItem
 * only hold the nested data, and WeekItem later resolves each week's show from those two values.
 */
using UnityEngine;

[System.Serializable]
public class CalendarObject {

    public YearItem[] years;

    /// <summary>
    /// Reads the count from the generator on every call rather than using years.Length, so the two
    /// can differ until GenerateCalendar runs again.
    /// </summary>
    public int GetNumberOfYears()
    {
        CalendarGenerator calendarGen = GameObject.Find ("UIManager").GetComponent<CalendarGenerator> ();
        return calendarGen.numberOfYears;
    }

    public CalendarObject GenerateCalendar()
    {
        CalendarGenerator calendarGen = GameObject.Find ("UIManager").GetComponent<CalendarGenerator> ();
        // When the component is missing, years keeps its earlier contents and the unchanged
        // instance is returned.
        if (calendarGen != null) {
            // count runs across all years and months, so a week's showID equals (y*12 + m)*5 + w;
            // year 1, March, fifth week gives (12+2)*5+4 = 74.
            int count = 0;
            years = new YearItem[calendarGen.numberOfYears];
            for (int y = 0; y < calendarGen.numberOfYears; y++) {
                years [y] = new YearItem ();
                years [y].yearNum = y;
                // Only the last digit of y is appended, so y = 3 gives 1983 and y = 13 gives 1983
                // as well.
                years [y].yearName = "198" + (y % 10).ToString ();
                years [y].months = new MonthItem[12];
                for (int m = 0; m < 12; m++) {
                    years [y].months [m] = new MonthItem ();
                    years [y].months [m].monthNum = m;
                    switch (m) {
                    case 0:
                        years [y].months [m].monthName = "Jan";
                        break;
                    case 1:
                        years [y].months [m].monthName = "Feb";
                        break;
                    case 2:
                        years [y].months [m].monthName = "Mar";
                        break;
                    case 3:
                        years [y].months [m].monthName = "Apr";
                        break;
                    case 4:
                        years [y].months [m].monthName = "May";
                        break;
                    case 5:
                        years [y].months [m].monthName = "Jun";
                        break;
                    case 6:
                        years [y].months [m].monthName = "Jul";
                        break;
                    case 7:
                        years [y].months [m].monthName = "Aug";
                        break;
                    case 8:
                        years [y].months [m].monthName = "Sep";
                        break;
                    case 9:
                        years [y].months [m].monthName = "Oct";
                        break;
                    case 10:
                        years [y].months [m].monthName = "Nov";
                        break;
                    case 11:
                        years [y].months [m].monthName = "Dec";
                        break;
                    }
                    years [y].months [m].weeks = new WeekItem[5];
                    for (int w = 0; w < 5; w++) {
                        years [y].months [m].weeks [w] = new WeekItem ();
                        years [y].months [m].weeks [w].weekNum = w;
                        years [y].months [m].weeks [w].showID = count;
                        count++;
                        // Slot 3 is always the Now You Know week, so the regular weeks occupy
                        // slots 0, 1, 2 and 4.
                        if (w == 3) {
                            years [y].months [m].weeks [w].weekName = "Now You Know!";
                            years [y].months [m].weeks [w].showTypeID = calendarGen.nowYouKnowShowType;
                        } else {
                            // Skipping slot 3 keeps the labels continuous: slots 0 to 2 become
                            // Week 1 to Week 3, and slot 4 becomes Week 4.
                            string weekNum = (w > 3) ? w.ToString () : (w + 1).ToString();
                            years [y].months [m].weeks [w].weekName = "Week " + weekNum;
                            // The first month of the first year uses the fixed tutorial show types
                            // instead of random picks.
                            if (y == 0 && m == 0) {
                                switch (w) {
                                case 0:
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.tutorialWeek1ShowType;
                                    break;
                                case 1:
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.tutorialWeek2ShowType;
                                    break;
                                case 2:
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.tutorialWeek3ShowType;
                                    break;
                                case 4:
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.tutorialWeek4ShowType;
                                    break;
                                }
                            } else {
                                switch (w) {
                                case 0:
                                    // Random.Range with int arguments excludes the upper bound, so
                                    // for a non-empty array rand is a valid index.
                                    int rand = Random.Range (0, calendarGen.week1ShowTypes.Length);
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.week1ShowTypes [rand];
                                    break;
                                case 1:
                                    int rand2 = Random.Range (0, calendarGen.week2ShowTypes.Length);
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.week2ShowTypes [rand2];
                                    break;
                                case 2:
                                    int rand3 = Random.Range (0, calendarGen.week3ShowTypes.Length);
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.week3ShowTypes [rand3];
                                    break;
                                case 4:
                                    // Week 4 follows the month index, clamped to the last entry;
                                    // with six types, months 0 to 5 use their own entry and months
                                    // 6 to 11 all use index 5.
                                    int typeIndex = Mathf.Min (m, calendarGen.week4ShowTypes.Length - 1);
                                    years [y].months [m].weeks [w].showTypeID = calendarGen.week4ShowTypes [typeIndex];
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        return this;
    }
}

[System.Serializable]
public class MonthItem
{
    public int monthNum;
    public string monthName;

    public WeekItem[] weeks;
}

[System.Serializable]
public class YearItem
{
    public int yearNum;
    public string yearName;

    public MonthItem[] months;
}
