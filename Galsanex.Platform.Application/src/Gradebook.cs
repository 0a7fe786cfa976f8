/*
 * Represents a gradebook row (tw_Gradebook) and the static logic around it, most of which keys a
 * gradebook by its course. App looks up a course's gradebook, creates one when grading is enabled,
 * builds the grading view for a course and filters out students who have left, copies gradebooks
 * with their categories and optionally their entries between courses in one transaction, and
 * refuses to change the scale template while registrations use it. CascadingDelete runs before a
 * delete: it blocks when any grade is entered or when special notations exist, and otherwise asks
 * for confirmation before removing scale items and categories. Full adds display titles and
 * registrations, and GradebookPickList lists gradebooks by title.
 */
using System;
using System.Data.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using System.Transactions;
using System.Linq;

namespace Galsanex.Platform.Application
{
    [Gradebook.CascadingDelete]
    public partial class Gradebook : GalsanexPlatformObject<Gradebook, Galsanex.Platform.Application.Data.tw_Gradebook>
    {
        #region Properties
        
        /// <summary>
        /// Primary key, filled with a new Guid when the record is created; it is hidden and
        /// disabled in forms. CopyFrom and EnableGradingForCourse rely on this being set by New()
        /// before they use the new gradebook's ID.
        /// </summary>
        [PrimaryKey]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [NiceName("Gradebook")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid GradebookID { get; set; }
        
        
        /// <summary>
        /// Required link to the owning course, marked UniqueValue. GetByCourse looks a gradebook up
        /// by this value and takes the first match.
        /// </summary>
        [IsRequired]
        [UniqueValue]
        [ForeignKey(typeof(Galsanex.Platform.Application.Course), "Title", "CourseTitle", "Course")]
        [NiceName("Course")]
        [Sortable]
        [PicklistField(PicklistName=typeof(Galsanex.Platform.Application.Course.CoursePickList), Mode = PicklistMode.PicklistPlus)]
        [DataField]
        [DoNotEncode]
        public Guid CourseID { get; set; }
        
        
        /// <summary>
        /// Optional link to the grade scale template, chosen from the template picklist.
        /// Update(Guid, ParameterDictionary) rejects a change to this value while registrations use
        /// the gradebook's scale.
        /// </summary>
        [ForeignKey(typeof(Galsanex.Platform.Application.GradebookScaleTemplate), "Title", "GradebookScaleTemplateTitle", "Gradebook Scale Template")]
        [NiceName("Gradebook Scale Template")]
        [Sortable]
        [PicklistField(PicklistName=typeof(Galsanex.Platform.Application.GradebookScaleTemplate.GradebookScaleTemplatePickList), Mode = PicklistMode.PicklistPlus)]
        [DataField]
        [DoNotEncode]
        public Guid GradebookScaleTemplateID { get; set; }
        
        
        /// <summary>
        /// Required, up to 100 characters. EnableGradingForCourse and GetNewForCourse fill it as
        /// the course title followed by " Gradebook".
        /// </summary>
        [IsRequired]
        [StringLength(100)]
        [NewValue("")]
        [NiceName("Title")]
        [Sortable]
        [Searchable]
        [DataField]
        [DoNotEncode]
        public string Title { get; set; }
        
        
        /// <summary>
        /// When true, IsCurrentSetupValid reports the setup as invalid until at least one category
        /// exists for this gradebook.
        /// </summary>
        [IsRequired]
        [NewValue(true)]
        [NiceName("Use Gradebook Categories", "Gradebook categories can be applied to your assignments. Each category will have it's own grade score comprised of the grades your student's earn on the assignments in that category.<br /><br />(Optional) You may also assign different weights to your categories so that some may be worth more than others.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool UseGradebookCategories { get; set; }
        
        
        /// <summary>
        /// Copied by CopyFrom along with UseGradebookCategories.
        /// </summary>
        [IsRequired]
        [NewValue(true)]
        [NiceName("Use Gradebook Category Weighting", "Category weighting allows teachers to assign different levels of 'weight' to particular assignments within a course. The value of an assignment is determined by the weight of the category that it falls under. For example, an assignment under the 'Tests' category, such as a final test, may be given more 'weight' in determining a course grade than an individual homework assignment in the 'Homework' category, which may reflect only a small percentage of the final grade. If you leave this unchecked, then the final grade will be determined by the value of the assignments alone and the system will ignore category weights altogether (if there are multiple categories, they will all be worth the same).")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool UseGradbookCategoryWeighting { get; set; }
        
        
        /// <summary>
        /// Shown as "Use Snapshot Period" and defaults to false; it is not among the fields
        /// CopyFrom copies.
        /// </summary>
        [IsRequired]
        [NewValue(false)]
        [NiceName("Use Snapshot Period", "Often, schools may elect to use two or more \"periods\" during a term to assess a student and generate different kinds of reports. For example, a school may use a <strong>mid term</strong> period to create progress reports and an <strong>end of term</strong> period to create final reports.<br /><br />When using snapshot periods in the gradebook, the main benefit is to allow teachers to generate an additional kind of gradebook snapshot. By default, teachers can generate snapshots for the entire school year or for a specific date range. If your gradebook requires snapshot periods, you can generate an additional kind of snapshot based on a specific snapshot period which shows grade totals only for the assignments designated to be in that period.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool UseGradingPeriod { get; set; }
        
        
        /// <summary>
        /// Defaults to true on new records and is copied by CopyFrom.
        /// </summary>
        [IsRequired]
        [NewValue(true)]
        [NiceName("Include Final")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool IncludeFinal { get; set; }
        
        
        /// <summary>
        /// Integer that defaults to 2 on new records; CopyFrom copies it unchanged.
        /// </summary>
        [IsRequired]
        [NewValue(2)]
        [NiceName("Rounding")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int Rounding { get; set; }
        
        
        /// <summary>
        /// Optional and searchable, up to 50 characters.
        /// </summary>
        [StringLength(50)]
        [NewValue("")]
        [NiceName("Display Type")]
        [Sortable]
        [Searchable]
        [DataField]
        [DoNotEncode]
        public string DisplayType { get; set; }
        
        
        /// <summary>
        /// Set to the current date when the record is created, and read-only in forms.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.CurrentDate)]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        public DateTime Created { get; set; }
        
        
        /// <summary>
        /// Nullable ID of the creating user; disabled in forms.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        public Guid? CreatedBy { get; set; }
        
        
        /// <summary>
        /// Defaults to the current date when the record is created, and read-only in forms.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.CurrentDate)]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        public DateTime Modified { get; set; }
        
        
        /// <summary>
        /// Nullable ID of the last modifying user; disabled in forms.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        public Guid? ModifiedBy { get; set; }
        
        #endregion
        
        #region Constructors
        
        public Gradebook() {}
        /// <summary>
        /// Wraps an existing tw_Gradebook data row through the base class.
        /// </summary>
        public Gradebook(Galsanex.Platform.Application.Data.tw_Gradebook obj) : base(obj) {}
        
        #endregion Constructors
        
        #region Methods
        
        /// <summary>
        /// Each call returns a new PlatformDataContext, so the caller owns it and must dispose it,
        /// as the App methods do with using blocks. CommandTimeout is in seconds, so 36000 allows a
        /// command to run for ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        
        /// <summary>
        /// Lets static App code reach the instance GetDataContext by building a throwaway
        /// Gradebook; every read yields a fresh context.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new Gradebook().GetDataContext() as Data.PlatformDataContext;
            }
        }
        
        /// <summary>
        /// Always throws, so any caller that asks this type for its system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type Gradebook does not have its SystemClassId set!");
        }
        
        public override string SecurableName
        {
            get
            {
                // Name under which access to gradebooks is checked.
                return "Gradebook";
            }
        }
        
        #endregion Methods
        
        #region Classes
        
        public partial class App : GalsanexCrudApplicationLogic<Gradebook, Galsanex.Platform.Application.Data.tw_Gradebook, Galsanex.Platform.Application.Gradebook.Full, System.Guid, Gradebook.App>
        {
            
            /// <summary>
            /// Adds a CourseID-style column filter on GradebookScaleTemplateID to the caller's
            /// modifier, or to a new one when null, then searches. The passed modifier is changed
            /// in place, so reusing it keeps the filter.
            /// </summary>
            public static PagedResult<Gradebook.Full> GetByGradebookScaleTemplateID(System.Guid GradebookScaleTemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("GradebookScaleTemplateID", "System.Guid", GradebookScaleTemplateID.ToString()));
                return Search(modifier);
            }
            
            
            /// <summary>
            /// Creates an unsaved gradebook with the template preset through the
            /// ParameterDictionary given to New.
            /// </summary>
            public static Gradebook NewWithGradebookScaleTemplateID(System.Guid GradebookScaleTemplateID)
            {
                Gradebook toReturn = New(new ParameterDictionary()
				.AddTo("GradebookScaleTemplateID", GradebookScaleTemplateID));
                return toReturn;
            }
            
            
            
            /// <summary>
            /// Same pattern as the template lookup: the CourseID filter is added to the caller's
            /// modifier in place, then the search runs.
            /// </summary>
            public static PagedResult<Gradebook.Full> GetByCourseID(System.Guid CourseID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("CourseID", "System.Guid", CourseID.ToString()));
                return Search(modifier);
            }
            
            
            /// <summary>
            /// Creates an unsaved gradebook whose CourseID is preset; EnableGradingForCourse builds
            /// on this.
            /// </summary>
            public static Gradebook NewWithCourseID(System.Guid CourseID)
            {
                Gradebook toReturn = New(new ParameterDictionary()
				.AddTo("CourseID", CourseID));
                return toReturn;
            }
            
            /// <summary>
            /// The entry is used only to find its GradebookID. The grading shape is then built for
            /// that gradebook, limited by period, category and the one registration, and the first
            /// registration's Summary is returned. The result is null when the entry does not exist
            /// or no registration comes back.
            /// </summary>
            public static GradebookEntry.Full GetSummaryFor(System.Guid GradebookEntryID, System.Guid RegistrationID, Guid? CourseJoinAssessmentPeriodID, Guid? GradebookCategoryID)
            {
                var entry = GradebookEntry.App.GetFull(GradebookEntryID);
                if (entry == null) return null;

                var gbf = GetFullGradingShape(entry.GradebookID, CourseJoinAssessmentPeriodID, GradebookCategoryID, RegistrationID);

                if (gbf != null && gbf.Registrations != null && gbf.Registrations.Count > 0)
                {
                    return gbf.Registrations[0].Summary;
                }

                return null;
            }

            /// <summary>
            /// Returns false only when the course has a gradebook with categories turned on and no
            /// category exists. A course with no gradebook, or with categories off, counts as
            /// valid.
            /// </summary>
            public static bool IsCurrentSetupValid(Guid CourseID)
            {
                Gradebook.Full fu = GetByCourse(CourseID);

                if (fu != null)
                {
                    if (fu.UseGradebookCategories)
                    {
                        PagedResult<GradebookCategory.Full> cats = GradebookCategory.App.GetByGradebookID(fu.GradebookID, null);
                        return cats.Count() > 0;
                    }
                }

                return true;
            }

            /// <summary>
            /// Idempotent: if the course already has a gradebook, it returns success without
            /// changes. Otherwise it saves a new one titled from the course, e.g. "Biology" becomes
            /// "Biology Gradebook", with the given scale template, and merges the save results.
            /// </summary>
            public static ValidationResultCollection EnableGradingForCourse(Guid CourseID, Guid GradebookScaleTemplateID)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                var existing = GetByCourse(CourseID);
                if (existing != null) return vrc;

                Course fuc = Course.App.Get(CourseID);

                Gradebook fu = NewWithCourseID(CourseID);
                fu.Title = fuc.Title + " Gradebook";
                fu.GradebookScaleTemplateID = GradebookScaleTemplateID;

                vrc += Update(fu);

                return vrc;
            }

            /// <summary>
            /// FirstOrDefault runs the query before the using block disposes the context, and it
            /// returns null when the course has no gradebook.
            /// </summary>
            public static Gradebook.Full GetByCourse(Guid CourseID)
            {
                using (var ctx = (NewDataContext))
                {
                    return (from gb in ctx.tw_Gradebooks
                            where gb.CourseID == CourseID
                            select new Gradebook.Full(gb)
                            {
                                Title = gb.Title
                            }).FirstOrDefault();
                }
            }

            /// <summary>
            /// Builds the full grading shape for the course's gradebook and then filters its
            /// registrations by ShowLeft. It throws BigException when the course has no gradebook,
            /// and it sets HasGradebook on the result.
            /// </summary>
            public static Gradebook.Full GetFullGradingShapeForCourse(Guid CourseID, Guid? CourseJoinAssessmentPeriodID, Guid? FilterGradebookCategoryID, 
			Guid? RegistrationID, bool OnlyIfExists, string ShowLeft)
            {
                // When a client default filter is configured, it replaces an empty ShowLeft; a
                // value the caller supplies is kept.
                if (!string.IsNullOrEmpty(ClientSettings.DefaultFilterForGradebook.GetValue()))
                    ShowLeft = string.IsNullOrEmpty(ShowLeft) ? ClientSettings.DefaultFilterForGradebook.GetValue() : ShowLeft;

                Gradebook.Full grading = GetByCourse(CourseID);

                if (grading == null)
                {
                    throw new BigException("The course is not setup for grading yet!");
                }

                Gradebook.Full fu = GetFullGradingShape(grading.GradebookID, CourseJoinAssessmentPeriodID, FilterGradebookCategoryID, RegistrationID);
                fu.HasGradebook = true;

                // Empty or "Hide" keeps registrations that have not left, plus Graduated ones
                // whose LeftDate is now or later. For example, a student graduating next week
                // stays, while one who withdrew yesterday is dropped. "Show" and any unrecognised
                // value leave the list unchanged.
                if (string.IsNullOrEmpty(ShowLeft) || ShowLeft == "Hide")
                {
                    fu.Registrations = fu.Registrations.Where(x => (!x.Left) ||
						(x.LeftStatus == "Graduated" && x.LeftDate.ToDateTime() >= System.DateTime.Now)).ToList();
                }
                else if (ShowLeft == "Show")
                {
                    
                }
                else if (ShowLeft == "OnlyLeft")
                {
                    // Keeps only the registrations flagged as having left, whatever their status.
                    fu.Registrations = fu.Registrations.Where(x => x.Left).ToList();
                }
                
                return fu;
            }

            /// <summary>
            /// Returns every registration-entry row of this gradebook that has any of Points,
            /// GradebookScaleItemID or OutOfPoints set. ToList runs inside the using block so the
            /// rows load before the context is disposed.
            /// </summary>
            public static List<RegistrationJoinGradebookEntry> GetNonEmptyEntriesForGradebook(Guid GradebookID)
            {

                using (var ctx = (NewDataContext))
                {
                    var results = from gbe in ctx.tw_RegistrationJoinGradebookEntries
                                  where (gbe.tw_GradebookEntry.GradebookID == GradebookID &&
				(gbe.Points != null || gbe.GradebookScaleItemID != null || gbe.OutOfPoints != null))
                                  select new RegistrationJoinGradebookEntry(gbe);
                    return results.ToList();
                }
            }

            /// <summary>
            /// Runs in one read-committed scope. For each gradebook of the source course, it saves
            /// a new gradebook on the target course with the listed settings copied, then copies
            /// its categories and, when asked, its entries into the new GradebookID. trx.Complete
            /// is called only if every step succeeded, so a failure anywhere leaves the scope
            /// uncommitted.
            /// </summary>
            public static ValidationResultCollection CopyFrom(Guid FromCourseID, Guid CourseID, bool IncludeAssignments, List<Guid> GradebookIDs = null)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                
                using (TransactionScope trx = TransactionHelper.NewReadCommitted())
                {
                    PagedResult<Gradebook.Full> courseGradebooks = GetByCourseID(FromCourseID, null);

                    foreach (Gradebook.Full fuGradebook in courseGradebooks)
                    {
                        // A null list copies every gradebook, while an empty list copies none.
                        if (GradebookIDs != null && !GradebookIDs.Contains(fuGradebook.GradebookID)) continue;
                        Gradebook toUpdate = New();
                        toUpdate.CourseID = CourseID;
                        toUpdate.DisplayType = fuGradebook.DisplayType;
                        toUpdate.GradebookScaleTemplateID = fuGradebook.GradebookScaleTemplateID;
                        toUpdate.IncludeFinal = fuGradebook.IncludeFinal;
                        toUpdate.Rounding = fuGradebook.Rounding;
                        toUpdate.Title = fuGradebook.Title;
                        toUpdate.UseGradbookCategoryWeighting = fuGradebook.UseGradbookCategoryWeighting;
                        toUpdate.UseGradebookCategories = fuGradebook.UseGradebookCategories;

                        vrc += Update(toUpdate);

                        // Stops copying further gradebooks once a save fails; since vrc is then
                        // unsuccessful, the scope below is not completed.
                        if (!vrc.WasSuccessful) break; // get outta here

                        // Categories
                        vrc += GradebookCategory.App.CopyFrom(fuGradebook.GradebookID, toUpdate.GradebookID);

                        if (IncludeAssignments)
                            vrc += GradebookEntry.App.CopyFrom(fuGradebook.GradebookID, toUpdate.GradebookID);
                    }

                    // Completing only on full success keeps the copies all-or-nothing within this
                    // scope.
                    if (vrc.WasSuccessful) trx.Complete();
                }

                return vrc;
            }

            /// <summary>
            /// Returns null when nobody is logged in. Otherwise it lists courses other than
            /// CourseID that have at least one gradebook and that the logged-in person teaches,
            /// ordered by title, starting from Course.App.search_query. The list is built before
            /// the context is disposed.
            /// </summary>
            public static List<Course.Full> GetPossibleCopyTargets(Guid CourseID)
            {
                var person = Person.App.GetLoggedInPerson();

                if (person == null) return null;

                using (var ctx = (NewDataContext))
                {
                    var query = from course in Course.App.search_query(ctx, null)
                                where course.CourseID != CourseID && 
					ctx.tw_Gradebooks.Where(gb => gb.CourseID == course.CourseID).Count() > 0 &&
					ctx.tw_CourseJoinTeachers.Where(cjt => cjt.CourseID == course.CourseID && cjt.tw_Teacher.PersonID == person.PersonID).Count() > 0
                                orderby course.Title
                                select new Course.Full(course) { Title = course.Title };

                    var results = query.ToList();

                    return results;
                }
            }
            
            /// <summary>
            /// Returns an unsaved Full with default values. If the course exists, its title fills
            /// CourseTitle, and Title becomes e.g. "History Gradebook"; otherwise both titles keep
            /// their defaults.
            /// </summary>
            public static Gradebook.Full GetNewForCourse(Guid CourseID)
            {
                Gradebook.Full toReturn = new Gradebook.Full(New());

                var course = Course.App.Get(CourseID);
                if (course != null)
                {
                    toReturn.CourseTitle = course.Title;
                    toReturn.Title = string.Format("{0} Gradebook", course.Title);
                }

                return toReturn;
            }

            /// <summary>
            /// Guards the scale template. When the record exists and the changes carry a template
            /// ID that differs from the stored one, it refuses if GetUsingScale finds any rows for
            /// this gradebook. If the key is absent or the value matches, the check is skipped.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                Gradebook fu = Get(PrimaryKeyID);
                Guid? NewGradebookScaleTemplateID = Changes.GetValueOr<Guid?>("GradebookScaleTemplateID");

                if (fu != null && NewGradebookScaleTemplateID.HasValue &&
                    fu.GradebookScaleTemplateID != NewGradebookScaleTemplateID.Value)
                {
                    // Check if it is being used
                    var inUse = RegistrationJoinGradebookEntry.App.GetUsingScale(PrimaryKeyID);

                    if (inUse.Count > 0)
                    {
                        // The message is keyed to the GradebookScaleTemplateID field so it can
                        // appear beside that input.
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        vrc.AddResult("GradebookScaleTemplateID", "The Gradebook Scale cannot be changed because some registrations are currently using it.");
                        return vrc;
                    }
                }
                // The base class is named explicitly because an unqualified Update with these
                // arguments would call this method again and recurse.
                return GalsanexCrudApplicationLogic<Gradebook, Galsanex.Platform.Application.Data.tw_Gradebook, Gradebook.Full, Guid, Gradebook.App>.Update(PrimaryKeyID, Changes);
            }
            
        }
        
        #endregion Classes
        
        #region SystemFilters
        
        public class SystemFilters
        {
        }
                        
        #endregion SystemFilters
        
        #region CascadingDelete
        
        /// <summary>
        /// Attached to Gradebook through the CascadingDelete attribute on the class and called
        /// before a gradebook is deleted.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            
            
            /// <summary>
            /// Order matters: any entered grade blocks at once. Scale items and categories are then
            /// either deleted, when Confirmed, or counted into a confirmation message. Special
            /// notations always block. The scope is completed only if every result succeeded.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                
                Gradebook fu = to_delete as Gradebook;
                // An object that is not a Gradebook passes with success and no checks.
                if (fu == null) return vrc;
                
                using (TransactionScope trx = TransactionHelper.NewReadCommitted())
                {
                    // IF Any Grades being given out (Anything)
                    var entriesWithGrade = Gradebook.App.GetNonEmptyEntriesForGradebook(fu.GradebookID);

                    if (entriesWithGrade != null && entriesWithGrade.Count > 0)
                    {
                        // For example, 3 graded rows give "Cannot delete because <b>3</b>
                        // Gradebook Entries have a grade entered.", and the early return skips all
                        // deletions.
                        vrc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Gradebook Entries have a grade entered.",
                            entriesWithGrade.Count));

                        return vrc;
                    }

                    string confirm = "";
                    int totalRecords = 0;


                    var scaleItems = GradebookScaleItem.App.GetByGradebookID(fu.GradebookID, null);
                    if (scaleItems != null && scaleItems.TotalRecords > 0)
                    {
                        // With confirmation, each scale item is deleted through its own App.Delete
                        // with the confirmed flag, and each result is merged.
                        if (Confirmed)
                        {
                            foreach (var si in scaleItems)
                                vrc += GradebookScaleItem.App.Delete(si.GradebookScaleItemID, true);
                        }
                        else
                        {
                            // Without confirmation, nothing is deleted; GetValueOrDefault turns a
                            // null total into 0, which adds no line to the message.
                            totalRecords = scaleItems.TotalRecords.GetValueOrDefault();
                            if (totalRecords > 0) confirm += string.Format("<b>{0}</b> Gradebook Scale Items will also be deleted.<br/>", totalRecords);
                        }
                    }
                    

                    // Special notations block even when Confirmed. Any scale items deleted above
                    // in this scope are then left uncommitted, because trx.Complete is skipped.
                    var specialNotations = GradebookSpecialNotationItem.App.GetByGradebookID(fu.GradebookID, null);
                    if (specialNotations != null && specialNotations.TotalRecords > 0)
                        vrc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Gradebook Special Notation Items are using this Gradebooks for Gradebook", specialNotations.TotalRecords));

                    totalRecords = 0;
                    var gradebookCategories = GradebookCategory.App.GetByGradebookID(fu.GradebookID, null);
                    if (gradebookCategories != null && gradebookCategories.TotalRecords > 0)
                    {

                        if (Confirmed)
                        {
                            foreach (var gc in gradebookCategories)
                                vrc += GradebookCategory.App.Delete(gc.GradebookCategoryID, true);
                        }
                        else
                        {
                            totalRecords = gradebookCategories.TotalRecords.GetValueOrDefault();
                            if (totalRecords > 0) confirm += string.Format("<b>{0}</b> Gradebook Categories will also be deleted.<br/>", totalRecords);
                        }
                    }

                    // The first, unconfirmed call returns a Confirm-level result listing what
                    // would go. For example, 4 scale items and 2 categories give two lines under
                    // "Are you sure you want to delete this record?". A call with Confirmed true
                    // deletes them instead of counting.
                    if (!string.IsNullOrEmpty(confirm) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + confirm
                        });

                    if (vrc.WasSuccessful) trx.Complete();
                    return vrc;
                }
            }
        }
        
        #endregion CascadingDelete
        
        #region Full
        
        /// <summary>
        /// XML type name and namespace used when Full is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlType("GradebookFull", Namespace = "https://www.gradebook-schemas.example/schemas/GradebookFull")]
        public class Full : Gradebook, IExtend<Gradebook, Full>
        {
            public Full() { }

            /// <summary>
            /// Copies matching values from any object through ApplicationCommon.Apply. GetByCourse
            /// passes tw_Gradebook rows and GetNewForCourse passes a new Gradebook.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(Object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Display title named by the ForeignKey attribute on GradebookScaleTemplateID.
            /// </summary>
            [DataField]
            [NiceName("Gradebook Scale Template")]
            public string GradebookScaleTemplateTitle { get; set; }
            
            /// <summary>
            /// Display title named by the ForeignKey attribute on CourseID; GetNewForCourse fills
            /// it from the course.
            /// </summary>
            [DataField]
            [NiceName("Course")]
            public string CourseTitle { get; set; }

            /// <summary>
            /// Filled by the grading shape. GetFullGradingShapeForCourse filters this list by
            /// ShowLeft, and GetSummaryFor reads its first element.
            /// </summary>
            public List<Registration.Full> Registrations { get; set; }

            public Guid? CourseJoinAssessmentPeriodID { get; set; }

            /// <summary>
            /// Set to true by GetFullGradingShapeForCourse once a gradebook has been found.
            /// </summary>
            public bool HasGradebook { get; set; }
        }
        
        #endregion Full

        #region PickList

        /// <summary>
        /// Picklist of gradebooks sorted by title, with each item's value being the GradebookID as
        /// a string.
        /// </summary>
        public class GradebookPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> toReturn = new List<PickListItem>();

                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Gradebook.Full> tosearch = null;
                
                bool proceed = true;
                // A key that is not a ParameterDictionary becomes an empty one, so no filter is
                // added and all gradebooks are listed.
                ParameterDictionary ParentKeys = key as ParameterDictionary ?? new ParameterDictionary();

                // A non-null GradebookID parent key narrows the search to that value.
                if (ParentKeys != null && ParentKeys.Keys.Contains("GradebookID"))
                {
                    object GradebookIDValue = ParentKeys["GradebookID"];
                    if (GradebookIDValue != null) modifier.AddSearch("GradebookID", GradebookIDValue.ToString());
                }
                


                if (proceed) tosearch = Gradebook.App.Search(modifier);

                // An empty result gives one "None to display" item with a null value, so the list
                // is never empty.
                if (tosearch == null || tosearch.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (Gradebook.Full fu in tosearch)
                        toReturn.Add(new PickListItem(Convert.ToString(fu.Title), Convert.ToString(fu.GradebookID)));
                }

                return toReturn;
            }

            /// <summary>
            /// Always reports Gradebook; assignments to the setter are ignored.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Gradebook); } set { } }

            /// <summary>
            /// View type used to find gradebooks from this picklist.
            /// </summary>
            public override Type FinderType { get { return typeof(Views.GradebookView); } }
        }

        #endregion PickList
    }
}
