/*
 * Stores scheduled jobs ("system work") as database rows, and runs each job by looking up a static
 * method by name and calling it, filling its arguments from a parameter dictionary. A background
 * thread wakes every ten minutes and runs every due row. A manual entry point runs every row at
 * once. Both paths share one static mutex, so only one batch runs at a time. After each attempt,
 * whether it succeeded or failed, RunTask computes the next run time from the interval type and
 * saves the row. The nested Full model, pick list and App logic class plug the entity into the
 * shared CRUD and pick-list machinery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Entity mapped to the tw_SystemWork row type. The nested App class holds the scheduling and
    /// execution logic that reads and writes these fields.
    /// </summary>
    public class SystemWork : GalsanexPlatformObject<SystemWork, tw_SystemWork>
    {
        /// <summary>
        /// Primary Key for the SystemWork
        /// </summary>
        [Galsanex.Common.Lib.Application.PrimaryKey()]
        [NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
        [NiceName(@"System Work")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public System.Guid SystemWorkID
        {
            get;
            set;
        }


        /// <summary>
        /// Task Method for the SystemWork
        /// </summary>
		[IsRequired()]
        [NiceName(@"Task Method")]
        [DataField()]
        [DoNotEncode()]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        [SystemWorkMethodPickList]
        public string TaskMethod
        {
            // Expected in the form "TypeName::MethodName". GetTaskMethod splits on "::" and
            // rejects any value that does not give exactly two parts.
            get;
            set;
        }


        /// <summary>
        /// LastRunDateTime for the SystemWork
        /// </summary>
        [NiceName(@"Last Run Date Time")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ManagedDateTime()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public Nullable<System.DateTime> LastRunDateTime
        {
            // Set by RunTask only after the task method returns without throwing, so a failed run
            // leaves the previous value in place.
            get;
            set;
        }


        /// <summary>
        /// NextRunDateTime for the SystemWork
        /// </summary>
        [NiceName(@"Next Run Date Time")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ManagedDateTime()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public Nullable<System.DateTime> NextRunDateTime
        {
            // A null value counts as due: the scheduled filters accept both null and past values.
            // CalculateNextRunDateFor treats null as "now".
            get;
            set;
        }


        /// <summary>
        /// RunIntervalType for the SystemWork
        /// </summary>
		[IsRequired()]
        [NiceName(@"Run Interval Type")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [SystemWorkIntervalTypePickList]
        public string RunIntervalType
        {
            // Only "Hourly", "Daily", "Weekly", "Monthly", "Every Six Hours" and "Every Twelve
            // Hours" produce a next run. Any other value makes CalculateNextRunDateFor return
            // null.
            get;
            set;
        }


        /// <summary>
        /// RunOn for the SystemWork
        /// </summary>
        [NiceName(@"Run On")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Nullable<int> RunOn
        {
            get;
            set;
        }


        /// <summary>
        /// RunAtTime for the SystemWork
        /// </summary>
		[IsRequired()]
        [NiceName(@"Run At Time")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public int RunAtTime
        {
            get;
            set;
        }


        /// <summary>
        /// StartDateTime for the SystemWork
        /// </summary>
        [NiceName(@"Start Date Time")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ManagedDateTime()]
        public Nullable<System.DateTime> StartDateTime
        {
            get;
            set;
        }


        /// <summary>
        /// EndDateTime for the SystemWork
        /// </summary>
        [NiceName(@"End Date Time")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ManagedDateTime()]
        public Nullable<System.DateTime> EndDateTime
        {
            get;
            set;
        }


        /// <summary>
        /// Manual for the SystemWork
        /// </summary>
		[IsRequired()]
        [NiceName(@"Manual")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay(@"Yes", @"No", @"unknown")]
        [NewValue(false)]
        public bool Manual
        {
            // True keeps the row out of RunTasks and out of the timed loop. SystemWorkManualRun
            // does not check this flag.
            get;
            set;
        }


        /// <summary>
        /// Active for the SystemWork
        /// </summary>
        [NiceName(@"Active")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", @"unknown")]
        [NewValue(true)]
        public bool Active
        {
            get;
            set;
        }


        /// <summary>
        /// Created for the SystemWork
        /// </summary>
		[IsRequired()]
        [NiceName(@"Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created
        {
            get;
            set;
        }


        /// <summary>
        /// CreatedBy for the SystemWork
        /// </summary>
        [NiceName(@"Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Nullable<System.Guid> CreatedBy
        {
            get;
            set;
        }


        /// <summary>
        /// Modified for the SystemWork
        /// </summary>
		[IsRequired()]
        [NiceName(@"Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified
        {
            get;
            set;
        }


        /// <summary>
        /// ModifiedBy for the SystemWork
        /// </summary>
        [NiceName(@"Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Nullable<System.Guid> ModifiedBy
        {
            get;
            set;
        }
        

		/// <summary>
		/// Business Logic Constructor
		/// </summary>
        public SystemWork()
        {
        }


        /// <summary>
        /// Type Conversion Constructor
        /// </summary>
        public SystemWork(tw_SystemWork obj)
            : base(obj)
        {
        }


        /// <summary>
        /// Gets the DataContext for the Database
        /// associated with this object.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // DataContext.CommandTimeout is in seconds, so 36000 allows a single command to run
            // for up to ten hours.
            return new PlatformDataContext(GetConnectionString())
            {
				CommandTimeout = 36000
            };
        } 
		
		
        /// <summary>
        /// Each read builds a new context through a throwaway instance, because GetDataContext is
        /// an instance method. Callers must dispose the result, as the using blocks below do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new SystemWork().GetDataContext() as PlatformDataContext;
            }
        }


        /// <summary>
        /// Always throws, so any caller that needs a system class id for this type fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type SystemWork does not have its SystemClassId set!");
        }
        
        public override string SecurableName
        {
            get { return "SystemWork"; }
        }
 
/* Methods */

        public class App : GalsanexCrudApplicationLogic<SystemWork, tw_SystemWork, Full, System.Guid, App>
        {

            /// <summary>
            /// Runs every row that is active, not manual, inside its start/end window and due now,
            /// all measured against one UtcNow captured before the query. Each result is added into
            /// a single collection, and a combined log entry is written if any task failed.
            /// </summary>
            public static ValidationResultCollection RunTasks(ParameterDictionary Data)
            {
                var result = ValidationResultCollection.Success;

                using (var linq = NewDataContext)
                {
                    DateTime now = DateTime.UtcNow;
                    var sysWorks = from sw in linq.tw_SystemWorks
                                   where sw.Active == true
                                   where sw.Manual == false
                                   where sw.StartDateTime == null || sw.StartDateTime < now
                                   where sw.EndDateTime == null || sw.EndDateTime > now
                                   where sw.NextRunDateTime < now || sw.NextRunDateTime == null
                                   select new SystemWork(sw);

                    // The query is enumerated here while the using block keeps the data context
                    // open. Each row goes through RunTask, which also saves the row's new next-run
                    // time.
                    foreach (var work in sysWorks)
                        result += RunTask(work, Data);
                }

                if (!result.WasSuccessful)
                {
                    SystemLog.App.LogResults("Something Failed while running System work", result);
                }

                return result;


            }

            /// <summary>
            /// Example: "Some.Namespace.Jobs::Purge" gives the type "Some.Namespace.Jobs" and the
            /// method "Purge". Type.GetType resolves a bare name only from the calling assembly or
            /// the core library, so other types need an assembly-qualified name. GetMethod by name
            /// alone throws AmbiguousMatchException when the method is overloaded.
            /// </summary>
            public static System.Reflection.MethodInfo GetTaskMethod(string TaskMethod)
            {
                var methodParts = TaskMethod.Split(new[] { "::" }, StringSplitOptions.None);
                if (methodParts.Length != 2)
                    throw new Exception("The TaskMethod provided is invalid.");

                Type taskType = Type.GetType(methodParts[0]);
                if (taskType == null)
                    throw new Exception(string.Format("The TaskMethod's type ({0}) is unknown.", methodParts[0]));

                var taskMethod = taskType.GetMethod(methodParts[1]);

                if (taskMethod == null)
                    throw new Exception(string.Format("The Method {0} on type {1} is unknown.", methodParts[1], methodParts[0]));

                return taskMethod;
            }


            /// <summary>
            /// Runs one job and always ends by recalculating NextRunDateTime and saving the row,
            /// even when the lookup or the call throws. Errors are added to the returned collection
            /// and also written to the system log.
            /// </summary>
            private static ValidationResultCollection RunTask(SystemWork work, ParameterDictionary Data)
            {
                var result = ValidationResultCollection.Success;

                if (work == null)
                    return result;

                Data = Data ?? new ParameterDictionary();
                try
                {
                    // This check and GetTaskMethod throw inside the try, so such errors are logged
                    // and NextRunDateTime is still moved forward.
                    if (string.IsNullOrEmpty(work.TaskMethod))
                        throw new Exception("The system work does not have a Task Method!");

                    var taskMethod = GetTaskMethod(work.TaskMethod);
                    var methodParams = taskMethod.GetParameters();
                    var actualParams = new System.Collections.Generic.List<object>();

                    // Arguments are matched to the method's parameters by name. For example, a
                    // parameter named "days" takes Data["days"]. Any parameter missing from Data
                    // receives null.
                    foreach (var param in methodParams)
                    {
                        if (Data.ContainsKey(param.Name))
                            actualParams.Add(Data[param.Name]);
                        else
                            actualParams.Add(null);
                    }

                    // A null target is passed, so the lookup is meant for static methods.
                    var childResult = taskMethod.InvokeSensible(null, actualParams.ToArray());

                    work.LastRunDateTime = DateTime.UtcNow;

                    // Only a ValidationResultCollection return value is merged into the result.
                    // Any other return value is ignored.
                    if(childResult is ValidationResultCollection)
                    {
                        result += childResult as ValidationResultCollection;
                    }
                }
                catch(Exception x)
                {
                    result.Add(x);
                    SystemLog.App.Insert(new SystemLog
                    {
                        SystemLogID = System.Guid.NewGuid(),
                        Message = x.Message,
                        StackTrace = x.StackTrace,
                        Occurred = DateTime.UtcNow,
                        Username = PermissionHelper.CurrentUserName
                    });
                }

                // This runs after the try/catch, so a failing job is still pushed to its next slot
                // rather than retried on every pass.
                work.NextRunDateTime = CalculateNextRunDateFor(work);
                result += Update(work);

                return result;
            }

            /// <summary>
            /// Returns the smallest NextRunDateTime among active, non-manual rows inside their
            /// window. The LastRun argument is not used in the query.
            /// </summary>
            public static DateTime? GetNextRun(DateTime? LastRun)
            {
                using (var linq = NewDataContext)
                {
                    var nextWork = from sw in linq.tw_SystemWorks
                                   where sw.Active == true
                                   where sw.Manual == false
                                   where sw.StartDateTime == null || sw.StartDateTime < DateTime.Now
                                   where sw.EndDateTime == null || sw.EndDateTime > DateTime.Now
                                   orderby sw.NextRunDateTime ascending
                                   select sw.NextRunDateTime;

                    return nextWork.FirstOrDefault();
                }
            }

            /// <summary>
            /// An unnamed Mutex only coordinates threads in this process. It is thread-affine, so
            /// it must be released on the thread that acquired it, as both of its users do.
            /// </summary>
            static System.Threading.Mutex mut = new System.Threading.Mutex();
            /// <summary>
            /// Fills in NextRunDateTime when an edit does not supply it. The stored row is loaded,
            /// or a new object is used if none exists, and the changes are applied to it in memory.
            /// CalculateNextRunDateFor then computes the value, which is written into Changes
            /// before the generic update runs. If the stored next run is still in the future, that
            /// value is kept unchanged.
            /// </summary>
            public static ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                DateTime? nextRun = Changes.GetValueOr<DateTime?>("NextRunDateTime", null);

                if (!nextRun.HasValue)
                {
                    SystemWork sw = Get(PrimaryKeyID);

                    if (sw == null)
                        sw = new SystemWork();

                    sw.ApplyDictionary(Changes);

                    Changes["NextRunDateTime"] = CalculateNextRunDateFor(sw);
                }

                return GalsanexCrudApplicationLogic<SystemWork, tw_SystemWork, Full, System.Guid, App>.Update(PrimaryKeyID, Changes);
                
            }
            /// <summary>
            /// A thread created this way is a foreground thread by default. Because the entry point
            /// loops forever, it keeps the process alive.
            /// </summary>
            public static void StartSystemWorkThread()
            {
                var thread = new System.Threading.Thread(new System.Threading.ThreadStart(SystemWorkEntryPoint));
                thread.Start();
            }

            /// <summary>
            /// Waits at most one second for the shared mutex. If the timed loop is mid-batch, this
            /// returns a message instead of running. When it does get the mutex, it runs every row
            /// returned by Search, without the active, manual, window or due checks.
            /// </summary>
            public static ValidationResultCollection SystemWorkManualRun()
            {
                var result = ValidationResultCollection.Success;

                if (mut.WaitOne(1000))
                {
                    try
                    {
                        var parked = App.Search();
                        if (parked != null)
                        {
                            foreach (var obj in parked)
                            {
                                result += RunTask(obj, null);
                            }
                        }
                    }
                    finally
                    {
                        mut.ReleaseMutex();
                    }
                }
                else result.AddResult("", "System Work is already running");


                return result;

            }
            /// <summary>
            /// The loop body holds the mutex while it runs a batch, then releases it and sleeps 10
            /// * 60 * 1000 ms, which is ten minutes. The outer catch ends the thread quietly if
            /// anything escapes the inner handling.
            /// </summary>
            public static void SystemWorkEntryPoint()
            {
                try
                {
                    while (true)
                    {
                             mut.WaitOne();
                         try
                         {
                             // No jobs run when the environment is "Dev" or "QA", or when the
                             // IsTestingSite client setting is true. The loop still takes the
                             // mutex and sleeps as usual.
                             if (Environments.EnvironmentsConfig.Environment != "Dev"
                                  && Environments.EnvironmentsConfig.Environment != "QA"
                                  && ClientSettingBase<bool, Platform.Application.ClientSettings.IsTestingSite>.GetValue() != true)
                             {
                                 var parked = App.Search();

                                 if (parked != null)
                                 {
                                     foreach (var obj in parked)
                                     {
                                         // A fresh result is used for each row, so a failure is
                                         // logged only for the row that produced it.
                                         var result = ValidationResultCollection.Success;
                                         // Like RunTasks, this loop checks Active, Manual, the
                                         // start/end window and NextRunDateTime before a job runs.
                                         if (obj.Active && !obj.Manual
                                             && (obj.StartDateTime == null || obj.StartDateTime < DateTime.UtcNow)
                                             && (obj.EndDateTime == null || obj.EndDateTime > DateTime.UtcNow)
                                             && (obj.NextRunDateTime == null || obj.NextRunDateTime < DateTime.UtcNow))
                                         {
                                             result += RunTask(obj, null);
                                         }
                                         if (!result.WasSuccessful)
                                         {

                                             SystemLog.App.LogResults("Error While running System Work", result);

                                         }
                                     }
                                 }
                             }
                         }
                         catch (Exception e)
                         {
                             // If writing to the system log itself throws, both the original error
                             // and the logging error go to the trace output. This keeps the mutex
                             // release below reachable.
                             try
                             {
                                 SystemLog.App.Insert(new SystemLog
                                 {
                                     SystemLogID = System.Guid.NewGuid(),
                                     Message = e.Message,
                                     StackTrace = e.StackTrace,
                                     Occurred = System.DateTime.UtcNow,
                                     Username = PermissionHelper.CurrentUserName
                                 });
                             }
                             catch (Exception logError)
                             {
                                 System.Diagnostics.Trace.TraceError(e.ToString());
                                 System.Diagnostics.Trace.TraceError(logError.ToString());
                             }
                         }



                        mut.ReleaseMutex();


                        System.Threading.Thread.Sleep(10 * 60 * 1000);
                    }
                }
                catch
                {

                }
            }
            
            /// <summary>
            /// Moves forward from the stored next run, or from now if it is null, by whole
            /// intervals until it passes the current time. Example for Hourly: a stored 10:00 with
            /// now at 13:30 steps through 11:00, 12:00 and 13:00 to 14:00, which is returned. A
            /// null stored value gives now plus one hour. A stored time already in the future is
            /// returned unchanged.
            /// </summary>
            public static DateTime? CalculateNextRunDateFor(SystemWork work)
            {
                var current = DateTime.UtcNow;
                var start = work.NextRunDateTime ?? current;
                var intervalType = work.RunIntervalType;

                while (current >= start)
                {
                    if (intervalType == "Hourly")
                    {
                        start = start.AddHours(1);
                    }
                    else if(intervalType == "Daily")
                    {
                        start = start.AddDays(1);
                    }
                    else if(intervalType == "Weekly")
                    {
                        start = start.AddDays(7);
                    }
                    else if(intervalType == "Monthly")
                    {
                        // AddMonths clamps to the month's last day, so a run on January 31 moves
                        // to the end of February. Later steps then start from that earlier day of
                        // the month.
                        start = start.AddMonths(1);
                    }
                    else if (intervalType == "Every Six Hours")
                    {
                        start = start.AddHours(6);
                    }
                    else if (intervalType == "Every Twelve Hours")
                    {
                        start = start.AddHours(12);
                    }
                    else
                    {
                        // An unrecognised or null interval type ends the loop with null, so the
                        // row has no next run.
                        return null;
                    }
                }

                return start;
            }

        }




        // Declare optional models


        public class SystemFilters
        {

        }


        [System.Xml.Serialization.XmlType("SystemWorkFull", Namespace = "https://www.vendor.example/schemas/SystemWorkFull")]
        public class Full : SystemWork, Galsanex.Common.Lib.Application.IExtend<SystemWork, SystemWork.Full>
        {
			/// <summary>
			/// Parameterless constructor for serialization and the generic CRUD layer.
			/// </summary>
			public Full(){}

            /// <summary>
            /// Copies values from an arbitrary object into this model through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

    	    public Full(object[] args)
    	    {
        		ApplicationCommon.Apply(this, args);
    	    }
        }

        public class SystemWorkPickList : PickList
        {
            /// <summary>
            /// Builds pick-list entries labelled with TaskMethod, each valued by its SystemWorkID
            /// string, sorted by TaskMethod by default. When the key is a ParameterDictionary with
            /// a non-null "SystemWorkID", the search is narrowed to that id.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> Ret = new List<PickListItem>();

                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, @"TaskMethod");

                PagedResult<SystemWork.Full> Results = null;

                bool continueSearch = true;
                var Params = key as ParameterDictionary ?? new ParameterDictionary();
                if (Params != null)
                {
                }
                if (Params != null && Params.ContainsKey("SystemWorkID"))
                {
                    object _value = Params["SystemWorkID"];

                    if (_value != null)
                        qm.AddSearch("SystemWorkID", _value.ToString());
                }


                if (continueSearch)
                    Results = SystemWork.App.Search(qm);

                // An empty search yields one placeholder entry with a null value, not an empty
                // list.
                if (Results == null || Results.TotalRecords == 0)
                    return new List<PickListItem> {
                        new PickListItem("None to display", null) 
                    };

  
                foreach (var item in Results)
                {
                    Ret.Add(new PickListItem(Convert.ToString(item.TaskMethod), Convert.ToString(item.SystemWorkID)));
				}

                return Ret;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(SystemWork);
                }
                // The setter ignores assignments, so OperatingOnType always reports SystemWork.
                set
                {
                }
            }

            /// <summary>
            /// Names the view type used to look up items behind this pick list.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.SystemWorkView);
                }
            }
        }
        
    }
}
