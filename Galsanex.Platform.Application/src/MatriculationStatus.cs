/*
 * Maps the tw_MatriculationStatus table to an entity that describes an enrollment state, with
 * flags for graduated, withdrawn, attendance inclusion, default and active. App adds lookups by
 * default flag, title and unique code. It also has get-or-create helpers that insert the DEFERRED
 * and GRADUATED rows the first time they are requested. CascadingDelete runs before a status is
 * deleted: unconfirmed, it counts the admission details that use the status and asks for
 * confirmation, and confirmed, it deletes them inside a read-committed transaction scope. Full is
 * the extended form that searches return, and the pick list offers the statuses by title.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    [OrderedTrait]
    [HasDefaultTrait]
    [MatriculationStatus.CascadingDelete]
    public class MatriculationStatus : GalsanexPlatformObject<MatriculationStatus, tw_MatriculationStatus>
    {
        #region Fields

        /// <summary>
        /// New records get a fresh GUID key, and the field is hidden and disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Matriculation Status"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid MatriculationStatusID { get; set; }

        [IsRequired]
        [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(50), NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// Code that the App lookups match against, with the App constants holding the known
        /// values.
        /// </summary>
        [IsRequired]
        [NiceName("Unique Code"), Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(50), NewValue("")]
        public string UniqueCode { get; set; }

        [IsRequired]
        [NiceName("Graduated"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Graduated { get; set; }

        [IsRequired]
        [NiceName("Withdrawn"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Withdrawn { get; set; }

        /// <summary>
        /// New statuses count toward attendance by default, while the DEFERRED and GRADUATED rows
        /// created by App turn it off.
        /// </summary>
        [IsRequired]
        [NiceName("Include In Attendance"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IncludeInAttendance { get; set; }

        /// <summary>
        /// Marks the row that GetDefault returns, and if several rows carry it the query returns
        /// the first one the database yields.
        /// </summary>
        [IsRequired]
        [NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Default { get; set; }

        [IsRequired]
        [NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
        public int Order { get; set; }


        [IsRequired]
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified both start at the current time, while the nullable By fields have
        /// no default.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion Fields

        public MatriculationStatus() { }
        public MatriculationStatus(tw_MatriculationStatus obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a query run for up to ten hours.
            var ctx = new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
            return ctx;
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext and its connection string, and
        /// each App query disposes the context it receives.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new MatriculationStatus().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Always throws, so any caller that needs a system class id fails for this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type MatriculationStatus does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "MatriculationStatus";
            }
        }

        /// <summary>
        /// Each lookup opens its own context and returns null when no row matches.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<MatriculationStatus, tw_MatriculationStatus, MatriculationStatus.Full, Guid, App>
        {
            /// <summary>
            /// Unique codes of the standard statuses, of which the methods here use only DEFERRED,
            /// GRADUATED and WITHDRAWN.
            /// </summary>
            public const string CurrentlyMatriculated = "CURRENT";
            public const string Expelled = "EXPELLED";
            public const string LeaveOfAbsence = "LEAVE";
            public const string Deferred = "DEFERRED";
            public const string Withdrawn = "WITHDRAWN";
            public const string OnExchange = "EXCHANGE";
            public const string Graduated = "GRADUATED";
            /// <summary>
            /// Returns the first row with Default set, or null when no row is marked.
            /// </summary>
            public static MatriculationStatus GetDefault()
            {
                using (var ctx = NewDataContext)
                {
                    var qry = ctx.tw_MatriculationStatus.Where(a => a.Default).Select(a => new MatriculationStatus(a));
                    return qry.FirstOrDefault();
                }
            }

            /// <summary>
            /// Looks the row up only by the WITHDRAWN code and never creates it.
            /// </summary>
            public static MatriculationStatus GetWithdrawnStatus()
            {
                using (var ctx = NewDataContext)
                {
                    var qry = ctx.tw_MatriculationStatus.Where(a => a.UniqueCode == Withdrawn).Select(a => new MatriculationStatus(a));
                    return qry.FirstOrDefault();
                }
            }

            /// <summary>
            /// When no DEFERRED row exists, one is built from the New() defaults and saved with
            /// Update before it is returned, so later calls find the stored row.
            /// </summary>
            public static MatriculationStatus GetOrCreateDeferred()
            {
                using (var ctx = NewDataContext)
                {
                    var qry = ctx.tw_MatriculationStatus.Where(a => a.UniqueCode == Deferred).Select(a => new MatriculationStatus(a));
                    var found = qry.FirstOrDefault();
                    if (found == null)
                    {
                        found = New();
                        // Every flag is set explicitly.
                        found.Withdrawn = true;
                        found.Graduated = false;
                        found.Title = "Deferred";
                        found.UniqueCode = Deferred;
                        found.IncludeInAttendance = false;
                        found.Active = true;
                        Update(found);
                    }
                    return found;
                }
            }

            /// <summary>
            /// Creates the GRADUATED row on first use.
            /// </summary>
            public static MatriculationStatus GetOrCreateGraduated()
            {
                using (var ctx = NewDataContext)
                {
                    // Follows the same pattern as GetOrCreateDeferred, but the new row has
                    // Graduated set and Withdrawn cleared.
                    var qry = ctx.tw_MatriculationStatus.Where(a => a.UniqueCode == Graduated).Select(a => new MatriculationStatus(a));
                    var found = qry.FirstOrDefault();
                    if (found == null)
                    {
                        found = New();
                        found.Withdrawn = false;
                        found.Graduated = true;
                        found.Title = "Graduated";
                        found.UniqueCode = Graduated;
                        found.IncludeInAttendance = false;
                        found.Active = true;
                        Update(found);
                    }
                    return found;
                }
            }

            /// <summary>
            /// Matches the title exactly and returns the first row when titles repeat.
            /// </summary>
            public static MatriculationStatus Get(string Title)
            {
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_MatriculationStatus.Where(x => x.Title == Title)
                              .Select(x => new MatriculationStatus(x))
                              .FirstOrDefault();
                }
            }

            public static MatriculationStatus GetByUniqueCode(string UniqueCode)
            {
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_MatriculationStatus.Where(x => x.UniqueCode == UniqueCode)
                              .Select(x => new MatriculationStatus(x))
                              .FirstOrDefault();
                }
            }
        }

        public class SystemFilters
        {
        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Input that is not a MatriculationStatus passes with success and adds no
            /// confirmation.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var v_results = ValidationResultCollection.Success;
                var to = to_delete as MatriculationStatus;
                if (to == null) return v_results;

                // Deletes of dependent admission details share this read-committed scope, which is
                // completed only when the results are still successful.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var message = "";
                    var count = 0;

                    var under_status = AdmissionDetail.App.GetByMatriculationStatusID(to.MatriculationStatusID, null);
                    // A null TotalRecords is treated as zero, so the confirmation branch and the
                    // delete branch are both skipped.
                    if (under_status != null && (under_status.TotalRecords ?? 0) > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var d in under_status)
                            {
                                // Each admission detail is deleted with confirmation already
                                // given, and the first failure returns at once, leaving the scope
                                // uncompleted.
                                v_results += AdmissionDetail.App.Delete(d.AdmissionDetailID, true);
                                if (!v_results.WasSuccessful) return v_results;
                            }
                        }
                        else
                        {
                            // Unconfirmed, nothing is deleted and the count feeds the prompt. For
                            // example, 3 records give "<b>3</b> Admission Details will also be
                            // deleted.<br/>".
                            count = under_status.TotalRecords ?? 0;
                            if (count > 0) message += string.Format("<b>{0}</b> Admission Details will also be deleted.<br/>", count);
                        }
                    }

                    // The Confirmation-level result carries the delete question with the counted
                    // message appended, and it is added only when a count was reported.
                    if (string.IsNullOrEmpty(message) == false && v_results.WasSuccessful) v_results.AddResult(new ValidationResult
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + message
                    });

                    if (v_results.WasSuccessful) scope.Complete();

                    return v_results;
                }
            }
        }

        #region Extended Classes

        /// <summary>
        /// Extended type that App.Search returns, whose constructors copy values from another
        /// object or from an argument array through ApplicationCommon.Apply.
        /// </summary>
        [System.Xml.Serialization.XmlType("MatriculationStatusFull", Namespace = "https://schemas.example/schemas/MatriculationStatusFull")]
        public class Full : MatriculationStatus, IExtend<MatriculationStatus, Full>
        {
            public Full() : base() { }
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }

        #endregion Extended Classes

        public class MatriculationStatusPickList : PickList
        {
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                var record_list = new System.Collections.Generic.List<PickListItem>();
                // Without a modifier of its own, the search is sorted by Title.
                var query_mods = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> paged = null;

                bool haveKey = true;

                if (haveKey)
                    paged = App.Search(query_mods);

                // An empty search yields a single "None to display" item rather than an empty
                // list.
                if (paged == null || paged.TotalRecords == 0)
                {
                    return new System.Collections.Generic.List<PickListItem>() { new PickListItem("None to display") };
                }
                else
                {
                    // Each item shows the title and carries the status ID as its string value.
                    foreach (var item in paged)
                        record_list.Add(new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.MatriculationStatusID)));
                }

                return record_list;
            }

            /// <summary>
            /// The setter ignores assignments, so the type always reads as MatriculationStatus.
            /// </summary>
            public override Type OperatingOnType { get => typeof(MatriculationStatus); set { } }
            public override Type FinderType => typeof(Galsanex.Platform.Application.Views.MatriculationStatusView);
        }
    }
}
