/*
 * Defines the assessment period type record, stored in tw_AssessmentPeriodType, whose field
 * attributes drive defaults, display, search and sorting. Static code in the nested classes gets
 * its database access from NewDataContext, which opens a new PlatformDataContext. App finds the
 * type used by a given assessment period. CascadingDelete blocks deletion while assessment periods
 * reference the type, unless the delete is confirmed, in which case it deletes those periods
 * inside a read-committed transaction. The pick list offers types by title, leaves out types
 * already used in a given term, and keeps the currently selected type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Lib.Validation;

    [CascadingDelete]
    [OrderedTrait]
    public class AssessmentPeriodType : GalsanexPlatformObject<AssessmentPeriodType, tw_AssessmentPeriodType>
    {
        // primary key field
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Assessment Period Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid AssessmentPeriodTypeID { get; set; }

        // data fields
        [IsRequired]
        [NiceName("Title")]
        [NewValue("")]
        [StringLength(100)]
        [Searchable]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public string Title { get; set; }
        [IsRequired]
        [NiceName("Order")]
        [Searchable]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int Order { get; set; }
        /// <summary>
        /// BoolDisplay renders true and false as styled markup, with "unknown" for any other state;
        /// new records start as active.
        /// </summary>
        [NiceName("Active")]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Boolean Active { get; set; }
        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled, so
        /// they are shown but not edited.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Datetime)]
        [NewValue(NewValue.SpecialValue.Now)]
        [Sortable]
        [Disabled]
        [DataField]
        [DoNotEncode]
        public DateTime Created { get; set; }
        [NiceName("Created By")]
        [Sortable]
        [Disabled]
        [DataField]
        [DoNotEncode]
        public Guid? CreatedBy { get; set; }
        [IsRequired]
        [NiceName("Modified")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Datetime)]
        [NewValue(NewValue.SpecialValue.Now)]
        [Sortable]
        [Disabled]
        [DataField]
        [DoNotEncode]
        public DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable]
        [Disabled]
        [DataField]
        [DoNotEncode]
        public Guid? ModifiedBy { get; set; }
        /// <summary>
        /// The pick list below appends this value in parentheses after the title when it is not
        /// empty.
        /// </summary>
        [NiceName("Abbreviation")]
        [NewValue("")]
        [StringLength(100)]
        [Searchable]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public string Abbreviation { get; set; }

        public AssessmentPeriodType() : base() { }
        public AssessmentPeriodType(tw_AssessmentPeriodType obj) : base(obj) { }

        /// <summary>
        /// Every call returns a new context with a command timeout of 36000 seconds (ten hours),
        /// and the caller must dispose it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// A throwaway instance is built so static code can reach the instance GetDataContext and
        /// its connection string. Each get returns a new context, which is why
        /// GetByAssessmentPeriodID wraps it in using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new AssessmentPeriodType().GetDataContext() as PlatformDataContext;
            }
        }

        #region App

        public class App : GalsanexCrudApplicationLogic<AssessmentPeriodType, tw_AssessmentPeriodType, Full, Guid, App>
        {
            /// <summary>
            /// Joins types to periods on AssessmentPeriodTypeID and filters on the given period ID,
            /// returning the first matching type or null when no such period exists.
            /// </summary>
            public static AssessmentPeriodType GetByAssessmentPeriodID(Guid AssessmentPeriodID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var q = from a in ctx.tw_AssessmentPeriodTypes
                            join p in ctx.tw_AssessmentPeriods on a.AssessmentPeriodTypeID equals p.AssessmentPeriodTypeID
                            where p.AssessmentPeriodID == AssessmentPeriodID
                            select new AssessmentPeriodType(a);

                    return q.FirstOrDefault();
                }
            }
        }

        #endregion

        #region CascadingDelete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection v = ValidationResultCollection.Success;

                AssessmentPeriodType t = to_delete as AssessmentPeriodType;
                // Objects that are not an AssessmentPeriodType pass with the initial success
                // result and leave the delete unaffected.
                if (t == null) return v;

                // The scope is completed only when v is successful, so period deletions made here
                // are rolled back if any step fails.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string impactedAssessmentPeriods = "";
                    int numResultsFound = 0;
                    var res = AssessmentPeriod.App.GetByAssessmentPeriodTypeID(t.AssessmentPeriodTypeID, null);

                    // A null TotalRecords counts as zero, so the type is treated as unused.
                    if (res != null && res.TotalRecords.GetValueOrDefault() > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var g in res)
                            {
                                // Each period's deletion result is merged into v, and
                                // v.WasSuccessful later decides whether the transaction commits.
                                v += GalsanexCrudApplicationLogic<AssessmentPeriod, tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.Delete(g.AssessmentPeriodID, true);
                            }
                        }
                        else
                        {
                            // For example, with 3 referencing periods and no confirmation, v gets
                            // the exception "Cannot delete because 3 Assessment Periods are using
                            // this Assessment Period Type."
                            numResultsFound = res.TotalRecords.GetValueOrDefault();
                            if (numResultsFound > 0)
                                v += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Assessment Periods are using this Assessment Period Type.", res.TotalRecords));
                        }
                    }

                    if (!string.IsNullOrEmpty(impactedAssessmentPeriods) && v.WasSuccessful)
                        v.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + impactedAssessmentPeriods });

                    if (v.WasSuccessful)
                        scope.Complete();

                    return v;
                }
            }
        }

        #endregion

        #region Full

        [System.Xml.Serialization.XmlType("AssessmentPeriodTypeFull", Namespace = "https://www.schemas-vendor.example/schemas/AssessmentPeriodTypeFull")]
        public class Full : AssessmentPeriodType, IExtend<AssessmentPeriodType, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
        }
        #endregion

        #region SystemFilters

        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        #endregion

        /// <summary>
        /// Throws on every call, so any code that asks this type for its system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type AssessmentPeriodType does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "AssessmentPeriodType";
            }
        }

        #region AssessmentPeriodTypePickList
        public class AssessmentPeriodTypePickList : PickList
        {
            /// <summary>
            /// key may be a ParameterDictionary carrying TermID and AssessmentPeriodTypeID. Any
            /// other key, including null, is replaced by an empty dictionary, and all types are
            /// listed.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var r = new List<PickListItem>();

                // Asks for default sorting on Title, so the search returns types ordered by title
                // unless the modifier says otherwise.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
                List<AssessmentPeriodType.Full> rs = null;
                Boolean all = true;
                ParameterDictionary keys = key as ParameterDictionary ?? new ParameterDictionary();

                // When TermID is given, types already used by that term's periods go into
                // excludes, so they are not offered again for the same term.
                Guid? TermID = keys.GetValueOr<Guid?>("TermID", null);
                List<AssessmentPeriod.Full> existing = new List<AssessmentPeriod.Full>();
                List<Guid> excludes = new List<Guid>();
                if (TermID.HasValue)
                {
                    existing = Galsanex.Platform.Application.AssessmentPeriod.App.GetByTermID(TermID.Value, null).PagedData;
                    excludes = existing.Select(x => x.AssessmentPeriodTypeID).Distinct().ToList();
                }

                // all is always true, so the full search always runs and rs is set before it is
                // filtered.
                if (all)
                    rs = Galsanex.Platform.Application.AssessmentPeriodType.App.Search(qm).PagedData;

                rs = rs.Where(x => !excludes.Contains(x.AssessmentPeriodTypeID)).ToList();

                // An empty result gives a single placeholder item whose value is null.
                if (rs == null || rs.Count == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    Guid AssessmentPeriodTypeID = new Guid();
                    // Guid.Parse throws when the supplied value is not a GUID string.
                    if (keys != null && keys.ContainsKey("AssessmentPeriodTypeID")) { var o = keys["AssessmentPeriodTypeID"]; if (o != null) AssessmentPeriodTypeID = Guid.Parse(o.ToString()); }
                    if (AssessmentPeriodTypeID != Guid.Empty)
                    {
                        AssessmentPeriodType.Full item = GalsanexCrudApplicationLogic<AssessmentPeriodType, tw_AssessmentPeriodType, AssessmentPeriodType.Full, Guid, AssessmentPeriodType.App>.GetFull(AssessmentPeriodTypeID);
                        // The current selection is appended after the title-sorted items even if
                        // excludes removed it, so a period being edited still lists its own type.
                        if (item != null && !rs.Contains(item)) rs.Add(item);
                    }

                    foreach (var ut in rs)
                    {
                        // For example, Title "Quarter 1" with Abbreviation "Q1" shows as "Quarter
                        // 1 (Q1)", and the item's value is the type's GUID as a string.
                        string extra = string.IsNullOrEmpty(ut.Abbreviation) ? "" : string.Format(" ({0})", ut.Abbreviation);
                        r.Add(new PickListItem(Convert.ToString(ut.Title) + extra, Convert.ToString(ut.AssessmentPeriodTypeID)));
                    }

                    return r;
                }
            }

            /// <summary>
            /// The setter ignores assignments, so the operating type is always
            /// AssessmentPeriodType.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(AssessmentPeriodType); } set { } }

            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.AssessmentPeriodTypeView); } }
        }
        #endregion
    }
}
