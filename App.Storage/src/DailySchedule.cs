/*
 * Polled through IsDueNow to signal once a day that a set time of day has passed; the constructor
 * takes the hour and minute from resource tables.
 */
using System;

namespace App.Storage
{
    class DailySchedule
    {
        private int hour;
        private int minute;
        private int second;
        private DateTime lastCheck;
        public DailySchedule()
        { this.SetTime(ResourceTables.GetIntAt(39), ResourceTables.GetIntAt(40), 0); }
        public void SetTime(int hours, int minutes, int seconds)
        { this.hour = hours; this.minute = minutes; this.second = seconds; this.lastCheck = DateTime.Now; }
        public bool IsDueNow()
        {
            DateTime now = DateTime.Now;
            int year = now.Year;
            int month = now.Month;
            int day = now.Day;

            int hours = this.hour;
            int minutes = this.minute;
            int seconds = this.second;
            DateTime target = new DateTime(year, month, day, hours, minutes, seconds);

            // True only if today's target has passed and the previous poll came before it: with
            // target 08:00, polls at 07:59 then 08:01 give true once, and a poll at 08:02 gives
            // false.
            if ((target - now).TotalHours <= 0 && target > this.lastCheck) { this.lastCheck = now; return true; }

            this.lastCheck = now;
            return false;
        }
    }
}
