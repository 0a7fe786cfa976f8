/*
 * Exception types for attendance, chart, task and signup failures. Some carry the object behind
 * the failure (Day, ExistingTask, Username) and keep the default message. Others override Message
 * with fixed text that tells the user what to do.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class AttendanceIsNotTakenForThisDay : Exception
    {
        public DateTime Day { get; set; }
        /// <summary>
        /// Only the day is stored; the message is left as the base default.
        /// </summary>
        public AttendanceIsNotTakenForThisDay(DateTime Day)
        {
            this.Day = Day;
        }
    }
    

    public class BigException : Exception
    {
        public BigException(String message) : base(message) { }
    }

    public class ChartHasNoDataColumns : Exception
    {
        public override string Message
        {
            get { return "The chart has no 'Lead Statuses' and cannot be run!  Please add at least one 'Lead Status' to the chart."; }
        }
    }

    public class ChartHasNoDateRanges : Exception
    {
        public override string Message
        {
            get { return "The chart has no 'Date Range' and cannot be run!  Please add at least one 'Date Range' to the chart."; }
        }
    }

    public class TaskAlreadyExists : Exception
    {
        /// <summary>
        /// The existing task is kept on the exception so a catcher can use it instead of creating
        /// another.
        /// </summary>
        public TaskAlreadyExists(Task ExistingTask)
        {
            this.ExistingTask = ExistingTask;
        }
        public Task ExistingTask { get; set; }
    }

    public class UserSignupExpiredException: Exception
    {
        public override string Message
        {
            get { return "The signup code has expired!"; }
        }
    }

    /// <summary>
    /// The message is fixed and never includes Username, which callers read from the property.
    /// </summary>
    public class UserSignupAlreadyRedeemedException : Exception
    {
        public UserSignupAlreadyRedeemedException(String Username)
        {
            this.Username = Username;
        }
        public String Username { get; set; }
        public override string Message
        {
            get { return "The signup code has already been redeemed!"; }
        }
    }


}
