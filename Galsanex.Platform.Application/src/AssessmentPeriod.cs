/*
 * Holds the assessment period record of a term, with its teacher and associate deadlines, its
 * final-for-transcript flag and its grade weight, plus the static App logic that queries, saves
 * and copies periods. The query methods open a fresh PlatformDataContext for each call, build LINQ
 * over the period, join and term tables, and pass the query with a QueryModifier to Apply for
 * paging and sorting. Saving through App.Update may clear IsFinal on sibling periods of the same
 * term or force it on, and it links a newly created period to the courses of its term.
 * CopyAssessments carries course links, registration scores, narratives and matrix items from one
 * period to another without overwriting filled target data. The nested CascadingDelete class
 * refuses deletes while joins still reference a period, and the pick list turns periods into
 * choice items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;



namespace Galsanex.Platform.Application {
    /// <summary>
    /// Ties deletes of this type to the nested CascadingDelete class, whose OnBeforeDelete returns
    /// failures while registration or course joins still point at the period.
    /// </summary>
    [AssessmentPeriod.CascadingDelete()]
    public class AssessmentPeriod: GalsanexPlatformObject<AssessmentPeriod, Platform.Application.Data.tw_AssessmentPeriod> {
        /// <summary>
        /// Shortcut to App.Get, so callers can load a period by primary key without naming the
        /// nested logic class.
        /// </summary>
        public static AssessmentPeriod Get(System.Guid AssessmentPeriodID) { return App.Get(AssessmentPeriodID); }

        #region Properties
        /// <summary>
        /// Primary key, filled with a new key value on creation, and hidden and disabled in editing
        /// views.
        /// </summary>
        [PrimaryKey(), NewValue(NewValue.SpecialValue.PrimaryKey), IsRequired()]
        [NiceName("Assessment Period"), Sortable(), DataField()]
        [DoNotEncode(), Hidden(), Disabled()]
        public Guid AssessmentPeriodID { get; set; }

        /// <summary>
        /// Required link to a Term, chosen through the term pick list; the ForeignKey attribute
        /// names Title as the display column and TermTitle as the carrying field, which matches the
        /// Full.TermTitle property.
        /// </summary>
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Term.TermPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.ForeignKey)]
        [ForeignKey(typeof(Term), "Title", "TermTitle", "Term"), IsRequired()]
        [NiceName("Term"), Sortable(), DataField()]
        [DoNotEncode()]
        public Guid TermID { get; set; }

        /// <summary>
        /// Same foreign key pattern as TermID, pointing at AssessmentPeriodType; when Update
        /// creates a period without a PublicMessage, this type's title is used in its place.
        /// </summary>
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(AssessmentPeriodType.AssessmentPeriodTypePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.ForeignKey)]
        [ForeignKey(typeof(AssessmentPeriodType), "Title", "AssessmentPeriodTypeTitle", "Assessment Period Type"), IsRequired()]
        [NiceName("Assessment Period Type (and Abbreviation)"), Sortable(), DataField()]
        [DoNotEncode()]
        public Guid AssessmentPeriodTypeID { get; set; }


        /// <summary>
        /// Required teacher deadline that defaults to tomorrow at midnight on new records;
        /// GetForBlockCourse orders by it, and the pick list shows it converted to the client time
        /// zone.
        /// </summary>
        [NiceName("Teacher Assessment Due Date", tooltip: "This is the deadline for teachers to review and edit assessment reports. Teachers may only view and edit reports for students registered for the courses they currently teach."), Sortable(), DataField()]
        [DoNotEncode(), DatetimeDisplay(), ManagedDateTime()]
        [ IsRequired(), NewValue(NewValue.SpecialValue.TomorrowMidnight)]
        public DateTime AssessmentDueDate { get; set; }
  
        /// <summary>
        /// Optional associate deadline; it is nullable and not IsRequired, so unlike
        /// AssessmentDueDate it may stay empty.
        /// </summary>
        [NiceName("Associate Assessment Due Date", tooltip: "This is the deadline for associates to review and edit assessment reports. Associates are people at your organization with access to view and edit all reports for a selected program. To add an associate to a program, go to People > Associates in the Admin."), Sortable(), DataField()]
        [DoNotEncode(), DatetimeDisplay(), ManagedDateTime()]
        public DateTime? AssociateDueDate { get; set; }
        
        /// <summary>
        /// Rich text label for the period; when a new period is saved with it empty, Update fills
        /// it with the period type's title, and the pick list sorts by it by default.
        /// </summary>
        [NiceName("Public Message (Default = Assessment Period Title", tooltip: ""), Sortable()]
        [DataField(), DoNotEncode(), Searchable()]
        [IsHtmlEditor(Height = 200, Mode=HtmlEditorModeEnum.Toolbar | HtmlEditorModeEnum.EditMode)]
        public string PublicMessage { get; set; }

        /// <summary>
        /// Marks the period whose grades go on the official transcript. New records start as true,
        /// and Update adjusts the flag against the other periods of the same term, so the saved
        /// value can differ from the one passed in.
        /// </summary>
        [NiceName("Is Final (For Official Transcript)", tooltip: ""), Sortable()]
        [DataField(), DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsFinal { get; set; }

        /// <summary>
        /// Required flag that defaults to true for new periods; course links created by
        /// CopyAssessments set their own ReleaseToParents to false and copy nothing from here.
        /// </summary>
        [IsRequired()]
        [NiceName("Eligible for Release to Parents", tooltip: ""), Sortable()]
        [DataField(), DoNotEncode()]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
        public bool ReleaseToParents { get; set; }

        /// <summary>
        /// Stamped with the current time on new records and disabled for editing; together with
        /// CreatedBy, Modified and ModifiedBy it forms the audit fields.
        /// </summary>
        [NiceName("Created", tooltip: ""), Sortable(), DataField()]
        [IsRequired()]
        [DoNotEncode(), Disabled(), DatetimeDisplay(DatetimeDisplayEnum.DateAndTimeWithoutSeconds)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record with no recorded creator is still valid.
        /// </summary>
        [NiceName("Created By", tooltip: ""), Sortable(), DataField()]
        [DoNotEncode(), Disabled()]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Starts as the current time like Created, is required, and is read-only in editing views.
        /// </summary>
        [NiceName("Modified", tooltip: ""), Sortable(), DataField()]
        [IsRequired()]
        [DoNotEncode(), Disabled(), DatetimeDisplay(DatetimeDisplayEnum.DateAndTimeWithoutSeconds)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By", tooltip: ""), Sortable(), DataField()]
        [DoNotEncode(), Disabled()]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Relative weight of this period's grades, 100 by default. In the tooltip's second table,
        /// Semester 1 at weight 100 scoring 100 and Exam 1 at weight 50 scoring 85 give (100×100 +
        /// 85×50) / 150 = 95, the Sem 1 Avg shown; Semester 2 gives (85×100 + 100×50) / 150 = 90,
        /// and (95 + 90) / 2 = 92.5.
        /// </summary>
        [IsRequired()]
        [NiceName("Weight % For Grades (Leave 100 if unsure!)", tooltip: "When grade marks or percentages are displayed on Assessment Reports, you have the option of averaging all the grades for each Course by weight and displaying the average for the whole Term on the report as well. The weight you set here is the weight that grades earned in this period will receive (note: you may override this value for individual courses from the Course itself).<br />Note: Leave '100' in all assessment periods if you want grades to count equally across all assessment periods.<br /><br />Examples: <table style='border-collapse: collapse; border: 1px solid black; margin-bottom: 10px'>" +
                                            " <tr> " +
                                            "<td width='50' style='border: 1px solid black; padding: 2px'>Course</td>" +
                                            "<td width='100' style='border: 1px solid black; padding: 2px'>Semester 1<br/> <span style='font-size: 11px'>(Weight 100)</span></td>" +
                                            "<td width='100' style='border: 1px solid black; padding: 2px'>Semester 2<br/> <span style='font-size: 11px'>(Weight 100)</span></td>" +
                                            "<td width='70' style='border: 1px solid black; padding: 2px'><strong style='color: blue'>Final Avg.</strong></td>" +
                                            "</tr>" +
                                            "<tr> " +
                                            "<td style='border: 1px solid black; padding: 2px'>Algebra</td>" +
                                            "<td style='border: 1px solid black; padding: 2px'>A+ (100)</span></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'>B- (80)</span></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'><strong style='color: blue'>A- (90)</strong></td>" +
                                            "</tr>" +
                                            "</table>" +
                                            "<table style='border-collapse: collapse; border: 1px solid black'>" +
                                            " <tr> " +
                                            "<td width='50' style='border: 1px solid black; padding: 2px'>Course</td>" +
                                            "<td width='90' style='border: 1px solid black; padding: 2px'>Semester 1<br/> <span style='font-size: 11px'>(Weight 100)</span></td>" +
                                            "<td width='75' style='border: 1px solid black; padding: 2px'>Exam 1<br/> <span style='font-size: 11px'>(Weight 50)</span></td>" +
                                            "<td width='50' style='border: 1px solid black; padding: 2px'><strong>Sem 1 Avg.</strong></td>" +
                                            "<td width='90' style='border: 1px solid black; padding: 2px'>Semester 2<br/> <span style='font-size: 11px'>(Weight 100)</span></td>" +
                                            "<td width='75' style='border: 1px solid black; padding: 2px'>Exam 2<br/> <span style='font-size: 11px'>(Weight 50)</span></td>" +
                                            "<td width='50' style='border: 1px solid black; padding: 2px'><strong>Sem 2 Avg.</strong></td>" +
                                            "<td width='70' style='border: 1px solid black; padding: 2px'><strong style='color: blue'>Final Avg.</strong></td>" +
                                            "</tr>" +
                                            "<tr> " +
                                            "<td style='border: 1px solid black; padding: 2px'>English</td>" +
                                            "<td style='border: 1px solid black; padding: 2px'>A+ (100)</span></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'>B (85)</span></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'><strong>A (95)</strong></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'>A- (85)</span></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'>A- (100)</span></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'><strong>A- (90)</strong></td>" +
                                            "<td style='border: 1px solid black; padding: 2px'><strong style='color: blue'>A- (92.50)</strong></td>" +
                                            "</tr>" +
                                            "</table>" +

                                        ""), Sortable(), DataField()]
        [NewValue(100)]
        [DoNotEncode()]
        public int WeightPercentage { get; set; }

        /// <summary>
        /// When true, this period's grades are left out of the term average, as its tooltip says;
        /// new records start as false, and the third display text, also "No", is used for the
        /// unknown state.
        /// </summary>
        [IsRequired()]
        [NiceName("Exclude From Weighting (Leave unchecked if unsure!)", tooltip: "When this option is selected, grades earned in this Assessment Period will not be included in the average for the term."), Sortable()]
        [DataField(), DoNotEncode()]
        [BoolDisplay("Yes", "No", "No")]
        [NewValue(false)]
        public bool ExcludeFromWeighting { get; set; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Parameterless constructor for blank records, also used by NewDataContext to reach the
        /// instance GetDataContext.
        /// </summary>
        public AssessmentPeriod()
        {
        }
        /// <summary>
        /// Wraps an existing data row by handing it to the base class.
        /// </summary>
        public AssessmentPeriod(Galsanex.Platform.Application.Data.tw_AssessmentPeriod obj)
            : base(obj)
        {
        }
        #endregion Constructors

        #region Methods
        #region Data Context
        /// <summary>
        /// Returns a new PlatformDataContext from this object.
        /// Usage: This is how you get a new data context from this GalsanexLinqObject.
        /// </summary>
        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets each command run for up to ten hours
            // before it times out; the connection string comes from the base class.
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000};
        }
        /// <summary>
        /// Builds a throwaway AssessmentPeriod only to call the instance GetDataContext. Each read
        /// yields a new context that the caller owns and must dispose, which the App query methods
        /// do with a using block.
        /// </summary>
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new AssessmentPeriod().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
            }
        }
        #endregion Data Context

        #region SystemClassID Methods
        /// <summary>
        /// Throws on every call with a message naming this type, so any code that asks this class
        /// for a system class id fails at run time.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type " + typeof(AssessmentPeriod).Name + " does not have its SystemClassId set!");
        }
        /// <summary>
        /// Returns a fixed string, the bare class name, rather than deriving it by reflection.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "AssessmentPeriod";
            }
        }
        #endregion SystemClassID Methods
        #endregion Methods

        #region Subclasses
        /// <summary>
        /// Static logic for the type. The last generic argument is this class itself, so inherited
        /// members such as Get, New, Search, search_query and the base Update work on
        /// AssessmentPeriod rows and return Full results.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<AssessmentPeriod, Platform.Application.Data.tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>
        {
            /// <summary>
            /// Returns periods that have no RegistrationJoinAssessmentPeriod row for the given
            /// registration, by filtering the modifier's search query with a NOT IN subquery on the
            /// join table. The join table and the query come from the same context, so the subquery
            /// is part of a single database query.
            /// </summary>
            public static PagedResult<Full> GetNotInRegistration(Guid RegistrationID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = RegistrationJoinAssessmentPeriod.App.table(ctx);
                    var query = search_query(ctx, modifier);
                    IQueryable<Full> results;

                    results = query.Where(a => !table.Where(b => b.RegistrationID == RegistrationID).Select(b => b.AssessmentPeriodID).Contains(a.AssessmentPeriodID));
                    return results.Apply(ctx, modifier);
                }
            }
            /// <summary>
            /// Same NOT IN pattern as GetNotInRegistration, run against the course join table for
            /// one course.
            /// </summary>
            public static PagedResult<Full> GetNotInCourse(Guid CourseID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = CourseJoinAssessmentPeriod.App.table(ctx);
                    var query = search_query(ctx, modifier);
                    IQueryable<Full> results;

                    results = query.Where(a => !table.Where(b => b.CourseID == CourseID).Select(b => b.AssessmentPeriodID).Contains(a.AssessmentPeriodID));
                    return results.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Adds a column filter on AssessmentPeriodTypeID and runs the generic Search. The
            /// filter is added to the caller's own modifier object, so a modifier reused across
            /// calls keeps all earlier filters; a null modifier is replaced with a fresh one.
            /// </summary>
            public static PagedResult<Full> GetByAssessmentPeriodTypeID(Guid AssessmentPeriodTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("AssessmentPeriodTypeID", "System.Guid", AssessmentPeriodTypeID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Builds an unsaved period with AssessmentPeriodTypeID preset and leaves the remaining
            /// fields to New.
            /// </summary>
            public static AssessmentPeriod NewWithAssessmentPeriodTypeID(Guid AssessmentPeriodTypeID)
            {
                AssessmentPeriod r = New(new ParameterDictionary().AddTo("AssessmentPeriodTypeID", AssessmentPeriodTypeID));
                return r;
            }
            /// <summary>
            /// Same pattern as GetByAssessmentPeriodTypeID, filtering on TermID; Update,
            /// GetForBlockCourse and the pick list call it with a null modifier.
            /// </summary>
            public static PagedResult<Full> GetByTermID(Guid TermID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("TermID", "System.Guid", TermID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Builds an unsaved period with TermID preset, in the same way as
            /// NewWithAssessmentPeriodTypeID.
            /// </summary>
            public static AssessmentPeriod NewWithTermID(Guid TermID)
            {
                AssessmentPeriod r = New(new ParameterDictionary().AddTo("TermID", TermID));
                return r;
            }

            /// <summary>
            /// Supplies extra columns, keyed by name, that are read through the type and term
            /// relations of each row; the keys match the AssessmentPeriodTypeTitle,
            /// AssessmentPeriodTypeAbbreviation, SuperTermID, TermTitle and TermCode properties of
            /// Full.
            /// </summary>
            public override Dictionary<string, Expression<Func<Data.tw_AssessmentPeriod, object>>> AdditionalSelections(DataContext Context)
            {
                var ret = new Dictionary<string, Expression<Func<Data.tw_AssessmentPeriod, object>>>();
                ret.Add("AssessmentPeriodTypeTitle", x => x.tw_AssessmentPeriodType.Title);
                ret.Add("AssessmentPeriodTypeAbbreviation", x => x.tw_AssessmentPeriodType.Abbreviation);
                ret.Add("SuperTermID", x => x.tw_Term.SuperTermID);
                ret.Add("TermTitle", x => x.tw_Term.Title);
                ret.Add("TermCode", x => x.tw_Term.Code);
                return ret;
            }

            /// <summary>
            /// An inner join from course links to periods keeps only the periods linked to the
            /// given course. Because each link row yields one result, a period linked to that
            /// course twice would appear twice.
            /// </summary>
            public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier Modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    Modifier = Modifier ?? new QueryModifier();
                    var cjaps = ctx.tw_CourseJoinAssessmentPeriods;
                    var aps = ctx.tw_AssessmentPeriods;

                                    var query = cjaps.Join(aps
                                        , cjap => cjap.AssessmentPeriodID
                                        , ap => ap.AssessmentPeriodID
                                        , (cjap, ap) => new { cjap, ap })
                                   .Where(h => h.cjap.CourseID == CourseID)

                       .Select(regap => new Full(regap.ap)); return query.Apply(ctx, Modifier);
                }
            }

            /// <summary>
            /// Joins periods to their types and filters on both the term and the type. This
            /// modifier has no default value, but a null still works because it is replaced before
            /// use.
            /// </summary>
            public static PagedResult<Full> GetByTermIDAndAssessmentPeriodTypeID(Guid TermID, Guid AssessmentPeriodTypeID, QueryModifier Modifier)
            {
                using (var ctx = NewDataContext)
                {
                    Modifier = Modifier ?? new QueryModifier();
                    var aps = ctx.tw_AssessmentPeriods;
                    var apts = ctx.tw_AssessmentPeriodTypes;

                    var query = aps.Join(apts
                           , ap => ap.AssessmentPeriodTypeID
                           , apt => apt.AssessmentPeriodTypeID
                           , (ap, apt) => new { ap, apt })
                           .Where(h => h.ap.TermID == TermID && h.apt.AssessmentPeriodTypeID == AssessmentPeriodTypeID)

                        .Select(regap => new Full(regap.ap)); return query.Apply(ctx, Modifier);
                }
            }

            /// <summary>
            /// Filters through the term navigation property, so the join to the term table comes
            /// from the relation rather than from an explicit Join.
            /// </summary>
            public static PagedResult<Full> GetBySuperTermID(Guid SuperTermID, QueryModifier Modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    Modifier = Modifier ?? new QueryModifier();
                     var query = ctx.tw_AssessmentPeriods
                      .Where(ap=>ap.tw_Term.SuperTermID   == SuperTermID)

                      .Select(ap => new Full(ap)); return query.Apply(ctx, Modifier);
                }
            }

            /// <summary>
            /// Hides the base Update with `new`, so only calls made through this App class get the
            /// defaulting and IsFinal logic below. A null from Get marks the key as new, meaning
            /// this call creates the period.
            /// </summary>
            public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var existing_ap = Get(PrimaryKeyID);
                if (existing_ap == null)
                {
                    // On create only, an empty or missing PublicMessage becomes the title of the
                    // chosen period type, if that type can be loaded; otherwise the message stays
                    // as given.
                    var public_message = Changes.GetValueOr<string>("PublicMessage", null);
                    if (string.IsNullOrEmpty(public_message))
                    {
                        var apt_id = Changes.GetValueOr<Guid?>("AssessmentPeriodTypeID", null);
                        if (apt_id != null)
                        {
                            var apt = AssessmentPeriodType.App.Get(apt_id.Value);
                            if (apt != null)
                            {
                                Changes["PublicMessage"] = apt.Title;
                            }
                        }
                    }

                }
                // NoIsFinalRecalc marks the sibling updates issued from the loop below, so those
                // saves skip this block instead of each starting a new recalculation.
                if (!Changes.ContainsKey("NoIsFinalRecalc"))
                {
                    // Takes TermID from the changes if present, otherwise from the stored period;
                    // a new period with no TermID in the changes has no term here, and IsFinal is
                    // left as passed.
                    var term_id = Changes.GetValueOr<Guid?>("TermID", existing_ap == null ? default(Guid?) : existing_ap.TermID);
                    var new_is_final = Changes.GetValueOr<bool?>("IsFinal", null);
                    if (term_id != null)
                    {
                        // The term's periods are read before this save, so on create the list does
                        // not yet contain the new period.
                        var aps = App.GetByTermID(term_id.Value, null);
                        if (aps != null && aps.Count > 0)
                        {
                            // Setting IsFinal to true clears it on each other final period in the
                            // list. Example: A is final and B is saved with IsFinal true, so A is
                            // updated with IsFinal false and NoIsFinalRecalc, leaving B as the
                            // term's only final period.
                            if (new_is_final != null && new_is_final == true)
                            {
                                var settings_changes = new ParameterDictionary("IsFinal", false);
                                settings_changes.AddTo("NoIsFinalRecalc", true);
                                foreach (AssessmentPeriod.Full ap in aps)
                                {
                                    if (ap.IsFinal && ap.AssessmentPeriodID != PrimaryKeyID)
                                    {
                                        App.Update(ap.AssessmentPeriodID, settings_changes);
                                    }

                                }
                            }
                            else
                            {
                                // When IsFinal is absent or false, the period is forced to final
                                // if no other period in the term is final; for example, saving A,
                                // the only final period, with IsFinal false stores it as true
                                // again.
                                bool there_are_final = false;
                                foreach (AssessmentPeriod.Full ap in aps)
                                {
                                    if (ap.AssessmentPeriodID == PrimaryKeyID)
                                    {
                                        continue;
                                    }
                                    there_are_final = there_are_final || ap.IsFinal;
                                }
                                if (there_are_final == false)
                                    Changes["IsFinal"] = true;
                            }
                        }
                        else
                        {
                            // The term has no periods yet, so the first period saved becomes final
                            // whatever was requested.
                            Changes["IsFinal"] = true;
                        }
                    }
                }
                // Calls the generic base Update by its full type name, because an unqualified
                // Update here would call this method again.
                var result = GalsanexCrudApplicationLogic<AssessmentPeriod, Platform.Application.Data.tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.Update(PrimaryKeyID, Changes);
                // Only after a successful create is the stored period reloaded for its TermID and
                // linked to that term's courses; the link results are merged into the returned
                // collection.
                if (result.WasSuccessful && existing_ap== null)
                {
                    var ap =  App.Get(PrimaryKeyID);
                    result += AddToCoursesForTerm(PrimaryKeyID, ap.TermID);

                }
                return result;
            }

            /// <summary>
            /// Creates and saves one CourseJoinAssessmentPeriod for each course that
            /// Course.App.GetByTermID returns for the term, adding up the validation results. It
            /// does not look for existing links, and Update calls it only once, right after the
            /// period is created.
            /// </summary>
            public static ValidationResultCollection AddToCoursesForTerm(Guid AssessmentPeriodID, Guid TermID)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                PagedResult<Course.Full> courses = Course.App.GetByTermID(TermID, null);
                if (courses != null)
                {
                    foreach (Course.Full course in courses)
                    {
                        CourseJoinAssessmentPeriod cjap = CourseJoinAssessmentPeriod.App.New();
                        cjap.CourseID = course.CourseID;
                        cjap.AssessmentPeriodID = AssessmentPeriodID;
                       result += CourseJoinAssessmentPeriod.App.Update(cjap);


                    }
                }

                return result;
            }


            /// <summary>
            /// Lists the term's periods and sets Include on those linked to the course. When the
            /// course has no links at all, Include stays false on every period.
            /// </summary>
            public static List<AssessmentPeriod.Full> GetForBlockCourse(Guid TermID, Guid CourseID)
            {
                var courseAssessments = CourseJoinAssessmentPeriod.App.GetByCourseID(CourseID, null).PagedData;
                var assessments = GetByTermID(TermID, null).PagedData;
                if (assessments != null && courseAssessments != null && courseAssessments.Count > 0)
                {
                    foreach (var ap in assessments)
                    {
                        // A period is included when any of the course's links names it.
                        ap.Include = courseAssessments.Where(x => x.AssessmentPeriodID == ap.AssessmentPeriodID).Count() > 0;
                    }
                }

                // OrderByDescending on a bool puts true before false, so final periods come first,
                // followed by the rest in order of teacher due date.
                assessments = assessments.OrderByDescending(x => x.IsFinal).ThenBy(x => x.AssessmentDueDate).ToList();
                return assessments;
            }

            /// <summary>
            /// Copies course links, registration joins, narratives and matrix items from one period
            /// to another. The three bool flags decide whether scores, narratives and matrix items
            /// are copied, while missing course and registration links are always created. A
            /// non-empty OptionalCoursesOnly limits the copy to those courses.
            /// </summary>
            public static ValidationResultCollection CopyAssessments(Guid? FromAssessmentPeriodID, Guid? ToAssessmentPeriodID, List<Guid> OptionalCoursesOnly, bool CopyAssessments, bool CopyNarratives, bool CopyMatrixes)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                // All three checks run before returning, so leaving both ids out gives three
                // messages: the two missing-id ones and the same-period one, since two null Guid?
                // values compare equal.
                if (!FromAssessmentPeriodID.HasValue)
                    result.AddResult("FromAssessmentPeriodID", "Please indicate an Assessment Period to copy assessments FROM.");
                if (!ToAssessmentPeriodID.HasValue)
                    result.AddResult("ToAssessmentPeriodID", "Please indicate an Assessment Period to copy assessments TO.");
                if ((ToAssessmentPeriodID == FromAssessmentPeriodID))
                    result.AddResult("ToAssessmentPeriodID", "The FROM and TO Assessment Period cannot be the same!");
                if (!result.WasSuccessful)
                    return result;


               // Both sides are loaded once before any writes; To_CJAPs is then extended in memory
               // with each course link created below.
               PagedResult<CourseJoinAssessmentPeriod.Full> From_CJAPs = CourseJoinAssessmentPeriod.App.GetByAssessmentPeriodID( FromAssessmentPeriodID.Value, null);
                PagedResult<CourseJoinAssessmentPeriod.Full> To_CJAPs = CourseJoinAssessmentPeriod.App.GetByAssessmentPeriodID( ToAssessmentPeriodID.Value, null);

                PagedResult<RegistrationJoinAssessmentPeriod.Full> From_RJAPs = RegistrationJoinAssessmentPeriod.App.GetByAssessmentPeriodID(FromAssessmentPeriodID.Value, null);
                PagedResult<RegistrationJoinAssessmentPeriod.Full> To_RJAPs = RegistrationJoinAssessmentPeriod.App.GetByAssessmentPeriodID(ToAssessmentPeriodID.Value, null);

                // The course filter is applied in memory by replacing PagedData on each of the
                // four results.
                if (OptionalCoursesOnly != null && OptionalCoursesOnly.Count > 0)
                {
                    From_CJAPs.PagedData = From_CJAPs.Where(x => OptionalCoursesOnly.Contains(x.CourseID)).ToList();
                    To_CJAPs.PagedData = To_CJAPs.Where(x => OptionalCoursesOnly.Contains(x.CourseID)).ToList();

                    From_RJAPs.PagedData = From_RJAPs.Where(x => OptionalCoursesOnly.Contains(x.CourseID.Value)).ToList();
                    To_RJAPs.PagedData = To_RJAPs.Where(x => OptionalCoursesOnly.Contains(x.CourseID.Value)).ToList();
                }

                // A course link is added to the target period only if that course has none there
                // yet, and each new link starts with ReleaseToParents false.
                foreach (CourseJoinAssessmentPeriod.Full from_course in From_CJAPs)
                {
                    var existing_course = To_CJAPs.Where(x=>x.CourseID == from_course.CourseID).FirstOrDefault();
                    if (existing_course == null)
                    {
                        CourseJoinAssessmentPeriod new_course = CourseJoinAssessmentPeriod.App.NewWithAssessmentPeriodID( ToAssessmentPeriodID.Value);
                        new_course.CourseID = from_course.CourseID;
                        new_course.ReleaseToParents = false;
                        result += CourseJoinAssessmentPeriod.App.Update(new_course);
                        To_CJAPs.PagedData.Add(new CourseJoinAssessmentPeriod.Full(new_course));
                    }
                }



                foreach (RegistrationJoinAssessmentPeriod.Full reg in From_RJAPs)
                {
                   // is_existing records whether the target already had a join for this
                   // registration; for a join created in this run, every source narrative is
                   // written as a new row below.
                   bool is_existing=true;
                    RegistrationJoinAssessmentPeriod.Full to_join = To_RJAPs.Where(x => x.RegistrationID == reg.RegistrationID).FirstOrDefault();
                    if (to_join == null)
                    {
                        RegistrationJoinAssessmentPeriod new_to = RegistrationJoinAssessmentPeriod.App.NewWithAssessmentPeriodID(ToAssessmentPeriodID.Value);
                        // With CopyAssessments, a new target join takes the assessment, the
                        // published and unpublished scores and the entered percentage from the
                        // source; without it, only the registration is linked.
                        if (CopyAssessments)
                        {
                            new_to.AssessmentID = reg.AssessmentID;
                            new_to.UnpublishedScore = reg.UnpublishedScore;
                            new_to.Score = reg.Score;
                            new_to.PercentageEntered = reg.PercentageEntered;
                        }
                        new_to.RegistrationID = reg.RegistrationID;
                        result += RegistrationJoinAssessmentPeriod.App.Update(new_to);
                        to_join = new RegistrationJoinAssessmentPeriod.Full(new_to);
                        is_existing = false;
                    }
                    else
                    {
                        // An existing target join is only filled, never overwritten: AssessmentID
                        // and PercentageEntered are copied where the target's value is null,
                        // scores are left alone, and the join is saved only if one of them
                        // changed.
                        var updated = false;
                        if (reg.AssessmentID != null && to_join.AssessmentID == null)
                        {
                            to_join.AssessmentID = reg.AssessmentID;
                            updated = true;

                        }
                        if (reg.PercentageEntered != null && to_join.PercentageEntered == null)
                        {
                            to_join.PercentageEntered = reg.PercentageEntered;
                            updated = true;

                        }
                        if (updated)
                        {
                            result += RegistrationJoinAssessmentPeriod.App.Update(to_join);

                        }

                    }

                    

                    if (CopyNarratives)
                    {

                        var forDistinct = AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(reg.RegistrationJoinAssessmentPeriodID, null).PagedData;
                        if (forDistinct != null)
                        {
                            // We could have content for a given NarrativeType.ID for the from ap and an empty string for the same type on the to ap, so we need to pick the non-empty one from the grouping, and if they are all empty, pick the most recently modified one.
                            forDistinct = forDistinct.GroupBy(x => x.AssessmentNarrativeTypeID,
                            (key, group) => group.Count() > 1 ?
                                (group.Where(x => x.NarrativeText == null || x.NarrativeText == "").Count() == group.Count() ?
                                    group.OrderByDescending(x => x.Modified).First() :
                                    group.Where(x => x.NarrativeText != null && x.NarrativeText != "").OrderByDescending(x => x.Modified).First()) :
                                group.First()).ToList();

                            // Target narratives are loaded once per registration and compared with
                            // each source narrative type below.
                            var narratives = AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(to_join.RegistrationJoinAssessmentPeriodID, null);
                            foreach (AssessmentNarrative.Full narrative in forDistinct)
                            {
                                // Picks the target narrative to compare with. If any target
                                // narrative has text, it is the newest non-empty narrative of this
                                // type, or null when there is none; otherwise it is the newest
                                // narrative of this type, empty or not.
                                var list = narratives == null ? null : (narratives.Count(x => x.NarrativeText != null && x.NarrativeText != "") > 0 ? narratives.Where(x => x.AssessmentNarrativeTypeID == narrative.AssessmentNarrativeTypeID && x.NarrativeText != null && x.NarrativeText != "").OrderByDescending(x => x.Modified).FirstOrDefault() : narratives.Where(x => x.AssessmentNarrativeTypeID == narrative.AssessmentNarrativeTypeID).OrderByDescending(x => x.Modified).FirstOrDefault());
                                // A new narrative is written when there is no target match or the
                                // target join was created in this run; otherwise the source text
                                // only fills a matched narrative whose text is empty.
                                if (list == null || is_existing == false)
                                {
                                    AssessmentNarrative newn = AssessmentNarrative.App.NewWithRegistrationJoinAssessmentPeriodID(to_join.RegistrationJoinAssessmentPeriodID);
                                    newn.AssessmentNarrativeTypeID = narrative.AssessmentNarrativeTypeID;
                                    newn.NarrativeText = narrative.NarrativeText;
                                    result += AssessmentNarrative.App.Update(newn);
                                }
                                else
                                {
                                    if (list != null && string.IsNullOrEmpty(list.NarrativeText))
                                    {
                                        list.NarrativeText = narrative.NarrativeText;
                                        result += AssessmentNarrative.App.Update(list);
                                    }
                                }
                            }

                        }
                    }

                    PagedResult<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full> emijrjap_0 =
                        EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByRegistrationJoinAssessmentPeriodID(reg.RegistrationJoinAssessmentPeriodID, null);
                    if (CopyMatrixes && emijrjap_0 != null)
                    {
                        PagedResult<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full> emijrjap_1 =
                            EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByRegistrationJoinAssessmentPeriodID(to_join.RegistrationJoinAssessmentPeriodID, null);
                        // Matrix items are copied only when the target join has none, so an
                        // existing target matrix is kept whole and not merged with the source.
                        if (emijrjap_1 == null || emijrjap_1.Count == 0 )
                        {
                            foreach (EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full item in emijrjap_0)
                            {
                                EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod new_item = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.NewWithRegistrationJoinAssessmentPeriodID(to_join.RegistrationJoinAssessmentPeriodID);
                                new_item.Description = item.Description;
                                new_item.EvaluationMatrixItemID = item.EvaluationMatrixItemID;
                                new_item.EvaluationMatrixScaleItemID = item.EvaluationMatrixScaleItemID;
                                result += EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(new_item);
                            }
                        }
                    }






                }

                // Failed saves do not stop the loops, so a partial copy is reported through the
                // collected results, and the success message is set only when no step added a
                // failure.
                if (result.WasSuccessful)
                    result.Message = "Assessments were copied successfully!";
                return result;

            }
        }
        public class SystemFilters
        {
        }
        /// <summary>
        /// Delete guard linked to AssessmentPeriod by the attribute on that class.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Refuses deletion while any registration join or course join references the period,
            /// reporting the count of each; objects of any other type pass unchecked. Both counts
            /// are read inside a read-committed transaction scope, which is completed only when
            /// nothing blocks the delete.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                AssessmentPeriod asp = to_delete as AssessmentPeriod;
                if (asp == null)
                    return result;
                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    var regas = RegistrationJoinAssessmentPeriod.App.GetByAssessmentPeriodID(asp.AssessmentPeriodID,null);
                    if (regas != null && regas.TotalRecords > 0)
                    {
                        result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Registrations are using this Assessment Period.", regas.TotalRecords));
                    }

                    var countcourses = CourseJoinAssessmentPeriod.App.GetByAssessmentPeriodID(asp.AssessmentPeriodID, null);
                    if (countcourses != null && countcourses.TotalRecords > 0)
                    {
                        result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Courses are using this Assessment Period.", countcourses.TotalRecords));
                    }

                    if (result.WasSuccessful)
                        transaction.Complete();

                    return result;
                }
            }
        }
        #endregion Subclasses

        #region Foreign Key Properties
       /// <summary>
       /// Gives Full its own XML type name and namespace for serialization, apart from those of the
       /// base AssessmentPeriod type.
       /// </summary>
       [System.Xml.Serialization.XmlType("AssessmentPeriodFull", Namespace="https://www.school-platform.example/schemas/AssessmentPeriodFull")]     
public class Full : AssessmentPeriod,
        Galsanex.Common.Lib.Application.IExtend<AssessmentPeriod,AssessmentPeriod.Full>
        {
            /// <summary>
            /// Display field whose name matches a key in AdditionalSelections.
            /// </summary>
            [DataField()]
            [NiceName("Assessment Period Type")]
            public  string AssessmentPeriodTypeTitle{get;set;}
           
            [DataField()]
            [NiceName("Term")]
            public  string TermTitle{get;set;}
           
            /// <summary>
            /// These members carry no DataField attribute; of them, only Include is assigned above,
            /// by GetForBlockCourse.
            /// </summary>
            public string AssessmentEntryType { get; set; }
            public List<RegistrationJoinAssessmentPeriod.Full> RegistrationJoinAssessments { get; set; }
            public List<Student.Full> Students { get; set; }
            public Guid? CourseJoinAssessmentPeriodID { get; set; }
            public bool Include { get; set; }
            public string FeedbackProvided { get; set; }

            /// <summary>
            /// These are not DataField members either, although AdditionalSelections provides
            /// values under the same names.
            /// </summary>
            public string AssessmentPeriodTypeAbbreviation { get; set; }
            public Guid SuperTermID { get; set; }
            public string TermCode { get; set; }
            public Full()
            {
            }
            /// <summary>
            /// Fills this instance from obj through ApplicationCommon.Apply; the query methods call
            /// it inside a LINQ Select to build Full results from data rows.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            /// <summary>
            /// Same as the single-object constructor, taking an array of arguments instead.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }


        #endregion Foreign Key Properties
        #region Pick Lists
        
        
        public class AssessmentPeriodPickList : Galsanex.Common.Admin.Views.PickList
        {
            
            /// <summary>
            /// The key may be a ParameterDictionary, and anything else is treated as an empty one.
            /// Sources are tried in order: a CourseID whose course has a term gives that term's
            /// periods, then a non-empty RegistrationID gives the periods not yet in that
            /// registration, and otherwise Search returns all periods.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var re = new List<PickListItem>();

                // Sorts by PublicMessage by default; the CourseID path does not use this modifier,
                // since it calls GetByTermID with null.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "PublicMessage");

                PagedResult< Galsanex.Platform.Application.AssessmentPeriod.Full> r = null;
                bool is_all = true;
                var param_dict = key as ParameterDictionary ?? new ParameterDictionary();
                if (param_dict != null)
                {
                    var crid = param_dict.GetValueOr<Guid?>("CourseID", default(Guid?));
                    if (crid.HasValue)
                    {
                        var course = Course.App.Get(crid.Value);
                        if (course != null && course.TermID.HasValue)
                        {
                            r = App.GetByTermID(course.TermID.Value, null);
                            is_all = false;
                        }
                    }


                    if (is_all)
                    {
                        // A missing RegistrationID reads as the empty Guid, which is treated as
                        // absent.
                        var regId = param_dict.GetValueOr<Guid>("RegistrationID", default(Guid));
                        if (regId != default(Guid))
                        {
                            r = App.GetNotInRegistration(regId, modifier);
                            is_all = false;
                        }
                    }
                }
                // Narrows the search to one period id; this affects only the registration and
                // all-periods paths, because the course path ignores the modifier.
                if (param_dict != null &&  param_dict.ContainsKey("AssessmentPeriodID"))
                {
                    var id = param_dict["AssessmentPeriodID"];
                    if (id != null)
                    modifier.AddSearch("AssessmentPeriodID", id.ToString() );
                }
                if (is_all)
                    r = App.Search(modifier);

                // A null or empty result gives a single "None to display" item instead of an empty
                // list.
                if (r == null || r.TotalRecords == 0)
                    return new List<PickListItem>
                               {
                                   new PickListItem("None to display")
                               };

                // Items are listed by due date, newest first. Each label is the type title and the
                // due date in the client's time zone in the "g" short date-and-time format, and
                // each value is the period id as a string.
                foreach (AssessmentPeriod.Full ap in r.OrderByDescending(x => x.AssessmentDueDate))
                    re.Add(new PickListItem(
                        string.Format("{0} (due {1:g})", ap.AssessmentPeriodTypeTitle, Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone( ap.AssessmentDueDate) ),
                               Convert.ToString(ap.AssessmentPeriodID)));
                return re;
                               
                               
            }
            /// <summary>
            /// Always reports AssessmentPeriod; the setter discards any value assigned to it.
            /// </summary>
            public override  Type OperatingOnType
            {
                get
                {
                    return typeof (AssessmentPeriod);
                }
                set
                {
                }
            }
            
         /// <summary>
         /// Names AssessmentPeriodView as the finder type for this pick list.
         /// </summary>
         public override Type FinderType
            {
               get
               {
                  return typeof(Views.AssessmentPeriodView);
               }
            }
        }
        #endregion Pick Lists
    }
}
