/*
 * Holds a weekly schedule as hours and minutes for each day, optionally filled from a JSON string,
 * and renders it as one readable line. The JSON constructor deserializes a second instance and
 * copies its values onto this one, because a constructor cannot replace itself. CreateDescription
 * joins one AddDay fragment per day, starting with Sunday.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	public class AttendanceHoursShape
	{
		public AttendanceHoursShape() { }

		public AttendanceHoursShape(string JSON)
		{
			// Null or empty JSON returns at once, leaving every field at zero.
			if (String.IsNullOrEmpty(JSON)) return;
			var JS = new JavaScriptSerializer();
			var HoursShape = JS.Deserialize<AttendanceHoursShape>(JSON);
			Extension.CopyProperties(this, HoursShape);
		}

		public int SundayHours { get; set; }
		public int SundayMinutes { get; set; }
		public int MondayHours { get; set; }
		public int MondayMinutes { get; set; }
		public int TuesdayHours { get; set; }
		public int TuesdayMinutes { get; set; }
		public int WednesdayHours { get; set; }
		public int WednesdayMinutes { get; set; }
		public int ThursdayHours { get; set; }
		public int ThursdayMinutes { get; set; }
		public int FridayHours { get; set; }
		public int FridayMinutes { get; set; }
		public int SaturdayHours { get; set; }
		public int SaturdayMinutes { get; set; }


		/// <summary>
		/// For example, Sunday 0 and 0 with Monday 7 and 30 starts "Sunday: 0 mins, Monday: 7 hrs
		/// 30 mins".
		/// </summary>
		public string CreateDescription()
		{
			string Result = "";
			Result += AddDay("Sunday", SundayHours, SundayMinutes, false);
			Result += AddDay("Monday", MondayHours, MondayMinutes, true);
			Result += AddDay("Tuesday", TuesdayHours, TuesdayMinutes, true);
			Result += AddDay("Wednesday", WednesdayHours, WednesdayMinutes, true);
			Result += AddDay("Thursday", ThursdayHours, ThursdayMinutes, true);
			Result += AddDay("Friday", FridayHours, FridayMinutes, true);
			Result += AddDay("Saturday", SaturdayHours, SaturdayMinutes, true);
			return Result;
		}

		private string AddDay(string DayName, int Hours, int Minutes, bool WithComma)
		{
			StringBuilder Result = new StringBuilder();
			// Only Sunday passes false, so the text has no leading separator.
			if (WithComma) Result.Append(", ");
			Result.AppendFormat("{0}: ", DayName);

			if (Hours > 0) Result.AppendFormat("{0} hrs", Hours);
			// Minutes print when non-zero or when hours are zero, so 2 hours 0 minutes gives "2
			// hrs" while an empty day gives "0 mins" rather than a bare name.
			if (Minutes > 0 || Hours == 0)
			{
				if (Hours > 0) Result.Append(" ");
				Result.AppendFormat("{0} mins", Minutes);
			}

			return Result.ToString();
		}
	}
}
