/*
 * Defines the teacher record, stored in tw_Teacher, which links a person to an application role
 * type and carries an active flag and audit stamps, along with nested classes for queries,
 * validation, delete rules, a wider display shape and a picklist. The static methods in App start
 * from search_query and then either apply a QueryModifier for filtering and paging or take the
 * first match. Each of them opens its own data context through NewDataContext. Validates allows
 * only one teacher per person and role type, and CascadingDelete runs before a delete. Combine
 * moves or merges one person's teachers onto another person, and Full holds the joined titles that
 * pickers and views display.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The Validates and CascadingDelete attributes are the nested classes of those names declared
    /// further down in this type.
    /// </summary>
    [SystemApplicationRole("TEACHER", "Teacher")]
    [GenerateOrder("TeacherID", "PersonID", "DepartmentID", "Active")]
    [Teacher.Validates]
    [Teacher.CascadingDelete]
    public class Teacher : GalsanexPlatformObject<Teacher, tw_Teacher>, IFilterable, ITitleExpression<tw_Teacher>
    {
        /// <summary>
        /// A new record gets its key from a special NewValue code rather than from a literal Guid,
        /// and the field is hidden and disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue((NewValue.SpecialValue)(-666666))]
        [IsRequired]
        [NiceName("Teacher")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid TeacherID { get; set; }

        /// <summary>
        /// The person is chosen through the person picklist, and after a pick or a new entry the
        /// returned title is built as "{{Firstname}} {{Lastname}}".
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), AllowNew = false, Mode = PicklistMode.OfflimitsSearchPageAndFocusJITOutputOnPrimaryKeyUsingTraitsPickList, JITDisplayPropertyName = "PersonTitle", FinderEditReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid PersonID { get; set; }

        /// <summary>
        /// This is a foreign key to ApplicationRoleType, whose Title appears as
        /// ApplicationRoleTypeTitle on Full; App.ApplyAdditionalNewValues and NewWithAppRole fill
        /// it in for new records.
        /// </summary>
        [PicklistField(PicklistName = typeof(TeacherApplicationRoleTypePicklist), Mode = PicklistMode.AllowSearchPageAndPickListSearch)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue((NewValue.SpecialValue)(-666664))]
        public Guid ApplicationRoleTypeID { get; set; }

        /// <summary>
        /// New records start active, and the value renders as a span with the tw-active or
        /// tw-inactive class.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified use the same special NewValue code and are disabled, so users
        /// cannot edit them in forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue((NewValue.SpecialValue)(-666665))]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public Teacher() : base()
        {

        }

        public Teacher(tw_Teacher obj)
            : base(obj)
        {

        }

        /// <summary>
        /// Every call builds a new PlatformDataContext, and the caller owns it and must dispose it.
        /// The LINQ to SQL CommandTimeout is in seconds, so 36000 allows ten hours per command.
        /// </summary>
        public override DataContext GetDataContext()
        {
            var result = new PlatformDataContext(GetConnectionString());
            result.CommandTimeout = 36000;
            return result;
        }

        /// <summary>
        /// A throwaway Teacher is created only to reach the instance method GetDataContext. Each
        /// read returns a new context, which the callers wrap in using blocks.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Teacher().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// This counts the teachers that match a saved filter or filter condition. It builds the
        /// standard search query and applies a modifier that sets only FilterID. Count runs inside
        /// the using block, so the query executes before the context is disposed.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var mod = new QueryModifier();
            mod.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                var query = GalsanexCrudApplicationLogicBase<Teacher, tw_Teacher, Teacher.Full, Teacher.App>.search_query(ctx, mod);
                var result = WhereExtensions.Apply(query, ctx, mod).Count();
                return result;
            }
        }

        Expression<Func<tw_Teacher, string>> ITitleExpression<tw_Teacher>.GetTitleExpression(DataContext ctx)
        {
            // The title is the linked person's "Lastname, Firstname", for example "Smith, Ann". It
            // is written as a subquery so it can be translated into SQL inside other teacher
            // queries, and it yields null when no person row matches.
            return t => ctx.GetTable<tw_Person>().Where(p => p.PersonID == t.PersonID).Select(p => p.Lastname + ", " + p.Firstname).FirstOrDefault();
        }

        /// <summary>
        /// Update passes this class id to MetaDataValue.App.ValidateAndReconcile when it syncs
        /// metadata.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 12;
        }

        public override string SecurableName
        {
            get
            {
                return "Teacher";
            }
        }

        public class App : GalsanexCrudApplicationLogic<Teacher, tw_Teacher, Teacher.Full, Guid, Teacher.App>
        {
            /// <summary>
            /// This returns the teachers that have no CourseJoinTeacher row for the given course,
            /// using a NOT IN style subquery. Apply runs inside the using block, so the paged query
            /// executes while the context is still open.
            /// </summary>
            public static PagedResult<Teacher.Full> GetNotInCourse(Guid CourseID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = CourseJoinTeacher.App.table(ctx);
                    return
                    search_query(ctx, modifier)
                    .Where(a => !table.Where(b => b.CourseID == CourseID).Select(b => b.TeacherID).Contains(a.TeacherID))
                    .Apply(ctx, modifier);
                }
            }



            /// <summary>
            /// This works like GetNotInCourse but excludes the teachers already linked to the given
            /// course template.
            /// </summary>
            public static PagedResult<Teacher.Full> GetNotInCourseTemplate(Guid CourseTemplateID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = CourseTemplateJoinTeacher.App.table(ctx);
                    return
                    search_query(ctx, modifier)
                    .Where(a => !table.Where(b => b.CourseTemplateID == CourseTemplateID).Select(b => b.TeacherID).Contains(a.TeacherID))
                    .Apply(ctx, modifier);
                }
            }


            /// <summary>
            /// The column filter is added to the caller's modifier object itself, so a modifier
            /// reused after this call still carries the role type filter.
            /// </summary>
            public static PagedResult<Teacher.Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// The role type is preset through the parameter dictionary given to New, so the value
            /// passes through the same path as any other new value.
            /// </summary>
            public static Teacher NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                var result = New(new ParameterDictionary()
                    .AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID)
                    );
                return result;
            }
            /// <summary>
            /// Like GetByApplicationRoleTypeID, this adds its PersonID filter to the modifier the
            /// caller passes in.
            /// </summary>
            public static PagedResult<Teacher.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
                return Search(modifier);
            }

            public static Teacher NewWithPersonID(Guid PersonID)
            {
                var result = New(new ParameterDictionary()
                    .AddTo("PersonID", PersonID)
                    );
                return result;
            }

            /// <summary>
            /// This hides the base method and sets the role type to whatever GetOrCreateDefaultFor
            /// returns for the TEACHER role and "Full Time". The teacher passed in is changed in
            /// place and returned.
            /// </summary>
            public new static Teacher ApplyAdditionalNewValues(Teacher teacher)
            {
                teacher.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("TEACHER", "Full Time");
                return teacher;
            }

            /// <summary>
            /// This returns the first teacher that has both the given person and the given role
            /// type, or null if there is none. Validates uses it to find duplicates.
            /// </summary>
            public static Teacher.Full Get(Guid PersonID, Guid ApplicationRoleTypeID)
            {
                using (var ctx = NewDataContext)
                {
                    return search_query(ctx, null).Where(x => x.PersonID == PersonID && x.ApplicationRoleTypeID == ApplicationRoleTypeID).FirstOrDefault();
                }
            }

            /// <summary>
            /// This lists the teachers that are the Default teacher on at least one course template
            /// link, sorted by PersonTitle. Each result is projected into a new Full that copies
            /// PersonTitle across. The list is not paged.
            /// </summary>
            public static List<Teacher.Full> GetForCourseTemplateFilter()
            {
                using (var ctx = NewDataContext)
                {
                    var result = search_query(ctx, null)
                    .Where(t => ctx.tw_CourseTemplateJoinTeachers.Where(cjt => cjt.Default).Select(cjt => cjt.TeacherID).Contains(t.TeacherID))
                    .OrderBy(t => t.PersonTitle)
                    .Select(t => new Full(t) { PersonTitle = t.PersonTitle })
                    .ToList();
                    return result;
                }
            }
            /// <summary>
            /// Names are matched exactly through a join to tw_Persons. The result is a plain
            /// Teacher, not a Full, and it is the first match when several people share the name,
            /// or null when none do.
            /// </summary>
            public static Teacher Get(string Firstname, string Lastname)
            {
                using (var ctx = NewDataContext)
                {
                    var result = (
                        from p in ctx.tw_Persons
                        join t in ctx.tw_Teachers on p.PersonID equals t.PersonID
                        where p.Firstname == Firstname && p.Lastname == Lastname
                        select new Galsanex.Platform.Application.Teacher(t)
                    ).FirstOrDefault();
                    return result;
                }
            }

            /// <summary>
            /// The terms covering the current UTC time are looked up first. If none cover it, count
            /// is 0, the term clause is true, and every active teacher passes. Otherwise a teacher
            /// must have at least one course link in one of those terms. The results are sorted by
            /// last name and then first name.
            /// </summary>
            public static PagedResult<Teacher.Full> GetActiveForActiveTerms(QueryModifier modifier = null)
            {
                var term_ids = Term.App.GetByDate(DateTime.UtcNow).Select(x => (Guid?)x.TermID);
                var count = term_ids.Count();
                using (var ctx = NewDataContext)
                {
                    var result =
                         (from t in search_query(ctx, modifier)
                          join p in ctx.tw_Persons on t.PersonID equals p.PersonID
                          where t.Active && (count == 0 || (from cjt in ctx.tw_CourseJoinTeachers
                                                            join c in ctx.tw_Courses on cjt.CourseID equals c.CourseID
                                                            where cjt.TeacherID == t.TeacherID && term_ids.Contains(c.TermID)
                                                            select cjt).Count() > 0)
                          orderby p.Lastname, p.Firstname
                          select t
                    ).Apply(ctx, modifier);
                    return result;
                }
            }

            /// <summary>
            /// This has the same join and sort as GetActiveForActiveTerms but without the term
            /// check, so every active teacher matches.
            /// </summary>
            public static PagedResult<Teacher.Full> GetActive(QueryModifier modifier = null)
            {

                using (var ctx = NewDataContext)
                {
                    var result =
                         (from t in search_query(ctx, modifier)
                          join p in ctx.tw_Persons on t.PersonID equals p.PersonID
                          where t.Active
                          orderby p.Lastname, p.Firstname
                          select t
                    ).Apply(ctx, modifier);
                    return result;
                }
            }


            /// <summary>
            /// The new Full gets the default TEACHER "Full Time" role type. When Additionals
            /// carries a PersonID for an existing person, PersonTitle is filled in the same
            /// "Lastname, Firstname" form as the title expression, so the form can show the person
            /// right away.
            /// </summary>
            public static Teacher.Full NewWithAppRole(ParameterDictionary Additionals)
            {
                var result = new Full(New(Additionals));
                result.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("TEACHER", "Full Time");
                if (Additionals != null)
                {
                    var PersonID = Additionals.GetValueOr<Guid?>("PersonID");
                    if (PersonID.HasValue)
                    {
                        var person = Person.App.Get(PersonID.Value);
                        if (person != null)
                        {
                            result.PersonTitle = string.Format("{0}, {1}", person.Lastname, person.Firstname);
                        }

                    }

                }
                return result;
            }

            /// <summary>
            /// This returns the logged-in person's oldest teacher record, or null when nobody is
            /// logged in or the person has no teacher rows.
            /// </summary>
            public static Teacher.Full GetLoggedIn()
            {

                var person = Person.App.GetLoggedInPerson();

                if (person != null)
                {

                    // Sorting by Created ascending makes PagedData[0] the earliest-created teacher
                    // row.
                    var qm = QueryModifier.EnsureDefaultSorting(null, "Created", SortDirection.Ascending);

                    var Teachers = GetByPersonID(person.PersonID, qm);

                    if (Teachers != null && Teachers.Count > 0)
                        return Teachers.PagedData[0];

                }

                return null;
            }

            /// <summary>
            /// This moves a source person's teachers to a target person in two phases. The first
            /// phase runs inside a read-committed transaction, which is completed only on success.
            /// In it, a source teacher whose role type the target lacks is simply reassigned to the
            /// target, while one whose role type the target already has is mapped to the target's
            /// teacher. For example, if the source has Full Time and Part Time and the target has
            /// Full Time, the Part Time row is moved and the Full Time row is mapped.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection Combine(Guid SourcePersonID, Guid TargetPersonID)
            {
                var result = ValidationResultCollection.Success;
                var from_to = new Dictionary<Guid, Guid>();

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var SourceTeachers = Teacher.App.GetByPersonID(SourcePersonID, null);
                    if (SourceTeachers != null && SourceTeachers.Count > 0)
                    {
                        var SourceTargetRoles = new Dictionary<Guid, Guid>();
                        var TargetTeachers = Teacher.App.GetByPersonID(TargetPersonID, null);
                        foreach (var source_teacher in SourceTeachers)
                        {
                            if (!SourceTargetRoles.ContainsKey(source_teacher.ApplicationRoleTypeID))
                            {
                                var target_teacher = TargetTeachers != null ? TargetTeachers.Where(x => x.ApplicationRoleTypeID == source_teacher.ApplicationRoleTypeID).FirstOrDefault() : null;
                                if (target_teacher != null)
                                {
                                    from_to[source_teacher.TeacherID] = target_teacher.TeacherID;
                                }
                                else
                                {
                                    source_teacher.PersonID = TargetPersonID;
                                    result += Teacher.App.Update(source_teacher);
                                }
                            }
                            else
                            {
                                from_to[source_teacher.TeacherID] = SourceTargetRoles[source_teacher.ApplicationRoleTypeID];
                            }
                        }
                    }

                    if (result.WasSuccessful) ts.Complete();
                }

                // The merge phase runs only after the first phase succeeded, and it runs outside
                // that transaction. For each mapped pair, references to the old teacher id are
                // repointed to the target teacher through ReplaceGuid, with "tw_Teacher" in its
                // list argument, and then the old teacher is deleted. Failures add to the result
                // but do not stop the loop.
                if (result.WasSuccessful)
                {
                    using (var ctx = Teacher.NewDataContext)
                    {
                        foreach (var from_teacher_id in from_to.Keys)
                        {
                            Guid to_teacher_id = from_to[from_teacher_id];
                            Common.Lib.Data.FindGuid.ReplaceGuid(from_teacher_id, to_teacher_id, ctx, new List<string>() { "tw_Teacher" });
                            result += Teacher.App.Delete(from_teacher_id, true);
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// This hides the base Update so the extra syncs can run in the same read-committed
            /// transaction. First the base update runs, then optional metadata reconciliation, then
            /// an optional employee sync. Complete is called only if every step succeeded. An
            /// exception inside the try is added to the result, so Complete is skipped.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var result = GalsanexCrudApplicationLogic<Teacher, tw_Teacher, Teacher.Full, Guid, Teacher.App>.Update(PrimaryKeyID, Changes);
                    try
                    {
                        if (result.WasSuccessful)
                        {
                            //sync metadata
                            var meta_import = Changes.GetValueOr<ParameterDictionary>("MetaDatas");
                            if (meta_import != null)
                            {
                                // Metadata is reconciled only when a teacher metadata group id is
                                // configured. Otherwise the supplied MetaDatas are ignored.
                                var metagroupid = TeacherSystemMetaDataGroupID.GetValue();
                                if (metagroupid != null)
                                {
                                    result += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, new Teacher().GetSystemClassId(), null, metagroupid.Value, meta_import, false);
                                }
                            }

                            //sync employee
                            var empappid = Changes.GetValueOr<Guid?>("EmployeeApplicationRoleTypeID");
                            // When the changes carry EmployeeApplicationRoleTypeID and the
                            // teacher's person has no employee row in that role, a new employee
                            // with that role type is created for the same person.
                            if (result.WasSuccessful && empappid != null)
                            {
                                var current = Teacher.App.Get(PrimaryKeyID);
                                var currentEmpApp = Employee.App.Get(current.PersonID, empappid.Value);
                                if (currentEmpApp == null)
                                {
                                    var employee = Employee.App.NewWithApplicationRoleTypeID(empappid.Value);
                                    employee.PersonID = current.PersonID;
                                    result += Employee.App.Update(employee);
                                }
                            }

                            if (result.WasSuccessful)
                                ts.Complete();
                        }
                    }
                    catch (Exception e)
                    {
                        result.Add(e);
                    }
                    return result;
                }
            }

            /// <summary>
            /// This returns the UserID of the newest user row, by Created, for the teacher's
            /// person. It returns null for a null or empty id, or when that person has no user
            /// rows.
            /// </summary>
            public static Guid? GetMostRecentUserIDByTeacherID(Guid? TeacherID)
            {
                if (TeacherID == null || TeacherID == Guid.Empty)
                    return null;
                using (var ctx = NewDataContext)
                {
                    // If no teacher matches, FirstOrDefault yields Guid.Empty, and the user lookup
                    // below runs with that value.
                    var PersonID = ctx.tw_Teachers.Where(t => t.TeacherID == TeacherID).Select(t => t.PersonID).FirstOrDefault();

                    var users = ctx.tw_Users.Where(u => u.PersonID == PersonID);
                    var result = users.Select(u => new { UserID = u.UserID, Created = u.Created }).OrderByDescending(x => x.Created).FirstOrDefault();
                    return result != null ? result.UserID : (Guid?)null;
                }
            }
        }

        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// The pair of person and role type must be unique. A match with a different TeacherID
            /// is a duplicate, while a record being edited finds itself and passes. The error is
            /// attached to the PersonID field and names the role type's title.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                var result = Common.Lib.Validation.ValidationResultCollection.Success;
                var this_item = (This as Teacher);
                var key = Teacher.App.Get(this_item.PersonID, this_item.ApplicationRoleTypeID);
                if (key != null && key.TeacherID != this_item.TeacherID)
                {
                    var apptype = ApplicationRoleType.App.Get(this_item.ApplicationRoleTypeID);
                    result.AddResult("PersonID", string.Format("The Person is already a Teacher ({0}).", apptype.Title));
                }
                return result;
            }
        }
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// This runs before a teacher is deleted. Any CourseJoinTeacher rows add an
            /// exception-level result that blocks the delete. Course template links are deleted one
            /// by one once Confirmed is true, and the method returns at the first failure. When
            /// Confirmed is false they are only counted, for example "3 Course Template Join
            /// Teachers will also be deleted."
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var obj = to_delete as Teacher;

                // Objects that are not a Teacher pass through with a successful result.
                if (obj == null) return result;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string message = "";

                    var CJTs = CourseJoinTeacher.App.GetByTeacherID(obj.TeacherID, null);
                    if (CJTs != null && CJTs.TotalRecords > 0)
                        result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Course Join Teachers are using this Teacher. Remove this teacher from any courses before deleting. There may be historical ramifications.", CJTs.TotalRecords));

                    //cascade delete ctjts
                    var count = 0;
                    var CTJTs = CourseTemplateJoinTeacher.App.GetByTeacherID(obj.TeacherID, null);
                    if (CTJTs != null && CTJTs.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var CTJT in CTJTs)
                            {
                                result += CourseTemplateJoinTeacher.App.Delete(CTJT.CourseTemplateJoinTeacherID, true);
                                if (!result.WasSuccessful) return result;
                            }
                        }
                        else
                        {
                            count = CTJTs.TotalRecords.GetValueOrDefault();
                            if (count > 0)
                                message += string.Format("<b>{0}</b> Course Template Join Teachers will also be deleted.<br/>", count);
                        }
                    }

                    // The confirmation prompt is added only when nothing failed, so a blocking
                    // course-link error is not turned into a question.
                    if (!string.IsNullOrEmpty(message) && result.WasSuccessful)
                        result.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });
                    if (result.WasSuccessful) ts.Complete();
                }

                return result;
            }
        }

        /// <summary>
        /// Full extends Teacher with display titles for lists and pickers. Its object and array
        /// constructors copy values onto the new instance through ApplicationCommon.Apply.
        /// </summary>
        [XmlType("TeacherFull", Namespace = "https://schemas.example/schemas/TeacherFull")]
        public class Full : Teacher, IExtend<Teacher, Teacher.Full>
        {
            public Full()
                : base()
            {

            }

            public Full(object obj)
                : base()
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
                : base()
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField]
            [NiceName("Application Role Type")]
            public string ApplicationRoleTypeTitle { get; set; }

            [DataField]
            [NiceName("Person")]
            public string PersonTitle { get; set; }


            /// <summary>
            /// TeacherTitle has no DataField attribute, and the picklist uses it as the display
            /// text when PersonTitle is null.
            /// </summary>
            public string TeacherTitle { get; set; }
        }

        public class TeacherPickList : PickList
        {

            /// <summary>
            /// When the key carries a non-empty CourseID, only the teachers not already in that
            /// course are offered; otherwise all teachers come from Search, sorted by TeacherID. An
            /// empty result gives the single item "None to display". If a person appears more than
            /// once among the returned teachers, the role type is appended, for example "Smith, Ann
            /// (Full Time)". The final list is sorted by display text.
            /// </summary>
            public override List<PickListItem> GetItems(Object key)
            {
                var result = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "TeacherID");

                PagedResult<Teacher.Full> teachers = null;
                bool use_search_page = true;

                var parameters = key as ParameterDictionary ?? new ParameterDictionary();
                if (parameters != null)
                {
                    if (use_search_page)
                    {
                        var CourseID = parameters.GetValueOr<Guid>("CourseID");
                        if (CourseID != Guid.Empty)
                        {
                            teachers = App.GetNotInCourse(CourseID, modifier);
                            use_search_page = false;
                        }
                    }
                }

                if (use_search_page)
                    teachers = App.Search(modifier);

                if (teachers == null || teachers.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }

                foreach (var teacher in teachers)
                {
                    var display = teacher.PersonTitle ?? teacher.TeacherTitle;
                    var count = teachers.Where(x => x.PersonID == teacher.PersonID).Count();
                    if (count > 1) display = string.Format("{0} ({1})", display, teacher.ApplicationRoleTypeTitle);
                    result.Add(new PickListItem(display, teacher.TeacherID.ToString()));
                }
                result = result.OrderBy(x => x.Text).ToList();
                return result;
            }

            public override Type OperatingOnType
            {
                // The setter ignores its value, so the type is always Teacher.
                get { return typeof(Teacher); }
                set { }
            }

            /// <summary>
            /// The picklist's finder opens TeacherView.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.TeacherView);
                }
            }
        }
    }
}
