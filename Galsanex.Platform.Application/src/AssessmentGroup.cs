/*
 * Defines the assessment group record, whose attributed fields drive display, new-record defaults
 * and validation, together with nested classes for lookups, guarded updates, delete checks, an
 * extended Full record and a pick list. Each App query opens its own PlatformDataContext through
 * NewDataContext inside a using block and narrows search_query results to one group. Update checks
 * changes to Active and Default before handing off to the base CRUD update. CascadingDelete
 * refuses removal while courses, course templates or assessments still reference the group. Update
 * reads Full.InUse, and AdditionalSelections supplies an expression under that same name.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// <see cref="GalsanexPlatformObject{T, DC}"/> class for assessment groups
    /// </summary>
    [AssessmentGroup.CascadingDelete]
    [HasDefaultTrait]
    public class AssessmentGroup : GalsanexPlatformObject<AssessmentGroup, tw_AssessmentGroup>
    {
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewIdentifier)]
        [IsRequired]
        [NiceName("Assessment Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid AssessmentGroupID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public String Title { get; set; }
        
        /// <summary>
        /// Update rejects a change that sets Default to true and Active to false together.
        /// GetDefault returns the first row flagged true, and nothing shown stops several rows from
        /// carrying the flag.
        /// </summary>
        [IsRequired]
        [NiceName(@"Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public Boolean Default { get; set; }

        /// <summary>
        /// Only groups with Active true appear in AssessmentGroupPickList, and Update blocks
        /// setting it to false while the group is in use.
        /// </summary>
        [IsRequired]
        [NiceName(@"Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public Boolean Active { get; set; }

        /// <summary>
        /// Created and Modified are required, and their NewValue attribute asks for the current
        /// date and time on new records.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public AssessmentGroup()
        {
        }

        public AssessmentGroup(tw_AssessmentGroup obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            // LINQ to SQL measures CommandTimeout in seconds, so 36000 allows a single command up
            // to ten hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// GetDataContext is an instance method, so a throwaway AssessmentGroup is built to reach
        /// it. Each access returns a new context that the caller owns and must dispose, as the
        /// using blocks below do.
        /// </summary>
        protected static PlatformDataContext NewDataContext 
        {
            get { return new AssessmentGroup().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Any caller that asks this type for its system class id gets an exception instead of
            // a number.
            throw new Exception("The type AssessmentGroup does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "AssessmentGroup";
            }
        }

        public class App : GalsanexCrudApplicationLogic<AssessmentGroup, tw_AssessmentGroup, Full, Guid, App>
        {
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_AssessmentGroup, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                Dictionary<string, System.Linq.Expressions.Expression<Func<tw_AssessmentGroup, object>>> dict =
                    new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_AssessmentGroup, object>>>();

                // The count covers the group's tw_Assessments rows whose AssessmentGroupID
                // matches, so two linked assessments give 2 > 0, which is true, and none gives
                // false.
                dict.Add("InUse", x => x.tw_Assessments.Where(i => i.AssessmentGroupID == x.AssessmentGroupID).Count() > 0);
                
                return dict;
            }

            /// <summary>
            /// The group of the registration's course, or null when the course has none.
            /// </summary>
            public static Full GetByRegistrationID(Guid RegistrationID)
            {
                using (var dataContext = NewDataContext)
                {
                    // Two steps on one context: first resolve the group ID of the registration's
                    // course, then fetch the matching Full row from search_query. FirstOrDefault
                    // yields null rather than throwing when nothing matches.
                    var groupID = dataContext.tw_Registrations.Where(r => r.RegistrationID == RegistrationID).Select(r => r.tw_Course.AssessmentGroupID).FirstOrDefault();
                    return search_query(dataContext).Where(x => x.AssessmentGroupID == groupID).FirstOrDefault();
                }
            }

            /// <summary>
            /// The group of the course of the registration that the registration assessment period
            /// belongs to, or null when there is none.
            /// </summary>
            public static Full GetForRegistrationJoinAssessmentPeriod(Guid RegistrationJoinAssessmentPeriodID)
            {
                using (var dataContext = NewDataContext)
                {
                    // Same two-step lookup as GetByRegistrationID, reaching the course one
                    // navigation further through the period's registration.
                    var groupID = dataContext.tw_RegistrationJoinAssessmentPeriods.Where(r => r.RegistrationJoinAssessmentPeriodID == RegistrationJoinAssessmentPeriodID).Select(r => r.tw_Registration.tw_Course.AssessmentGroupID).FirstOrDefault();
                    return search_query(dataContext).Where(x => x.AssessmentGroupID == groupID).FirstOrDefault();
                }
            }

            public static Full GetDefault()
            {
                using (var dataContext = NewDataContext)
                {
                    // With several default groups, which one FirstOrDefault returns depends on
                    // search_query's ordering; with none it returns null.
                    var query = search_query(dataContext).Where(x => x.Default == true);
                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// Checks run only when Changes holds both Active and AssessmentGroupID, and the
            /// Default check also needs Default. Example: {AssessmentGroupID = g, Active = false,
            /// Default = true} adds a Default error, adds an Active error as well if g is in use,
            /// and skips the base update.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection res = ValidationResultCollection.Success;

                if (Changes.ContainsKey("Active"))
                {
                    if (Changes.ContainsKey("AssessmentGroupID"))
                    {
                        Guid? awID = Changes.GetValueOr<Guid?>("AssessmentGroupID", null);
                        bool? newActive = Changes.GetValueOr<bool?>("Active", null);

                        if (Changes.ContainsKey("Default"))
                        {
                            //Checking if it's okay to mark the default Assessment Group as inactive or not
                            if (Changes.GetValueOr<bool>("Default", false) && newActive == false)
                            {
                                res += ValidationResult.InvalidField("Default", "The Default Assessment Group may not be marked as inactive.");
                            }
                        }

                        // The in-use lookup is keyed by the AssessmentGroupID value inside
                        // Changes, not by PrimaryKeyID.
                        QueryModifier qm = new QueryModifier();
                        qm.AddColumnFilter(new ColumnFilter("AssessmentGroupID", "System.Guid", awID.ToString()));

                        var awQuery = Search(qm);                        

                        // Search confirms that a row with that ID exists before GetFull loads it,
                        // so a missing group produces no in-use error.
                        if (awQuery.Count > 0)
                        {
                            Full aw = GetFull(awQuery.First().AssessmentGroupID);

                            //Cannot mark an Assessment group as inactive if it is still in use
                            if (aw.InUse && newActive == false)
                            {
                                res += ValidationResult.InvalidField("Active", "This Assessment Group is in use by at least one Assessment. Assessment Groups may only be marked as inactive if they are not in use.");
                            }
                        }
                    }
                }

                // The base update runs only when every check passed, and its result replaces res
                // so its own validation errors reach the caller.
                if (res.WasSuccessful) res = GalsanexCrudApplicationLogic<AssessmentGroup, tw_AssessmentGroup, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                return res;
            }
        }

        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a delete and returns errors that block it. Objects that are not an
            /// AssessmentGroup pass with Success and no checks.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection res = ValidationResultCollection.Success;

                AssessmentGroup awToDelete = to_delete as AssessmentGroup;

                if (awToDelete == null) return res;

                // The three reference counts are read inside one read-committed scope. The scope
                // is completed only when no errors were added.
                using (var scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string _ConfirmMessage = "";

                    var awCourse = Course.App.GetByAssessmentGroupID(awToDelete.AssessmentGroupID);
                    // Each kind of reference adds its own error with its count, so three courses
                    // and one assessment give two messages. A null result or a count of zero adds
                    // nothing.
                    if (awCourse != null && awCourse.TotalRecords > 0) res += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Courses are using this Assessment Groups for Assessment Group", awCourse.TotalRecords));

                    var awCT = CourseTemplate.App.GetByAssessmentGroupID(awToDelete.AssessmentGroupID);
                    if (awCT != null && awCT.TotalRecords > 0) res += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Course Templates are using this Assessment Groups for Assessment Group", awCT.TotalRecords));

                    var awAss = Assessment.App.GetByAssessmentGroupID(awToDelete.AssessmentGroupID);
                    if (awAss != null && awAss.TotalRecords > 0) res += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Assessments are using this Assessment Groups for Assessment Group", awAss.TotalRecords));

                    if (!string.IsNullOrEmpty(_ConfirmMessage) && res.WasSuccessful)
                        res.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + _ConfirmMessage });

                    if (res.WasSuccessful) scope.Complete();

                    return res;
                }
            }
        }

        /// <summary>
        /// Sets the XML type name and namespace used when a Full is serialized.
        /// </summary>
        [XmlType("AssessmentGroupFull", Namespace = "https://www.platform.example/schemas/AssessmentGroupFull")]
        public class Full : AssessmentGroup, IExtend<AssessmentGroup, Full>
        {
            #region constructors

            public Full() : base() { }

            /// <summary>
            /// Both constructors fill the new instance from their argument through
            /// ApplicationCommon.Apply, one from a single object and one from an array.
            /// </summary>
            public Full(Object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion

            /// <summary>
            /// need to check the Assessments table for each of this Assessment Group. Cannot disable a used Assessment Group. 
            /// </summary>
            public Boolean InUse
            {
                get;
                set;
            }
        }

        public class AssessmentGroupPickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// The key is ignored. Every group is loaded through Search(null), then inactive ones
            /// are dropped and the rest sorted by title in memory. Each item pairs the title with
            /// the ID rendered as a string.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> aws = new List<PickListItem>();

                var query = AssessmentGroup.App.Search(null);
                
                foreach (var assessmentGroup in query.Where(x => x.Active == true).OrderBy(x => x.Title))
                {
                    aws.Add(new PickListItem(Convert.ToString(assessmentGroup.Title), Convert.ToString(assessmentGroup.AssessmentGroupID)));
                }

                return aws;
            }
            /// <summary>
            /// The setter discards any value, so the type always reads as AssessmentGroup.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(AssessmentGroup);
                }
                set
                {
                }
            }

            /// <summary>
            /// Names AssessmentGroupView as the finder type for this pick list.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.AssessmentGroupView);
                }
            }
        }
    }
}
