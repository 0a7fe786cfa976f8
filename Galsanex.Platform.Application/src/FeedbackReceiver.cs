/*
 * Manages feedback receiver records: each one holds an HTML prompt and is tied to an assessment
 * period and to a parent, given by ParentID plus ParentSystemClassID (this file uses Course and
 * Program parents). The nested App class builds its queries by adding column filters to a
 * QueryModifier and passing it to the inherited Search, and it wraps multi-step writes in
 * read-committed scopes that are completed only on success. Composite pairs a target and a join
 * record that share one FeedbackReceiverID, and Full adds display fields that are not stored on
 * the table row. Deletion goes through CascadingDelete, which first asks for confirmation and then
 * removes the dependent Feedback Providers. A pick list offers every receiver, labelled by its
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Transactions;

using System.Data.Linq;


using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{

    /// <summary>
    /// Names the nested CascadingDelete class defined below, whose OnBeforeDelete deals with the
    /// Feedback Providers attached to a receiver.
    /// </summary>
    [FeedbackReceiver.CascadingDelete]
    public class FeedbackReceiver : GalsanexPlatformObject<FeedbackReceiver, tw_FeedbackReceiver>
    {


        [PrimaryKey()]
        [NewValue((NewValue.SpecialValue)(-666666))]
        [IsRequired]
        [NiceName("Feedback Receiver")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid FeedbackReceiverID { get; set; }


        /// <summary>
        /// Always read together with ParentSystemClassID: the same Guid column can point at a
        /// course or a program, and the class id says which one.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentID { get; set; }

        [IsRequired]
        [NiceName("Student Reflection Prompt")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsHtmlEditor]
        [NewValue("")]
        public string Inquiry { get; set; }

        /// <summary>
        /// The picklist names TermID as its dynamic property, which is the same key that
        /// AdditionalSelections computes for each row.
        /// </summary>
        [IsRequired]
        [NiceName("Assessment Period")]
        [PicklistField(PicklistName = typeof(AssessmentPeriodsForProgramFeedback), Mode = PicklistMode.ByKey, DynamicPropertyName = "TermID")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(AssessmentPeriod), "PublicMessage", "AssessmentPeriodTitle", "Assessment Period")]
        public Guid AssessmentPeriodID { get; set; }


        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
		public bool Active { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue((NewValue.SpecialValue)(-666665))]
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
        [NewValue((NewValue.SpecialValue)(-666665))]
        public DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int ParentSystemClassID { get; set; }

        public FeedbackReceiver() : base() { }

        public FeedbackReceiver(tw_FeedbackReceiver obj) : base(obj) { }

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 allows a single command to run for up to ten
        /// hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Creates a throwaway instance only to reach the instance method GetDataContext. Every
        /// read creates a new context, and the caller owns it and must dispose it, as each use in
        /// this file does with a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new FeedbackReceiver().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Always throws. Parent type ids in this file come from Program and Course instances,
        /// never from this class.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type FeedbackReceiver does not have its SystemClassId set!");
        }


        public class SystemFilters
        {

        }

        public override string SecurableName { get { return "FeedbackReceiver"; } }



        public class App : GalsanexCrudApplicationLogic<FeedbackReceiver, tw_FeedbackReceiver, Full, Guid, App>
        {
            /// <summary>
            /// The IDs of the teacher's courses in the current academic year that have no course
            /// feedback yet, by course title.
            /// </summary>
            public static List<Guid> NewCourseFeedbackPortalView(Guid TeacherID, QueryModifier modifier)
            {
                Guid? superTermID = ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.CurrentSuperTerm>.GetValue();
                using (var ctx = NewDataContext)
                {
                    return (from cjt in ctx.tw_CourseJoinTeachers
                            join c in ctx.tw_Courses on cjt.CourseID equals c.CourseID
                            where cjt.TeacherID == TeacherID
                                && (superTermID == null || c.tw_Term.SuperTermID == superTermID)
                                && !ctx.tw_FeedbackReceivers.Any(fr => fr.ParentID == c.CourseID)
                            orderby c.Title
                            select c.CourseID).Distinct().ToList();
                }
            }


            /// <summary>
            /// Starts from the parameterless New, so every other default comes from the base logic,
            /// and then fills in only the parent pair. Nothing is saved here.
            /// </summary>
            public static FeedbackReceiver New(Guid ParentID, int ParentSystemClassID)
            {
                var obj = New();

                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;

                return obj;
            }


            /// <summary>
            /// A QueryModifier passed in by the caller is changed in place: the ParentID filter is
            /// added to it, so reusing it later keeps that filter.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Acts as an idempotent insert. If any record under ParentID already has this
            /// FeedbackReceiverID, it returns Success and writes nothing. Otherwise it saves a new
            /// record under the given ID. For example, calling it twice with the same ID and parent
            /// creates one row.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid FeedbackReceiverID, Guid ParentID, int ParentSystemClassID)
            {
                var found = false;

                var existing = GetByParentID(ParentID, null);

                if (existing != null && existing.TotalRecords > 0)
                {
                    foreach (var existing_obj in existing)
                    {
                        if (existing_obj.FeedbackReceiverID == FeedbackReceiverID)
                        {
                            found = true;
                            break;
                        }
                    }
                }


                if (!found)
                {
                    var obj = FeedbackReceiver.App.New(ParentID, ParentSystemClassID);
                    obj.FeedbackReceiverID = FeedbackReceiverID;

                    return Update(obj);
                }
                else
                {
                    return ValidationResultCollection.Success;
                }

            }



            /// <summary>
            /// Deletes every receiver under the parent with the confirmed flag set, and stops at
            /// the first failure. The scope is completed only when every result succeeded, so a
            /// partial run is never committed by this method.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var res = ValidationResultCollection.Success;

                    var items = GetByParentID(ParentID, null);

                    if (items != null)
                    {
                        // Results are summed, so the returned collection holds the messages from
                        // every delete that was attempted.
                        foreach (Full item in items)
                        {
                            var r = Delete(item, true);

                            res += r;

                            if (!r.WasSuccessful) break;
                        }
                    }


                    if (res.WasSuccessful)
                        scope.Complete();

                    return res;

                }

            }




            /// <summary>
            /// Saves the target first, and saves the join only if the target saved. Both writes
            /// share one scope, which is completed only when both succeed.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                var ret = ValidationResultCollection.Success;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    ret += Update(comp.Target);
                    if (ret.WasSuccessful)
                    {
                        ret += Update(comp.Join);
                    }
                    if (ret.WasSuccessful)
                        scope.Complete();
                }

                return ret;
            }



            /// <summary>
            /// The caller's modifier reaches both search_query_composite and Apply, so its filters
            /// and paging apply on top of the ParentID condition.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var q = search_query_composite(ctx, modifier)
                        .Where(s => s.ParentID == ParentID);

                    return q.Apply(ctx, modifier);
                }
            }



            /// <summary>
            /// Joins search_query with itself on FeedbackReceiverID, so each row pairs with its own
            /// row. Every Composite field is copied from the left side, including ParentTitle,
            /// which lives only on Full.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                var left_q = search_query(ctx, modifier);
                var right_q = search_query(ctx, modifier);

                var composites = left_q.Join(
                    right_q,
                    obj => obj.FeedbackReceiverID,
                    t => t.FeedbackReceiverID,

                    (obj, t) => new Composite() {

                        FeedbackReceiverID = obj.FeedbackReceiverID, // PK
                        ParentID = obj.ParentID,
                        Inquiry = obj.Inquiry,
                        AssessmentPeriodID = obj.AssessmentPeriodID,
						Active = obj.Active,
                        Created = obj.Created,
                        CreatedBy = obj.CreatedBy,
                        Modified = obj.Modified,
                        ModifiedBy = obj.ModifiedBy,
                        ParentSystemClassID = obj.ParentSystemClassID,
                        ParentTitle = obj.ParentTitle
                    });

                return composites;
            }


            /// <summary>
            /// Filters on both the parent and the ID through the modifier, then takes the first
            /// match or null when none exists.
            /// </summary>
            public static Composite Get(Guid FeedbackReceiverID, Guid ParentID)
            {
                var modifier = new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("FeedbackReceiverID", typeof(Guid).ToString(), FeedbackReceiverID.ToString()));

                using (var ctx = NewDataContext)
                {
                    var q = search_query_composite(ctx, modifier)
                        .Select(s => s);

                    return q.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// Both records start from New, and the join then takes the target's generated ID.
            /// Without that step, Update(Composite) would write two records with different IDs.
            /// </summary>
            public static FeedbackReceiver.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {

                var target = FeedbackReceiver.App.New();
                var join = FeedbackReceiver.App.New(ParentID, ParentSystemClassID);

                join.FeedbackReceiverID = target.FeedbackReceiverID;

                var composite = new FeedbackReceiver.Composite(target, join);

                return composite;
            }

            /// <summary>
            /// When the target type has no ExpandsTrait, From is ignored and the plain new
            /// composite is returned.
            /// </summary>
            public static FeedbackReceiver.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var new_composite = NewComposite(ParentID, ParentSystemClassID);

                var trait = TraitAttribute.CreateOn<ExpandsTrait, FeedbackReceiver>(new_composite.Target);

                if (trait != null)
                {
                    // Whatever Expand produces from From is applied onto the composite itself, not
                    // onto Target or Join.
                    new_composite.ApplyDictionary(trait.Expand(From));
                }

                return new_composite;
            }

            /// <summary>
            /// Builds both records from the composite's own fields, so they start with the same ID.
            /// If saving the target throws FoundSimilar, the join is pointed at the similar
            /// record's ID, rval stays successful, and the join is still saved.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {

                    var target = new FeedbackReceiver();
                    target.CopyProperties(obj);

                    var join = new FeedbackReceiver();
                    join.CopyProperties(obj);

                    var rval = ValidationResultCollection.Success;
                    try
                    {
                        rval = rval + Update(target);

                    }
                    catch (FoundSimilar ex)
                    {
                        join.FeedbackReceiverID = ex.SimilarObject.GetValue<Guid>("FeedbackReceiverID");
                    }

                    if (rval.WasSuccessful)
                        rval = rval + Update(join);

                    if (rval.WasSuccessful)
                        scope.Complete();

                    return rval;
                }
            }


            /// <summary>
            /// Adds two computed columns for each row, both found through the row's assessment
            /// period. Each column is null when no matching period or term exists, because
            /// FirstOrDefault returns the default.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_FeedbackReceiver, object>>> AdditionalSelections(DataContext Context)
            {
                var dict = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_FeedbackReceiver, object>>>();

                // Goes from the assessment period to its term through TermID and takes the term's
                // Title.
                dict.Add("TermTitle", x => Context.GetTable<tw_AssessmentPeriod>().Where(i => i.AssessmentPeriodID == x.AssessmentPeriodID)
                    .Join(Context.GetTable<tw_Term>(), o => o.TermID, i => i.TermID, (o, i) => i.Title)
                    .FirstOrDefault());

                dict.Add("TermID", x => Context.GetTable<tw_AssessmentPeriod>().Where(i => i.AssessmentPeriodID == x.AssessmentPeriodID).Select(i => i.TermID)
                    .FirstOrDefault());

                return dict;
            }

            /// <summary>
            /// Returns one entry for each assessment period in the term of the given term-program
            /// link. An existing receiver under the program for that period is reused. Otherwise an
            /// unsaved stub is built, so a term with three periods and one saved receiver yields
            /// one stored record and two stubs.
            /// </summary>
            public static List<FeedbackReceiver.Full> GetOrCreateStubByTermJoinProgram(Guid TermJoinProgramID)
            {
                var rval = new List<FeedbackReceiver.Full>();
                var tjp = TermJoinProgram.App.Get(TermJoinProgramID);

                var ProgramID = tjp.ProgramID;


                var APs = AssessmentPeriod.App.GetByTermID(tjp.TermID, null);

                foreach (var ap in APs)
                {
                    var query = new QueryModifier();
                    query.AddColumnFilter(new ColumnFilter("AssessmentPeriodID", typeof(Guid).ToString(), ap.AssessmentPeriodID.ToString()));
                    // The query already holds the AssessmentPeriodID filter, and GetByParentID
                    // adds ParentID to it, so only the first receiver matching both is used.
                    var fr = GetByParentID(ProgramID, query).FirstOrDefault();

                    if (fr == null)
                    {
                        fr = new FeedbackReceiver.Full();
                        fr.ParentID = ProgramID;
                        fr.ParentSystemClassID = new Program().GetSystemClassId();
                        fr.AssessmentPeriodID = ap.AssessmentPeriodID;
                        fr.Active = true;
                        fr.AssessmentPeriodTitle = ap.PublicMessage;
                        fr.AssessmentPeriodTypeTitle = ap.AssessmentPeriodTypeTitle;
                    }

                    // Set again outside the if block so that reused records also carry the
                    // period's type title. Search does not fill that field.
                    fr.AssessmentPeriodTypeTitle = ap.AssessmentPeriodTypeTitle;

                    rval.Add(fr);
                }


                return rval;

            }

            /// <summary>
            /// Unlike GetByParentID, this always starts from a fresh modifier, so paging and
            /// sorting stay at their defaults.
            /// </summary>
            public static PagedResult<Full> GetByParentIDAssessmentID(Guid ParentID, Guid AssessmentPeriodID)
            {
                var modifier = new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("AssessmentPeriodID", typeof(Guid).ToString(), AssessmentPeriodID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Also filters on Course's system class id, so a program that shares a ParentID value
            /// is never matched. A caller's qm gets both filters added in place.
            /// </summary>
            public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier qm = null)
            {
                var modifier = qm ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), CourseID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).ToString(), new Course().GetSystemClassId().ToString()));

                return Search(modifier);
            }
        }


        /// <summary>
        /// Serializes under its own XML type name, which keeps it separate from Full in XML output.
        /// </summary>
        [XmlType("FeedbackReceiverComposite", Namespace = "https://schemas.example/schemas/FeedbackReceiverComposite")]
        public class Composite : Full, IComposite<FeedbackReceiver, FeedbackReceiver>
        {
            public Composite() { }

            /// <summary>
            /// Fills this instance's fields from both rows through ApplicationCommon.Apply, then
            /// wraps each row in a new FeedbackReceiver for Target and Join.
            /// </summary>
            public Composite(tw_FeedbackReceiver obj, tw_FeedbackReceiver join) : base()
            {
                ApplicationCommon.Apply(this, obj, join);

                Target = new FeedbackReceiver(obj);
                Join = new FeedbackReceiver(join);
            }

            /// <summary>
            /// Keeps the passed objects themselves as Target and Join, so later changes to them
            /// show through the composite.
            /// </summary>
            public Composite(FeedbackReceiver obj, FeedbackReceiver join) : base()
            {
                ApplicationCommon.Apply(this, obj, join);

                Target = obj;
                Join = join;
            }

            public FeedbackReceiver Target { get; set; }

            public FeedbackReceiver Join { get; set; }
        }


        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not a FeedbackReceiver pass through with Success. Full and
            /// Composite both derive from it, so they are handled. Without confirmation, nothing is
            /// deleted: the providers are counted and a Confirm-level result asks the user first.
            /// With confirmation, each provider is deleted in turn.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var rval = ValidationResultCollection.Success;

                var full = to_delete as FeedbackReceiver;

                if (full == null) return rval;

                using (var scope = TransactionHelper.NewReadCommitted())
                {

                    var message = "";

                    var num_to_delete = 0;

                    var assignedItems = FeedbackProvider.App.GetByFeedbackReceiverID(full.FeedbackReceiverID, null);

                    if (assignedItems != null && assignedItems.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var item in assignedItems)
                            {
                                rval += FeedbackProvider.App.Delete(item.FeedbackProviderID, true);

                                // Returns at the first failed provider delete, so the scope is
                                // left without being completed.
                                if (!rval.WasSuccessful) return rval;
                            }
                        }
                        else
                        {
                            // A null total counts as zero, and then no message is added. For three
                            // providers the message reads "<b>3</b> Feedback Providers will also
                            // be deleted.<br/>".
                            num_to_delete = assignedItems.TotalRecords ?? 0;

                            if (num_to_delete > 0) message += String.Format("<b>{0}</b> Feedback Providers will also be deleted.<br/>", num_to_delete);
                        }
                    }


                    // The message can be non-empty only on the unconfirmed path, so the
                    // confirmation prompt is never added after deletes have already run.
                    if (!String.IsNullOrEmpty(message) && rval.WasSuccessful)
                    {
                        rval.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });
                    }

                    if (rval.WasSuccessful)
                        scope.Complete();


                    return rval;
                }
            }
        }


        [XmlType("FeedbackReceiverFull", Namespace = "https://schemas.example/schemas/FeedbackReceiverFull")]
        public class Full : FeedbackReceiver, IExtend<FeedbackReceiver, Full>
        {

            public Full() { }

            /// <summary>
            /// Both constructors leave the field copying to ApplicationCommon.Apply, one from a
            /// single object and one from an argument array.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }



            [NiceName("Parent")]
            [DataField]
            public string ParentTitle { get; set; }

            /// <summary>
            /// The fields below this point have no DataField attribute. They are set by code such
            /// as GetOrCreateStubByTermJoinProgram and AdditionalSelections, not by the table row.
            /// </summary>
            public List<Guid> Courses { get; set; }

            public string AssessmentPeriodTitle { get; set; }
            public string AssessmentPeriodTypeTitle { get; set; }
            public string CourseTitle { get; set; }
            public string ProgramTitle { get; set; }
            public Guid? TermID { get; set; }
            public string TermTitle { get; set; }

        }

        public class FeedbackReceiverPickList : PickList
        {
            public FeedbackReceiverPickList() { }


            /// <summary>
            /// The key is read as a ParameterDictionary, but the item list is the same for any key:
            /// every receiver from an unfiltered Search. Each item has the prompt as its label and
            /// the ID string as its value, and since the prompt comes from an HTML editor, labels
            /// may contain markup.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var param = key as ParameterDictionary;

                var lst = new List<PickListItem>();

                var items = Galsanex.Platform.Application.FeedbackReceiver.App.Search(null);

                foreach (var item in items)
                {
                    lst.Add(new PickListItem(item.Inquiry, item.FeedbackReceiverID.ToString()));
                }

                return lst;
            }




            /// <summary>
            /// The setter discards any value, so the type is always FeedbackReceiver.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(FeedbackReceiver); } set { } }
            public override Type FinderType { get { return typeof(Views.FeedbackReceiverView); } }
        }


    }



}
