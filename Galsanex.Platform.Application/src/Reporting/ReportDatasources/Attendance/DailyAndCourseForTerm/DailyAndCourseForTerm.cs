/*
 * Plain data containers for attendance report output: daily attendance and each course's
 * attendance hold a list of status-group rows, and each row carries its totals plus a list of
 * per-term counts. None of the list properties is initialized here, so Terms and Groups stay null
 * until a caller assigns a list.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.DailyAndCourseForTerm
{
	public class AttendanceStatusGroupRow
	{
		public Guid AttendanceStatusGroupID { get; set; }
		public String Title { get; set; }
		public Int32 Order { get; set; }
		public Int32 GrandTotal { get; set; }
		public Int32 Excused { get; set; }
		public Int32 Unexcused { get; set; }
		public Int32 Arrival { get; set; }
		public Int32 Departure { get; set; }
		
		public List<TermCount> Terms { get; set; }
		public Boolean IsPresent { get; set; }
	}
	
	public class DailyAttendance
	{
		public Int32 YearToDateExcused { get; set; }
		public Int32 YearToDateUnexcused { get; set; }
		
		public List<AttendanceStatusGroupRow> Groups { get; set; }
		public Boolean HadNone { get; set; }
	}
	
	public class CourseAttendance
	{
		public Guid CourseID { get; set; }
		public String Title { get; set; }
		public List<AttendanceStatusGroupRow> Groups { get; set; }
	}
	
	public class TermCount
	{
		public String Title { get; set; }
		public Int32 Order { get; set; }
		public Int32 Excused { get; set; }
		public Int32 Unexcused { get; set; }
		public String BeginDate { get; set; }
		public Guid TermID { get; set; }
	}
}
