/*
 * Reports whether the local clock is inside an event window. Start and end are each built as a
 * date plus whole hours, with the start inclusive and the end exclusive. AddHours lets an hour of
 * 24 roll into the next day, while an invalid year, month or day makes the DateTime constructor
 * throw.
 */
using System;

public static class EventCheck
{
    /// <summary>
    /// 今がイベント期間(開始日時～終了日時)の中ならtrue
    /// </summary>
    public static bool CheckInEventSeason(int startYear, int startMonth, int startDay, int startHour,
                                          int endYear, int endMonth, int endDay, int endHour)
    {
        DateTime start = new DateTime(startYear, startMonth, startDay).AddHours(startHour);
        DateTime end = new DateTime(endYear, endMonth, endDay).AddHours(endHour);
        DateTime now = DateTime.Now;
        // Example: an end hour of 12 closes the window at noon, so noon itself counts as outside.
        return start <= now && now < end;
    }
}
