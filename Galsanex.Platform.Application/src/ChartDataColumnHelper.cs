/*
 * Collects chart data-column methods from the subclasses of ChartDataColumnGroupBase and computes
 * their values from lead data. Reflection finds public static methods marked with
 * ChartDataColumnMethod and caches them, so GetTitle and ExecuteSingleForRange look columns up by
 * ID. Column methods can build their results with GetSimpleForStatus, which filters status-log
 * entries by a ChartDateRange, or GetFromLeadEnrollmentConfig, which expands configured
 * per-program counts into values. Both read whole tables through GetData, which holds them in
 * shared static lists and reloads them once they are more than a minute old.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application {
    public class ChartDataColumnHelper {
        /// <summary>
        /// Filled on the first GetAllDataColumns call and never rebuilt after that.
        /// </summary>
        private static List<ChartDataColumnMethod> _cache_methods = null;

        public static List<ChartDataColumnMethod> GetAllDataColumns() {
            if (_cache_methods == null) {
                // Only types whose direct base is ChartDataColumnGroupBase are picked up, and each
                // is created through its parameterless constructor just so its Title can be read.
                var groups = Assembly.GetAssembly(typeof(ChartDataColumnHelper)).GetTypes().Where(x => x.BaseType == typeof(ChartDataColumnGroupBase)).Select(x => Activator.CreateInstance(x) as ChartDataColumnGroupBase).ToList();

                var ret = new List<ChartDataColumnMethod>();
                // Groups are ordered by Title, and methods within a group keep the order
                // reflection returns; the attribute's Order property is not used here.
                foreach (var group in groups.OrderBy(x => x.Title)) {
                    MethodInfo[] mis = group.GetType().GetMethods(BindingFlags.Static | BindingFlags.Public);
                    foreach (MethodInfo mi in mis) {
                        ChartDataColumnMethod attr = mi.GetCustomAttribute<ChartDataColumnMethod>();
                        if (attr != null) {
                            // The attribute object carries its own MethodInfo, so the returned
                            // list alone is enough to invoke a column.
                            attr.Method = mi;

                            ret.Add(attr);
                        }
                    }
                }

                _cache_methods = ret;
            }

            return _cache_methods;
        }

        public static string GetTitle(string DataColumnID) {
            var methods = GetAllDataColumns();
            // Returns null when no column has the given ID.
            var method = methods.Where(x => x.ID == DataColumnID).Select(x => x.Title).FirstOrDefault();
            return method;
        }

        public static ChartDataColumnValueResult ExecuteSingleForRange(string DataColumnID, ChartDateRange Range) {
            var methods = GetAllDataColumns();
            var method = methods.Where(x => x.ID == DataColumnID).FirstOrDefault();
            // The column method is invoked statically with the range as its single argument, and
            // because of the `as` cast a return value of another type comes back as null.
            return method.Method.Invoke(null, new object[] { Range }) as ChartDataColumnValueResult;
        }

        private static List<tw_Lead> _cache_leads = null;
        private static List<tw_LeadStatusLog> _cache_logs = null;
        private static List<tw_ProgramGroupJoinProgram> _cache_pg_joins = null;
        private static List<tw_LeadEnrollmentConfiguration> _cache_lec = null;
        private static List<tw_LeadEnrollmentConfigurationJoinProgram> _cache_lec_join_prog = null;

        private static object _caches_lock = new object();
        private static DateTime? _caches_last = null;
        /// <summary>
        /// Each output receives the shared cached list itself, so every caller reads the same
        /// instances.
        /// </summary>
        public static void GetData(out List<tw_Lead> Leads, out List<tw_LeadStatusLog> Logs, out List<tw_ProgramGroupJoinProgram> ProgramGroupJoins, out List<tw_LeadEnrollmentConfiguration> LeadEnrollmentConfiguration, out List<tw_LeadEnrollmentConfigurationJoinProgram> LeadEnrollmentConfigurationJoinProgram) {
            lock (_caches_lock) {
                // Reloads when nothing is cached yet or more than one minute has passed; a call 50
                // seconds after a load reuses the lists, while a call 61 seconds after reloads all
                // five tables.
                if (!_caches_last.HasValue || (DateTime.UtcNow - _caches_last.Value).TotalMinutes > 1) {
                    using (PlatformDataContext dataContext = new PlatformDataContext(Connection.GetConnectionString())) {
                        _cache_leads = dataContext.tw_Leads.ToList();
                        _cache_logs = dataContext.tw_LeadStatusLogs.ToList();
                        _cache_pg_joins = dataContext.tw_ProgramGroupJoinPrograms.ToList();
                        _cache_lec = dataContext.tw_LeadEnrollmentConfigurations.ToList();
                        _cache_lec_join_prog = dataContext.tw_LeadEnrollmentConfigurationJoinPrograms.ToList();
                        // The timestamp is set only after all five lists load, so a failed load is
                        // retried on the next call.
                        _caches_last = DateTime.UtcNow;
                    }
                }
            }

            Leads = _cache_leads;
            Logs = _cache_logs;
            ProgramGroupJoins = _cache_pg_joins;
            LeadEnrollmentConfiguration = _cache_lec;
            LeadEnrollmentConfigurationJoinProgram = _cache_lec_join_prog;
        }

        public static ChartDataColumnValueResult GetSimpleForStatus(Guid LeadStatusID, bool? Reenrollment, ChartDateRange Range) {
            return GetSimpleForStatus(LeadStatusID, Reenrollment, Range, null);
        }

        public static ChartDataColumnValueResult GetSimpleForStatus(Guid LeadStatusID, bool? Reenrollment, ChartDateRange Range, Func<tw_Lead, bool> LeadsWhereClause) {
            List<tw_Lead> leads;
            List<tw_LeadStatusLog> logs;
            List<tw_ProgramGroupJoinProgram> joins;
            List<tw_LeadEnrollmentConfiguration> config;
            List<tw_LeadEnrollmentConfigurationJoinProgram> program;
            GetData(out leads, out logs, out joins, out config, out program);

            // The optional predicate narrows the leads before the join, so log entries for
            // excluded leads fall away.
            if (LeadsWhereClause != null) {
                leads = leads.Where(LeadsWhereClause).ToList();
            }

            // Yields one row per matching status-log entry, so a lead logged into the same status
            // twice counts twice. A null Reenrollment or SuperTermID means that filter is skipped,
            // and the program group is the join row with the lowest Order for the lead's program,
            // or the empty Guid if there is none.
            var q = (from ls in logs
                     join l in leads on ls.LeadID equals l.LeadID
                     where ls.LeadStatusID == LeadStatusID && (!Reenrollment.HasValue || l.IsReenrollment == Reenrollment) && (!Range.SuperTermID.HasValue || l.SuperTermID == Range.SuperTermID)
                     select new { ls, l }).Select(x => new { x.l.LeadID, x.ls.BeginDate, x.l.ProgramID, ProgramGroupID = joins.Where(j => j.ProgramID == x.l.ProgramID).OrderBy(j => j.Order).Select(j => j.ProgramGroupID).FirstOrDefault() });

            // "Overall" applies no date filter.
            if (Range.SelectionType == "Overall") {

            } else if (Range.SelectionType == "As Of") {
                if (Range.AsOfDate != null) {
                    q = q.Where(x => x.BeginDate <= Range.AsOfDate.ToDateTimeNullable());
                }
            } else if (Range.SelectionType == "Since") {
                if (Range.SinceDate != null) {
                    q = q.Where(x => x.BeginDate >= Range.SinceDate.ToDateTimeNullable());
                }
            } else if (Range.SelectionType == "Date Difference") {
                // The cutoff is the client's current time moved back by days, then months, then
                // years; with DiffMonths 1 and the others unset, only entries that began at least
                // one month ago are kept.
                var dt = ClientSettings.ClientSettingsHelper.ClientNow();
                dt = dt.AddDays(-Range.DiffDays.GetValueOrDefault());
                dt = dt.AddMonths(-Range.DiffMonths.GetValueOrDefault());
                dt = dt.AddYears(-Range.DiffYears.GetValueOrDefault());
                q = q.Where(x => x.BeginDate <= dt);
            } else if (Range.SelectionType == "Range") {
                if (Range.BeginDate != null && Range.EndDate != null) {
                    // An unrecognised SelectionMode applies no filter.
                    if (Range.SelectionMode == "Went Into Status") q = q.Where(x => x.BeginDate >= Range.BeginDate.ToDateTimeNullable() && x.BeginDate <= Range.EndDate.ToDateTimeNullable());
                    else if (Range.SelectionMode == "Left Status") q = q.Where(x => { var left = logs.Where(s => s.LeadID == x.LeadID && s.LeadStatusID != LeadStatusID && s.BeginDate > x.BeginDate).OrderBy(s => s.BeginDate).Select(s => s.BeginDate).FirstOrDefault(); return left >= Range.BeginDate.ToDateTimeNullable() && left <= Range.EndDate.ToDateTimeNullable(); });
                    else if (Range.SelectionMode == "In Status During") q = q.Where(x => x.BeginDate < Range.EndDate.ToDateTimeNullable() && logs.Where(s => s.LeadID == x.LeadID && s.LeadStatusID != LeadStatusID && s.BeginDate > x.BeginDate && s.BeginDate < Range.EndDate.ToDateTimeNullable()).Count() == 0);
                    else if (Range.SelectionMode == "Not In Status During") q = q.Where(x => x.BeginDate < Range.BeginDate.ToDateTimeNullable() || x.BeginDate > Range.EndDate.ToDateTimeNullable());
                }
            } else throw new Exception("Unknown SelectionType! (" + Range.SelectionType + ")");

            // The query is deferred, so all of the filters above run here in memory over the
            // cached lists.
            var ret = new ChartDataColumnValueResult() {
                Values = q.Select(x => new ChartDataColumnValue() {
                    LeadID = x.LeadID,
                    ProgramID = x.ProgramID,
                    ProgramGroupID = x.ProgramGroupID
                }).ToList()
            };

            return ret;
        }

        public static ChartDataColumnValueResult GetFromLeadEnrollmentConfig(
            ChartDateRange Range,
            Func<tw_LeadEnrollmentConfigurationJoinProgram, tw_LeadEnrollmentConfiguration, int> SelectionFunction
            ) {
            return GetFromLeadEnrollmentConfig(Range, SelectionFunction, null);
        }
        public static ChartDataColumnValueResult GetFromLeadEnrollmentConfig(
            ChartDateRange Range, 
            Func<tw_LeadEnrollmentConfigurationJoinProgram, tw_LeadEnrollmentConfiguration, int> SelectionFunction,
            Func<tw_LeadEnrollmentConfigurationJoinProgram, tw_LeadEnrollmentConfiguration, int> LowerLimitSelectionFunction
            ) {
            List<tw_Lead> leads;
            List<tw_LeadStatusLog> logs;
            List<tw_ProgramGroupJoinProgram> joins;
            List<tw_LeadEnrollmentConfiguration> configs;
            List<tw_LeadEnrollmentConfigurationJoinProgram> progs;
            GetData(out leads, out logs, out joins, out configs, out progs);

            var ret = new ChartDataColumnValueResult() {
                Values = new List<ChartDataColumnValue>()
            };

            // With no super term, or no configuration for it, the result has an empty Values list
            // rather than null.
            if (!Range.SuperTermID.HasValue) return ret;

            var values = new List<ChartDataColumnValue>();
            // Only the first configuration for the super term is used.
            tw_LeadEnrollmentConfiguration config = configs.Where(x => x.SuperTermID == Range.SuperTermID).FirstOrDefault();
            if (config == null) return ret;

            var q = progs.Where(x => x.LeadEnrollmentConfigurationID == config.LeadEnrollmentConfigurationID);

            foreach (var prog in q) {
                // The selector's number becomes the count of values emitted for this program; zero
                // or a negative number emits none.
                int valueAmount = SelectionFunction.Invoke(prog, config);

                if (LowerLimitSelectionFunction != null) {
                    var lower = LowerLimitSelectionFunction.Invoke(prog, config);
                    // The lower-limit selector caps the count: a selection of 5 with a lower limit
                    // of 3 emits 3 values.
                    if (lower < valueAmount) valueAmount = lower;
                }

                Guid PGID = joins.Where(x => x.ProgramID == prog.ProgramID).OrderBy(x => x.Order).Select(x => x.ProgramGroupID).FirstOrDefault();

                for (int i = 0; i < valueAmount; i++) {
                    // These values carry no LeadID, so it stays the empty Guid.
                    values.Add(new ChartDataColumnValue() {
                        ProgramID = prog.ProgramID,
                        ProgramGroupID = PGID
                    });
                }
            }

            ret.Values = values;
            return ret;
        }
    }
}
