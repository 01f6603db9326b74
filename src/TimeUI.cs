/*
 * Refreshes a clock every frame from the local time. Hours and minutes are zero-padded, the date
 * is written as year/month/day, the weekday is shown in Chinese, and seconds go in their own text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeUI : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Find("HourMinute").GetComponent<Text>().text = string.Format("{0:D2} : {1:D2}", DateTime.Now.Hour, DateTime.Now.Minute);
        // Month and day are not padded, so single-digit values print as one character.
        transform.Find("Date").GetComponent<Text>().text = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day;
        transform.Find("DayOfWeek").GetComponent<Text>().text = transformDayOfWeekFormat(DateTime.Now.DayOfWeek.ToString());
        transform.Find("Second").GetComponent<Text>().text = string.Format(": {0:D2}", DateTime.Now.Second);
    }


    private string transformDayOfWeekFormat(string eng)
    {
        switch (eng)
        {
            case "Monday": return "星期一";
            case "Tuesday": return "星期二";
            case "Wednesday": return "星期三";
            case "Thursday": return "星期四";
            case "Friday": return "星期五";
            case "Saturday": return "星期六";
            case "Sunday": return "星期日";
            // DayOfWeek.ToString always yields one of the seven names handled above, so this empty
            // default is not reached.
            default: return "";
        }
    }
}
