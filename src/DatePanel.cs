/*
 * Steps a month-and-year cursor held on the shared game session forward or back and writes the
 * matching year and month names from the session's calendar into two text fields. Months wrap
 * within 0 to 11 and carry into the year counter, which wraps within 0 to numberOfYears - 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class DatePanel : MonoBehaviour {
	
	public Text yearText;
	public Text monthText;
	
	public void UpdateDateDisplay(){
		int currentYear = GamePlaySession.instance.currentYear;
		int currentMonth = GamePlaySession.instance.currentMonth;
		
		// A year index past the calendar's defined years falls back to the first year's names. For
		// example, with numberOfYears 5 and 3 defined years, years 3 and 4 show year 0's names
		// with the current month.
		if (currentYear >= GamePlaySession.instance.myCalendar.years.Length){
			yearText.text = GamePlaySession.instance.myCalendar.years[0].yearName;
			monthText.text = GamePlaySession.instance.myCalendar.years[0].months[currentMonth].monthName;
		} else {
			yearText.text = GamePlaySession.instance.myCalendar.years[currentYear].yearName;
			monthText.text = GamePlaySession.instance.myCalendar.years[currentYear].months[currentMonth].monthName;
		}
	}
	
	public void NextMonth(){
		GamePlaySession.instance.currentMonth += 1;
		if (GamePlaySession.instance.currentMonth >= 12){
			GamePlaySession.instance.currentMonth = 0;
			GamePlaySession.instance.currentYear += 1;
			// Example: stepping forward from month 11 of the last year gives month 0 of year 0,
			// and PrevMonth reverses this.
			if (GamePlaySession.instance.currentYear >= GamePlaySession.instance.numberOfYears){
				GamePlaySession.instance.currentYear = 0;
			}
		}
		UpdateDateDisplay();
	}
	
	public void PrevMonth(){
		GamePlaySession.instance.currentMonth -= 1;
		if (GamePlaySession.instance.currentMonth < 0){
			GamePlaySession.instance.currentMonth = 11;
			GamePlaySession.instance.currentYear -= 1;
			if (GamePlaySession.instance.currentYear < 0){
				GamePlaySession.instance.currentYear = GamePlaySession.instance.numberOfYears - 1;
			}
		}
		UpdateDateDisplay();
	}
}
