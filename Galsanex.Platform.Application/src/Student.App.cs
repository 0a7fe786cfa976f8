/*
 * Defines the Student record, whose attributed properties map to the tw_Student table and carry
 * display, validation, lookup and default-value metadata. The outer class builds the data contexts
 * it queries, a SQL-translatable title made from the linked person's name, and a row count for a
 * saved filter. The nested App class adds lookups that filter the generic Search by one foreign
 * key, and factories that preset that key through New. App also holds the CSV file names used for
 * exports, grouped by prefix.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.Linq;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;
using static Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Galsanex.Platform.Application.Student, Galsanex.Platform.Application.Data.tw_Student, Galsanex.Platform.Application.Student.Full, global::System.Guid, Galsanex.Platform.Application.Student.App>;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class Student : 
        GalsanexPlatformObject<Student, tw_Student>,
        IFilterable,
        ITitleExpression<tw_Student>
    {
        /// <summary>
        /// Primary key; new records get a fresh Guid, and the field is hidden and disabled so users
        /// never type or change it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Student")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid StudentID { get; set; }

        /// <summary>
        /// Required link to a Person, picked through a finder without type-ahead; the return-title
        /// template "{{Lastname}}, {{Firstname}}" gives the same "Last, First" form that
        /// GetTitleExpression builds, so a picked person shows as it will when saved.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch),
                                FinderEditType = typeof(PersonView.NiceView),
                                AllowNew = false,
                                Mode = PicklistMode.HasANew,
                                JITDisplayPropertyName = "PersonTitle",
                                FinderNewReturnTitlePropertyName = @"{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid PersonID { get; set; }

        // This field is not used for CC data so it can go ahead and just be a field on it's own; if it's
        // used in the future for SSN then it can just be obfuscated directly on the client.
        [NiceName("Student Identification")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string StudentIdentification { get; set; }

        // This IS meant to be obfuscated because it's customizable and therefore could be used for credit card data
        // or something else that we can't put out there via HTML.
        [NiceName("Government Identification", "Please note that this field is not encrypted so we do not recommend storing any information that is highly sensitive. You may, however, obfuscate this field so that the data "
                                                + "stored in the field cannot be viewed unless the field is clicked. To obfuscate this field, go to System > Client Settings and click on the 'Persons and Roles' tab. Then "
                                                + "check the box for 'Obfuscate Student GovernmentID in Admin.'")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string GovernmentIdentification { get; set; }

        /// <summary>
        /// Required role type chosen from a fixed picklist; HasNoNew means a role type cannot be
        /// created from this field.
        /// </summary>
        [PicklistField(PicklistName = typeof(StudentApplicationRoleTypePicklist), Mode = PicklistMode.HasNoNew)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ApplicationRoleTypeID { get; set; }

        /// <summary>
        /// Optional, because the Guid is nullable and there is no IsRequired; it is shown to users
        /// as "Custom Form".
        /// </summary>
        [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.HasNoNew)]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Meta Data Group")]
        [NiceName("Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? MetaDataGroupID { get; set; }

        /// <summary>
        /// Set to the current time when a record is created, and disabled so it cannot be edited by
        /// hand.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]        
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ReasonablyPrettyDateWithTimeIfToday)]

        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable and disabled, with no NewValue, so nothing in this class fills it on creation.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Like Created, it starts at the current time on a new record; only its display name and
        /// meaning differ.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ReasonablyPrettyDateWithTimeIfToday)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Same rules as CreatedBy: nullable, disabled and not filled on creation here.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Parameterless constructor; NewDataContext relies on it to build a throwaway instance
        /// just to reach GetDataContext.
        /// </summary>
        public Student() { }

        /// <summary>
        /// Wraps an existing tw_Student row; the base class receives the row.
        /// </summary>
        public Student(tw_Student obj) : base(obj) { }

        /// <summary>
        /// Each call returns a new context, so the caller owns it and should dispose it.
        /// </summary>
        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets one command run for up to 10 hours
            // before it times out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };

        }

        /// <summary>
        /// Static access to a fresh PlatformDataContext for code that has no Student instance, such
        /// as GetFilterCount.
        /// </summary>
        static protected PlatformDataContext NewDataContext
        {
            get
            {
                // The "as" cast yields null if GetDataContext is overridden to return another
                // context type.
                return new Student().GetDataContext() as PlatformDataContext;
                
            }
        }

        /// <summary>
        /// Explicit interface member, so it is reached only through
        /// ITitleExpression&lt;tw_Student&gt;.
        /// </summary>
        System.Linq.Expressions.Expression<Func<tw_Student, string>> ITitleExpression<tw_Student>.GetTitleExpression(System.Data.Linq.DataContext ctx)
        {

            // Returned as an expression tree, so the provider can turn it into a correlated
            // subquery instead of running it in memory; a person "Ng", "Ana" yields "Ng, Ana", and
            // a PersonID with no matching row gives null through FirstOrDefault.
            return (s => ctx.GetTable<tw_Person>()
                .Where(p => p.PersonID == s.PersonID).Select(p => p.Lastname + ", " + p.Firstname).FirstOrDefault());

        }

        /// <summary>
        /// Counts the students that a saved filter matches; the argument is placed in FilterID
        /// only.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            // Only FilterID is set; paging and sorting stay at the QueryModifier defaults.
            var modifier =
                new QueryModifier
                {
                    FilterID = FilterIDOrFilterConditionID
                };

            // The context is disposed when the block ends, so the query must run inside it.
            using (var dc = NewDataContext)
            {
                // The App search query is built on this context, then the modifier's filter is
                // applied to it.
                var results = App.search_query(dc, modifier).Apply(dc, modifier);

                // The count is taken before the using block disposes the context the query was
                // built on.
                var cnt = results.Count();

                return cnt;
            }
        }

        /// <summary>
        /// Constant override, so every Student reports the same class id.
        /// </summary>
        public override int GetSystemClassId() {
            return 11;
        }

        public override string SecurableName {
            // Fixed name, the same for every instance.
            get { return "Student"; }
        }

        #region App
        
        /// <summary>
        /// The Logic class that deals with CRUD methods
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<Student, tw_Student, Student.Full, Guid, Student.App>
        {
            #region Get and New methods for properties

            /// <summary>
            /// Gets pages of Student objects based on ApplicationRoleTypeID
            /// </summary>        
            /// <param name="ApplicationRoleTypeID">Goes towards Full.ApplicationRoleTypeID</param>        
            /// <param name="modifier">The Query Modifier</param>
            public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {
                // A null modifier is replaced by a new one; a non-null modifier is the caller's
                // own object, not a copy.
                modifier = modifier ?? new QueryModifier();

                // The Guid is passed as text with its type name "System.Guid", so the filter knows
                // how to read the value back.
                modifier.AddColumnFilter(
                    new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));            

                // Search applies the filter added above along with anything already on the
                // modifier.
                return Search(modifier);
            }

            /// <summary>
            /// Returns a new Student object based on ApplicationRoleTypeID
            /// </summary>
            /// <param name="ApplicationRoleTypeID">Goes towards Full.ApplicationRoleTypeID</param>
            public static Student NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                // The key "ApplicationRoleTypeID" must match the property name exactly for New to
                // set it on the new Student.
                var item = New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));
                return item; 
            }
            
            /// <summary>
            /// Gets pages of Student objects based on MetaDataGroupID
            /// </summary>        
            /// <param name="MetaDataGroupID">Goes towards Full.MetaDataGroupID</param>        
            /// <param name="modifier">The Query Modifier</param>
            public static PagedResult<Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
            {
                // Same null handling as GetByApplicationRoleTypeID; a passed modifier gets the
                // filter added to it.
                modifier = modifier ?? new QueryModifier();

                // Filters on a column that is nullable on Student; a Guid is still passed, so rows
                // with no custom form never match.
                modifier.AddColumnFilter(
                    new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));            

                return Search(modifier);
            }

            /// <summary>
            /// Returns a new Student object based on MetaDataGroupID
            /// </summary>
            /// <param name="MetaDataGroupID">Goes towards Full.MetaDataGroupID</param>
            public static Student NewWithMetaDataGroupID(Guid MetaDataGroupID)
            {
                // A Guid is stored under "MetaDataGroupID", the name of the nullable property it
                // presets.
                var item = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
                return item; 
            }
            
            /// <summary>
            /// Gets pages of Student objects based on PersonID
            /// </summary>        
            /// <param name="PersonID">Goes towards Full.PersonID</param>        
            /// <param name="modifier">The Query Modifier</param>
            public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                // Same pattern as the other lookups: build or reuse the modifier, add one column
                // filter, then search.
                modifier = modifier ?? new QueryModifier();

                // Matches every student row linked to this person; the result is paged through
                // PagedResult.
                modifier.AddColumnFilter(
                    new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));            

                return Search(modifier);
            }

            /// <summary>
            /// Returns a new Student object based on PersonID
            /// </summary>
            /// <param name="PersonID">Goes towards Full.PersonID</param>
            public static Student NewWithPersonID(Guid PersonID)
            {
                // Presets PersonID; the other fields take their NewValue defaults from New.
                var item = New(new ParameterDictionary().AddTo("PersonID", PersonID));
                return item; 
            }


            /// <summary>
            /// Export file names; the unprefixed names end in "Export.csv".
            /// </summary>
            private const string _STUDENT_FILENAME
                = "StudentExport.csv";
            private const string _GUARDIANS_FILENAME
                = "GuardianExport.csv";
            private const string _RELATIONSHIP_FILENAME
                = "RelationshipsExport.csv";
            private const string _EMPLOYEES_FILENAME
                = "EmployeesExport.csv";
            /// <summary>
            /// Names for the second export group, one CSV per entity: schools, staff, students,
            /// sections, rosters and parents.
            /// </summary>
            private const string _PARENTSQUARE_SCHOOLS_FILENAME
                = "schools.csv";
            private const string _PARENTSQUARE_STAFF_FILENAME
                = "staff.csv";
            private const string _PARENTSQUARE_STUDENTS_FILENAME
                = "students.csv";
            private const string _PARENTSQUARE_SECTIONS_FILENAME
                = "sections.csv";
            private const string _PARENTSQUARE_ROSTERS_FILENAME
                = "rosters.csv";
            private const string _PARENTSQUARE_PARENTS_FILENAME
                = "parents.csv";
            /// <summary>
            /// Names for the third export group; these are capitalised and cover schools, sections,
            /// students, teachers, enrollments and teacher rosters.
            /// </summary>
            private const string _OFFICE365_SCHOOL_FILENAME
                = "School.csv";
            private const string _OFFICE365_SECTION_FILENAME
                = "Section.csv";
            private const string _OFFICE365_STUDENT_FILENAME
                = "Student.csv";
            private const string _OFFICE365_TEACHER_FILENAME
                = "Teacher.csv";
            private const string _OFFICE365_STUDENTENROLLMENT_FILENAME
                = "StudentEnrollment.csv";
            private const string _OFFICE365_TEACHERROSTER_FILENAME
                = "TeacherRoster.csv";            

            #endregion
        }

        #endregion

    }
}
