using System;
using System.Linq;

namespace Galsanex.Common.Lib
{
	public static class DateTimeHelper
	{
		private const int _seconds_per_day = 86400;

		public static string MakeHumanTime(int time)
		{
			int hour = time / 100;
			// Minute is the remainder after hundreds, so 1430 gives hour 14 and minute 30. Input
			// outside 0-2359 is not checked here.
			int minute = time - (hour * 100);
			string meridian = hour > 11 ? "pm" : "am";
			// Noon (12xx) is marked pm and keeps hour 12, while midnight (00xx) becomes 12am.
			// Example: 0005 gives "12:05am" and 1430 gives "2:30pm".
			if (hour > 12) hour -= 12;
			if (hour == 0) hour = 12;
			return string.Format("{0}:{1:00}{2}", hour, minute,meridian);
		}

		public static string GetDayth(int Day) {
			string the_day = Day.ToString();
			// The teens are excluded so that 11, 12 and 13 fall through to "th". The check reads
			// the last digits of the text, so 21 gives "21st" and 112 gives "112th".
			if (the_day.EndsWith("1") && !the_day.EndsWith("11")) return the_day + "st";
			else if (the_day.EndsWith("2") && !the_day.EndsWith("12")) return the_day + "nd";
			else if (the_day.EndsWith("3") && !the_day.EndsWith("13")) return the_day + "rd";
			else return string.Format("{0}th", Day);
		}

		public static int GetMonthDifference(DateTime first, DateTime last) {
			// Counts calendar month boundaries only and ignores the day. Jan 31 to Feb 1 gives 1,
			// and a last date earlier than first gives a negative count.
			return (last.Year - first.Year) * 12 + (last.Month - first.Month);
		}

        /// <summary>
        /// Makes a nicely formatted phrase, given 2 DateTime's.
        /// This acts on the .Date and .TimeOfDay properties.
        /// This version ALWAYS normalizes them into client-time first.
        /// 
        /// </summary>
        /// <param name="BeginDateTime">The Beginning Date Time</param>
        /// <param name="EndDateTime">The Ending Date Time</param>
        /// <returns></returns>
        public static string MakeOccurrenceSpanDisplayNormalizeTo(this DateTime BeginDateTime, DateTime EndDateTime) {
            // Both ends are converted before formatting so that the same-day test in
            // MakeOccurrenceSpanDisplay compares client-local dates, not the raw inputs.
            DateTime NormalizedBeginDateTime = ClientSettings.NormalizeToClientTimezone(BeginDateTime);
            DateTime NormalizedEndDateTime = ClientSettings.NormalizeToClientTimezone(EndDateTime);

            return MakeOccurrenceSpanDisplay(NormalizedBeginDateTime, NormalizedEndDateTime);
        }


		/// <summary>
		/// Makes a nicely formatted phrase, given 2 DateTime's.
		/// This acts on the .Date and .TimeOfDay properties.
		/// 
		/// </summary>
		/// <param name="BeginDateTime">The Beginning Date Time</param>
		/// <param name="EndDateTime">The Ending Date Time</param>
		/// <returns></returns>
        public static string MakeOccurrenceSpanDisplay(this DateTime BeginDateTime, DateTime EndDateTime)
        {
            string begin_str = BeginDateTime.ToProperString();
            string end_str = EndDateTime.ToProperString();
            // The dates are compared as yyyy-MM-dd text, so the time of day is ignored. On the
            // same day the date is printed once, followed by two times; otherwise each end gets
            // its own date and time.
            if (begin_str != end_str)
            {
                return string.Format("{0:g} - {1:g}", BeginDateTime, EndDateTime);
            }
            else {
                return string.Format("{0:d}, {0:t} - {1:t}", BeginDateTime, EndDateTime);
            }
        }

		/// <summary>
		/// Makes a nicely formatted time as a string, given a DateTime.
		/// This acts on the .TimeOfDay property.
		/// Example:  940 => "9:40am"
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
        public static string MakeHumanTime(DateTime date)
        {
            // The time is packed as HHmm, so 9:40 becomes 940. Seconds are dropped.
            int time = date.Hour * 100 + date.Minute;
            return MakeHumanTime(time);
        }

		/// <summary>
		/// Extracts the time, as its HHmm component, from the TimeOfDay
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		/// <example>DateTime:12/1/2010 11:30am => 1130</example>
        public static int ExtractTime(this DateTime date)
        {
            int time = (date.Hour * 100) + date.Minute;
            return time;
        }

		/// <summary>
		/// Makes a new DateTime from the old one and a new time.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="time"></param>
		/// <returns></returns>
        public static DateTime ChangeTime(DateTime date, int time)
        {
            int hours = time / 100;
            int minutes = time - (hours * 100);
            // Seconds and milliseconds are reset to zero, and Kind becomes Unspecified whatever
            // the input had. A minute part above 59 (e.g. 1275) makes the DateTime constructor
            // throw.
            date = new DateTime(date.Year, date.Month, date.Day, hours, minutes, 0);
            return date;
        }

		/// <summary>
		/// Makes a new DateTime from the old one and a new time.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="time"></param>
		/// <returns></returns>
        public static DateTime Combine(this DateTime date, int time) {
            return ChangeTime(date, time);
        }

		
		/// <summary>
		/// Makes a nicely formatted timespan given a number of minutes.
		/// </summary>
		/// <param name="minutes"></param>
		/// <returns></returns>
        public static string MakeHumanTimeSpanFromMinutes(int minutes)
        {
            //How many hours?
            int hours = minutes / 60;
            //then the left over is minutes
            int remainder_minutes = minutes - (hours * 60);
            // Always names both units, so 45 gives "0 hours, 45 minutes". Negative input yields
            // negative parts, because integer division truncates toward zero.
            string timespan = string.Format("{0} hours, {1} minutes", hours, remainder_minutes);
            return timespan;
        }

		/// <summary>
		/// Makes a nicely formatted timespan given a number of seconds.
		/// </summary>
		/// <param name="seconds"></param>
		/// <returns></returns>
		public static string MakeHumanTimeSpanFromSeconds(int seconds) {

            //How many days are in there?
            int days = seconds / _seconds_per_day;
            // The remainder below one day is split into hours, minutes and seconds. Example: 90061
            // gives 1 day, 1 hour, 1 minute and 1 second.
            int remainder_seconds = seconds - days * _seconds_per_day;
            //How many hours?
            int hours = remainder_seconds / 3600;
			//then the left over is seconds
			remainder_seconds = remainder_seconds - hours * 3600;
			//How many minutes?
			int minutes = remainder_seconds / 60;
			
            //then the left over is seconds
            int sec = seconds - days * _seconds_per_day - hours*3600 - minutes*60;
            // Zero parts are left out and separators go only between parts present, so 3600 gives
            // "1 hours". Input of 0 or less returns an empty string.
            string timespan = "";
            if (days>0) timespan += string.Format("{0} days", days);
            if (hours>0) timespan += string.Format("{0}{1} hours", string.IsNullOrEmpty(timespan) ? "" : ", ", hours);
            if (minutes>0) timespan += string.Format("{0}{1} minutes", string.IsNullOrEmpty(timespan) ? "" : ", ", minutes);
            if (sec>0) timespan += string.Format("{0}{1} seconds", string.IsNullOrEmpty(timespan)?"":", ", sec);
            return timespan;
        }

		/// <summary>
		/// Makes a nicely formatted string representing a time span of 
		/// minutes.  If hours were evident in the sum total, they are
		/// included in the expression.  But zero hours are omitted.
		/// </summary>
		/// <param name="minutes">Amount of time, in minutes,desired to be formatted.</param>
		/// <returns></returns>
		public static string MakeHumanTimeSpanFromMinutesOmitLeadingZeros(int minutes) {
			string span = MakeHumanTimeSpanFromMinutes(minutes);
			// MakeHumanTimeSpanFromMinutes never emits days, so in practice only the "0 hours, "
			// prefix is ever stripped. 45 then gives "45 minutes".
			if (span.StartsWith("0 days")) span = span.Replace("0 days, ", "");
			if (span.StartsWith("0 hours")) span = span.Replace("0 hours, ", "");
			return span;
		}


		/// <summary>
		/// Gets the day of a month, given a particular day of the week and which timex it occurs.
		/// </summary>
		/// <param name="Year">4-digit year to find</param>
		/// <param name="Month">Month to find</param>
		/// <param name="Day">Day of the week to find</param>
		/// <param name="WhichOne">Which occurence in the month?</param>
		/// <returns></returns>
        public static int GetDayOfMonth(int Year, int Month, DayOfWeek Day, int WhichOne)
        {
            int result = 0;
            // The count rises on each matching weekday, and the day number is returned when the
            // count reaches WhichOne. Example: the 2nd Tuesday of a month whose 1st is a Monday is
            // day 9.
            for (int i = 1; i <= DateTime.DaysInMonth(Year, Month); i++)
            {
                if (new DateTime(Year, Month, i).DayOfWeek == Day) result++;
                // WhichOne of 0 or less, or beyond the number of occurrences (a 5th that does not
                // exist), never matches and ends in the exception below.
                if (result == WhichOne) return i;
            }
            throw new Exception(string.Format("Unable to find {0} {1} for {2}/{3}",
                WhichOne, Enum.GetName(typeof(DayOfWeek), Day), Month, Year));
        }

		/// <summary>
		/// Gets the last day of the month that falls on a particular day of the week.
		/// </summary>
		/// <param name="Year"></param>
		/// <param name="Month"></param>
		/// <param name="Day"></param>
		/// <returns></returns>
		public static int GetLastDayOfMonth(int Year, int Month, DayOfWeek Day) {
			int? result = null;
			for (int i = 1; i <= DateTime.DaysInMonth(Year, Month); i++) {
				// The loop runs through the whole month, keeping the last matching day, so the
				// result always falls in the final seven days.
				if (new DateTime(Year, Month, i).DayOfWeek == Day) result = i;
			}
			if (!result.HasValue) throw new Exception(string.Format("Unable to find last {1} for {1}/{2}",
				Enum.GetName(typeof(DayOfWeek), Day), Month, Year));
			return result.Value;
		}

		/// <summary>
		/// Create a TimeSpan from an HHmm-format time.
		/// </summary>
		/// <param name="time">23:59 = 2359</param>
		/// <returns></returns>
		public static TimeSpan MakeTimeSpanFromUtcTime(int time) {
			// Floor of a double division matches integer division for non-negative times. 2359
			// gives 23:59.
			int hour = (int)(Math.Floor(time / 100.0));
			int minute = time - (hour * 100);
			return new TimeSpan(hour, minute, 0);
		}

		public static DateTime ConvertClientTimeToUTC(this DateTime datetime, TimeZoneInfo clienttimezone){
            // A null timezone falls back to the server's local zone, not UTC. ConvertTimeToUtc
            // throws if datetime's Kind conflicts with the given zone.
            clienttimezone = clienttimezone ?? System.TimeZoneInfo.Local;
            return System.TimeZoneInfo.ConvertTimeToUtc(datetime, clienttimezone);
        }

		public static DateTime ConvertUTCTimeToClientTime(DateTime datetime)
		{
			// The client zone comes from ClientSettings.TimeZone and falls back to the server zone
			// when it is null.
			var clienttimezone = ClientSettings.TimeZone ?? System.TimeZoneInfo.Local;
			return System.TimeZoneInfo.ConvertTimeFromUtc(datetime, clienttimezone);
		}

		/// <summary>
		/// Makes a nicely formatted minutes string that turns all 0 minutes increments into hours.
		/// </summary>
		/// <param name="minutes">The number of minutes to format</param>
		/// <returns></returns>
		/// <example>60 minutes -> "1 hour"</example>
		/// <example>65 minutes -> "1 hour 5 mins"</example>
		public static string MakeNiceMinutesDisplay(int minutes) {
			return MakeNiceMinutesDisplay(minutes, " hour", " min");
		}

		/// <summary>
		/// Makes a nicely formatted minutes string that turns all 0 minutes increments into hours.
		/// </summary>
		/// <param name="minutes">The number of minutes to format</param>
		/// <param name="hour_label">The label to use next to hours</param>
		/// <param name="min_label">The label to use next to minutes</param>
		/// <returns></returns>
		/// <example>60 minutes -> "1 hour"</example>
		/// <example>65 minutes -> "1 hour 5 mins"</example>
		public static string MakeNiceMinutesDisplay(int minutes, string hour_label, string min_label) {
			// The number is split into whole hours and leftover minutes. Each label gets an "s"
			// unless its count is exactly 1.
			int hours = (int)(Math.Floor(minutes / 60.0));
			minutes = minutes - (hours * 60);
			string h = hours == 1 ? "" : "s";
			string m = minutes == 1 ? "" : "s";
			// A zero hour part shows only minutes, so 0 gives "0 mins". A zero minute part shows
			// only hours, so 120 gives "2 hours".
			if (hours == 0) return string.Format("{0}{1}{2}", minutes, min_label, m);
			else if (minutes == 0) return string.Format("{0}{1}{2}", hours, hour_label, h);
			return string.Format("{0}{1}{2} {3}{4}{5}", hours, hour_label, h, minutes, min_label, m);
		}

		public static DateTime GetBeginningOfCurrentFiscalYear() {
			var dt = DateTime.Now;
			// The fiscal year runs July 1 to June 30, based on the server's local DateTime.Now.
			// For example, March 2011 falls in the year that began July 1, 2010.
			if (dt.Month < 7) return new DateTime(dt.Year - 1, 7, 1);
			return new DateTime(dt.Year, 7, 1);
		}

		public static DateTime GetEndOfCurrentFiscalYear() {
			var dt = DateTime.Now;
			// Returns midnight at the start of June 30, not its end, so a <= comparison excludes
			// times later that day.
			if (dt.Month < 7) return new DateTime(dt.Year, 6, 30);
			return new DateTime(dt.Year + 1, 6, 30);
		}
	}
}
