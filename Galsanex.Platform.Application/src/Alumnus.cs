/*
 * Models an alumnus record, which must link to a person and may also link to a student and a
 * class-of. Nested types add a system filter, a delete hook, a wider display type and a picklist.
 * Static App methods build QueryModifier filters and pass them to the inherited Search, create
 * records through New with a default application role type, and save through the inherited Update
 * inside read-committed transactions. The system filter, the IFilterable count and the export
 * query all run against the tw_Alumnus table through a PlatformDataContext. CreateFor combines
 * these to turn each student enrolled in a term and program into an alumnus and to update their
 * open admissions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [SystemApplicationRole("ALUMNUS", "Alumnus")]
    [Alumnus.CascadingDelete]
    public partial class Alumnus : GalsanexPlatformObject<Alumnus, tw_Alumnus>, IFilterable
    {
        #region Properties

        /// <summary>
        /// The key is filled with a new Guid when a record is created, and it stays hidden and
        /// disabled in forms.
        /// </summary>
        [PrimaryKey(), NewValue(NewValue.SpecialValue.NewGuid), IsRequired(), NiceName("Alumnus"), Sortable(), DataField(), DoNotEncode(), Hidden(), Disabled()]
        public Guid AlumnusID { get; set; }

        /// <summary>
        /// The person picklist resolves its display text just in time from PersonTitle, which is
        /// the same title property that the foreign key attribute names.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), Mode = PicklistMode.JITDisplay, JITDisplayPropertyName = "PersonTitle")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person"), IsRequired(), NiceName("Person"), Sortable(), DataField(), DoNotEncode()]
        public Guid PersonID { get; set; }

        [PicklistField(PicklistName = typeof(AlumnusApplicationRoleTypePicklist), Mode = PicklistMode.AJAX)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type"), IsRequired(), NiceName("Application Role Type"), Sortable(), DataField(), DoNotEncode()]
        public Guid ApplicationRoleTypeID { get; set; }

        /// <summary>
        /// The student picklist is tied to PersonID through DynamicPropertyName, so the list it
        /// offers depends on the person currently chosen.
        /// </summary>
        [PicklistField(PicklistName = typeof(StudentsForPersonPickList), Mode = PicklistMode.AJAX, DynamicPropertyName = "PersonID", EmptyText = "Enter a student's name or select from list")]
        [ForeignKey(typeof(Student), null, "StudentTitle", "Student"), NiceName("Student"), Sortable(), DataField(), DoNotEncode()]
        public Guid? StudentID { get; set; }

        [PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.AJAX)]
        [ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of"), NiceName("Class Of"), Sortable(), DataField(), DoNotEncode()]
        public Guid? ClassOfID { get; set; }

        /// <summary>
        /// The graduation date is held as a string, not a DateTime, so RangeOfClassOf compares
        /// these values by their text.
        /// </summary>
        [NiceName("Graduation Date"), Sortable(), DataField(), DoNotEncode(), DatetimeDisplay(Display = DatetimeDisplayEnum.DisplayDate), ManagedDate()]
        [Searchable()]
        public string GraduationDate { get; set; }

        /// <summary>
        /// New records start active.
        /// </summary>
        [NiceName("Active"), Sortable(), DataField(), DoNotEncode(), BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified both start at the current time and cannot be edited in forms. The
        /// CreatedBy and ModifiedBy ids are nullable.
        /// </summary>
        [IsRequired(), NiceName("Created"), Sortable(), DataField(), DoNotEncode(), Disabled(), DatetimeDisplay(Display = DatetimeDisplayEnum.DisplayDate), NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public Guid? CreatedBy { get; set; }

        [IsRequired(), NiceName("Modified"), Sortable(), DataField(), DoNotEncode(), Disabled(), DatetimeDisplay(Display = DatetimeDisplayEnum.DisplayDate), NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Extended Classes
        public class SystemFilters
        {
            /// <summary>
            /// The two parameters give the ends of a class-of range, and each is picked from the
            /// class-of picklist. The method returns the ids of the alumni whose class-of falls
            /// inside that range.
            /// </summary>
            [SystemFilter(typeof(Alumnus))]
            [Parameter("StartClassOfID", "Guid", Order = 0, PickListType = typeof(ClassOf.ClassOfPickList))]
            [Parameter("EndClassOfID", "Guid", Order = 1, PickListType = typeof(ClassOf.ClassOfPickList))]
            public static IQueryable<Guid> RangeOfClassOf(System.Data.Linq.DataContext Context, ParameterDictionary Parameters)
            {
                // A parameter that is absent reads as null, and the null is passed unchanged to
                // GetRange.
                Guid? startClassOfID = Parameters.GetValueOr<Guid?>("StartClassOfID", null);
                Guid? endClassOfID = Parameters.GetValueOr<Guid?>("EndClassOfID", null);

                List<ClassOf> classes = ClassOf.App.GetRange(startClassOfID, endClassOfID);
                // The GraduationDate of the first and last classes returned bounds the range. If
                // GetRange returns nothing, both bounds are null.
                string startdate = classes.Count > 0 ? classes[0].GraduationDate : null;
                string enddate = classes.Count > 0 ? classes[classes.Count - 1].GraduationDate : null;

                // Each alumnus is kept when its ClassOfID is among the class-of rows whose
                // GraduationDate lies between the two bounds, inclusive at both ends. For example,
                // with bounds "2010" and "2012", a class dated "2011" matches, because the string
                // comparison puts it between them.
                return Context.GetTable<tw_Alumnus>()
                    .Where(a => Context.GetTable<tw_ClassOf>().Where(x => x.GraduationDate.CompareTo(startdate) >= 0 && x.GraduationDate.CompareTo(enddate) <= 0).Select(x => x.ClassOfID).Contains(a.ClassOfID.Value))
                    .Select(a => a.AlumnusID);
            }
        }
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// This runs before deletion.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // Any object that is not an Alumnus passes at once with the shared success result.
                ValidationResultCollection result = ValidationResultCollection.Success;
                if (!(to_delete is Alumnus)) return result;

                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    string deleting_records_display = "";
                    if (!string.IsNullOrEmpty(deleting_records_display) && result.WasSuccessful)
                    {
                        result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Critical,
                                                                Message = "Are you sure you want to delete this record?<br/><br/>" + deleting_records_display });
                    }

                    // The transaction is completed only when no check has failed.
                    if (result.WasSuccessful) transaction.Complete();
                    return result;
                }
            }
        }
        /// <summary>
        /// The XmlType attribute gives this type its own name and namespace when it is serialized
        /// as XML.
        /// </summary>
        [XmlType("AlumnusFull", Namespace = "https://www.schemas.example/schemas/AlumnusFull")]
        public class Full : Alumnus, IExtend<Alumnus, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Both constructors copy matching values from the given object or arguments through
            /// ApplicationCommon.Apply. GetItems and NewWithAppRole rely on this copy to wrap an
            /// Alumnus as a Full.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// These title fields carry the display text of the related rows. NewWithAppRole fills
            /// PersonTitle as "Lastname, Firstname".
            /// </summary>
            [DataField(), NiceName("Application Role Type")]
            public string ApplicationRoleTypeTitle { get; set; }

            [DataField(), NiceName("Class Of")]
            public string ClassOfTitle { get; set; }

            [DataField(), NiceName("Student")]
            public string StudentTitle { get; set; }

            [DataField(), NiceName("Person")]
            public string PersonTitle { get; set; }

            /// <summary>
            /// SearchName is not marked as a data field. It matches the extra selection that
            /// AdditionalSelections adds to searches.
            /// </summary>
            public string SearchName { get; set; }

            /// <summary>
            /// These related objects carry no DataField attribute.
            /// </summary>
            public Person Person { get; set; }          
            public Address Address { get; set; }          
            public EmailAddress EmailAddress { get; set; }
            public PhoneNumber PhoneNumber { get; set; }
        }

        #region PickList
        public class AlumnusPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                // Results are sorted by AlumnusID unless the modifier already says otherwise.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "AlumnusID");
                PagedResult<Alumnus.Full> alumnuss = null;
                bool query_db = true;

                // Any key that is not a ParameterDictionary is treated as an empty one, so the
                // search then runs with no filter.
                ParameterDictionary foreign_keys = key as ParameterDictionary ?? new ParameterDictionary(); 

                if (foreign_keys != null && foreign_keys.ContainsKey("AlumnusID"))
                {
                    object key_id = foreign_keys["AlumnusID"];
                    // A present but null AlumnusID adds no search term.
                    if (key_id != null) modifier.AddSearch("AlumnusID", key_id.ToString());
                }
                if (query_db) alumnuss = Alumnus.App.Search(modifier);
                // An empty result becomes a single "None to display" item with a null second
                // argument, instead of an empty list.
                if (alumnuss == null || alumnuss.TotalRecords == 0) return new List<PickListItem> { new PickListItem("None to display", null) };
                // Each item passes the AlumnusID string as both of its arguments.
                foreach (var alumnus in alumnuss) items.Add(new PickListItem(Convert.ToString(alumnus.AlumnusID), Convert.ToString(alumnus.AlumnusID)));
                return items;
            }

            /// <summary>
            /// The setter ignores any value it is given, so the operating type always reports
            /// Alumnus.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Alumnus); } set { } }


            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.AlumnusView); }
            }

        }
        #endregion

        #endregion

        #region Constructors
        public Alumnus() : base() { }
        public Alumnus(tw_Alumnus obj) : base(obj) { }
        #endregion

        #region Data Context

        /// <summary>
        /// Each call returns a new context built from this object's connection string, with a
        /// command timeout of 36000.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read creates another context. Callers own it and dispose of it with using, as
        /// GetFilterCount and GetUsedClassOfs do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new Alumnus().GetDataContext() as PlatformDataContext; }
        }
        #endregion

        #region IFilterable members

        /// <summary>
        /// The given id becomes the modifier's FilterID. The alumnus search query is then narrowed
        /// by that modifier and counted on the server.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (PlatformDataContext ctx = NewDataContext)
            {
                var query = App.search_query(ctx, modifier);

                return query.Apply(ctx, modifier).Count();
            }
        }
        #endregion

        #region Metadata, Security

        /// <summary>
        /// Update and the metadata reconcile pass this id as the system class of alumnus records.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 107;
        }

        public override string SecurableName { get { return "Alumnus"; } }
        #endregion

        #region App
        public partial class App : GalsanexCrudApplicationLogic<Alumnus, tw_Alumnus, Full, Guid, App>
        {
            #region Additionals, New Overrides, and Custom Methods

            /// <summary>
            /// The selections map extra projected names to expressions over the table row.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_Alumnus, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var selections = new Dictionary<string, Expression<Func<tw_Alumnus, object>>>(); 

                // SearchName takes the linked person's first and last name when PersonID is set,
                // and otherwise takes the student's person's name. For example, "Ann" and "Lee"
                // give "Ann Lee". With neither id set, the value is null.
                selections.Add("SearchName", x => x.PersonID != null ? x.tw_Person.Firstname + " " + x.tw_Person.Lastname : x.StudentID != null ? x.tw_Student.tw_Person.Firstname + " " + x.tw_Student.tw_Person.Lastname : null);

                return selections;
            }

            /// <summary>
            /// A null modifier is replaced with a new one. A modifier passed in is changed in
            /// place: it gains a column filter on ApplicationRoleTypeID, so reusing it adds filters
            /// on top of each other. The other GetBy methods below behave the same way.
            /// </summary>
            public static PagedResult<Alumnus.Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", typeof(Guid).FullName, ApplicationRoleTypeID.ToString()));
                return Search(modifier);
            }

            public static Alumnus NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                // The role type id goes to New as an initial value. The other NewWith methods seed
                // ClassOfID, StudentID or PersonID in the same way.
                var alumnus = New(new ParameterDictionary {{ "ApplicationRoleTypeID", ApplicationRoleTypeID }});
                return alumnus;
            }

            public static PagedResult<Alumnus.Full> GetByClassOfID(Guid ClassOfID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ClassOfID", typeof(Guid).FullName, ClassOfID.ToString()));
                return Search(modifier);
            }

            public static Alumnus NewWithClassOfID(Guid ClassOfID)
            {
                var alumnus = New(new ParameterDictionary { { "ClassOfID", ClassOfID } });
                return alumnus;
            }

            public static PagedResult<Alumnus.Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("StudentID", typeof(Guid).FullName, StudentID.ToString()));
                return Search(modifier);
            }

            public static Alumnus NewWithStudentID(Guid StudentID)
            {
                var alumnus = New(new ParameterDictionary { { "StudentID", StudentID } });
                return alumnus;
            }

            public static PagedResult<Alumnus.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PersonID", typeof(Guid).FullName, PersonID.ToString()));
                return Search(modifier);
            }

            public static Alumnus NewWithPersonID(Guid PersonID)
            {
                var alumnus = New(new ParameterDictionary { { "PersonID", PersonID } });
                return alumnus;
            }


            public static Alumnus ApplyAdditionalNewValues(Alumnus alumnus)
            {
                // The role type is looked up by the ALUMNUS code and "Alumnus" title. The lookup
                // may create that role type if it does not yet exist.
                alumnus.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("ALUMNUS", "Alumnus");

                return alumnus;
            }

            public new static Alumnus.Full NewWithAppRole(ParameterDictionary Additionals)
            {
                // The new Alumnus from New is copied into a Full, so the title properties can be
                // set on the result.
                Alumnus.Full new_alumnus = new Alumnus.Full(New(Additionals));

                // The default role type is set after the copy, so it replaces any
                // ApplicationRoleTypeID given in Additionals.
                new_alumnus.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("ALUMNUS", "Alumnus");

                // SPECIAL: EXTENDED
                if (Additionals != null)
                {
                    Guid? PersonID = Additionals.GetValueOr<Guid?>("PersonID", null);
                    if (PersonID.HasValue)
                    {
                        Person person = Person.App.Get(PersonID.Value);
                        if (person != null)
                        {
                            // The title is built as last name, comma, first name. For example, Lee
                            // and Ann give "Lee, Ann". If no person is found, the title stays
                            // unset.
                            new_alumnus.PersonTitle = string.Format("{0}, {1}", person.Lastname, person.Firstname);
                        }
                    }
                }

                return new_alumnus;
            }

            public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    // The base Update runs first. The metadata step below runs only when the base
                    // update succeeds.
                    ValidationResultCollection vr = GalsanexCrudApplicationLogic<Alumnus, tw_Alumnus, Full, Guid, App>.Update(PrimaryKeyID, Changes);
                    
                    if (vr.WasSuccessful)
                    {
                        // Special 05/29/17: We need to write back to meta data values if the value was changed.
                        ParameterDictionary pd_metadatas = Changes.GetValueOr<ParameterDictionary>("MetaDatas", null);
                        if (pd_metadatas != null) 
                        {
                            // The client setting for the alumnus metadata group must hold a value.
                            // When it has none, the metadata changes are ignored.
                            Guid? id = ClientSettings.AlumnusSystemMetaDataGroupID.GetValue();
                            if (id.HasValue)
                            {
                                // Any results from the reconcile are merged into vr, so a metadata
                                // failure also stops the transaction from completing.
                                vr += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID,
                                                                             new Alumnus().GetSystemClassId(),
                                                                             null,
                                                                             id.Value,
                                                                             pd_metadatas,
                                                                             false);
                            }
                        }
                    }

                    if (vr.WasSuccessful) transaction.Complete();
                    return vr;
                }
            }

            /// <summary>
            /// Both required ids are checked before any record is read. MatriculationStatusID is
            /// allowed to be empty only when IgnoreMatriculation is set.
            /// </summary>
            public static ValidationResultCollection CreateFor(Guid TermJoinProgramID, Guid MatriculationStatusID, string GraduationDate, Guid? ApplicationRoleTypeID, bool MakeStudentInactive, string Reason, Guid? ClassOfID, bool IgnoreMatriculation)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;

                if (TermJoinProgramID == Guid.Empty)
                    result.AddResult("TermJoinProgramID", "Please choose a term and program.");
                if (MatriculationStatusID == Guid.Empty && !IgnoreMatriculation)
                    result.AddResult("MatriculationStatusID", "Please choose a matriculation status.");

                if (result.WasSuccessful)
                {
                    int enrolls_count = 0;
                    int count = 0;
                    var enrolls = Enrollment.App.GetByTermJoinProgramID(TermJoinProgramID, null);
                    if (enrolls != null && enrolls.Count > 0)
                    {
                        // Enrollments are reduced to distinct student ids. As a result,
                        // enrolls_count counts students, not enrollment rows.
                        var studentIDs = enrolls.Select(x => x.StudentID).Distinct().ToList();
                        foreach (var studentID in studentIDs)
                        {
                            enrolls_count++;

                            var alums = GetByStudentID(studentID.Value, null);
                            var student = Student.App.Get(studentID.Value);
                            // Only the first alumnus found for the student is checked.
                            Alumnus.Full alumnus = alums != null ? alums.FirstOrDefault() : null;

                            // Check to see if the student is already an alumnus
                            if (alumnus == null)
                            {
                                // The record is created with null additionals, so it gets the
                                // default role type and no PersonTitle. Its person is taken from
                                // the student.
                                alumnus = Alumnus.App.NewWithAppRole(null);
                                alumnus.StudentID = studentID.Value;
                                alumnus.PersonID = student.PersonID;
                                count++;
                            }
                            else
                            {
                                // A student who is already an alumnus is skipped entirely. Their
                                // role type, dates and admissions are left as they are.
                                continue;
                            }

                            // A role type passed in replaces the default role type. With no role
                            // type passed in, the default is kept.
                            if (ApplicationRoleTypeID.HasValue)
                                alumnus.ApplicationRoleTypeID = ApplicationRoleTypeID.Value;

                            alumnus.GraduationDate = GraduationDate;
                            alumnus.ClassOfID = ClassOfID;

                            // The first failed save stops the loop. Admission updates for that
                            // student and for any later students are not attempted.
                            result += Alumnus.App.Update(alumnus);

                            if (!result.WasSuccessful)
                                break;

                            // Now set their open admissions to the chosen matriculation status
                            if (!IgnoreMatriculation)
                            {
                                string matriculation_reason = "Select a Graduation Date";

                                // Every open admission of the student moves to the chosen status.
                                // GraduationDate is used for both date arguments, and results from
                                // these changes accumulate without stopping the loop.
                                var graduated = Admission.App.GetOpen(studentID.Value);
                                if (graduated != null)
                                {
                                    foreach (var ad in graduated)
                                    {
                                        result += Admission.App.ChangeOpenToStatus(ad.AdmissionID, MatriculationStatusID, matriculation_reason, GraduationDate, GraduationDate, Reason, null, ClassOfID);
                                    }
                                }
                            }
                        }
                    }

                    // The summary message is set only on full success. For example, 10 students
                    // with 7 created gives "10 enrollments were found and 7 were converted to
                    // alumni. (3 were already alumni)".
                    if (result.WasSuccessful) 
                        result.Message = string.Format("{0} enrollments were found and {1} were converted to alumni. ({2} were already alumni)", enrolls_count, count, enrolls_count - count);
                }

                return result;
            }

            public static List<ClassOf> GetUsedClassOfs()
            {
                using (var ctx = Alumnus.NewDataContext)
                {
                    // This returns the class-of rows that at least one alumnus references. ToList
                    // runs the query while the context is still open.
                    var classes = ctx.tw_ClassOfs.Where(x => ctx.tw_Alumnus.Select(a => a.ClassOfID).Contains(x.ClassOfID)).Select(c => new ClassOf(c));
                    return classes.ToList();
                }
            }
            #endregion

            /// <summary>
            /// Name and default address of each given alumnus's person, keyed by AlumnusID. An
            /// alumnus without a default address gets its name only.
            /// </summary>
            public static Dictionary<Guid, ParameterDictionary> GetExportData(List<Guid> AlumnusIDs, QueryModifier modifier = null)
            {
                // An id with no matching row, whether missing or excluded by the modifier's
                // search, has no entry in the result.
                var result = new Dictionary<Guid, ParameterDictionary>();
                using (PlatformDataContext ctx = new Alumnus().GetDataContext() as PlatformDataContext)
                {
                    // The search query narrowed by the modifier is filtered to the given ids and
                    // joined to the person. The first address flagged as default for that person
                    // is taken. Only the final ToList runs the query, once.
                    var rows = (from al in search_query(ctx, modifier)
                                where AlumnusIDs.Contains(al.AlumnusID)
                                join p in ctx.tw_Persons on al.PersonID equals p.PersonID
                                let a = (from aj in ctx.tw_AddressJoins
                                         join ad in ctx.tw_Addresses on aj.AddressID equals ad.AddressID
                                         where aj.ParentID == p.PersonID && aj.Default
                                         select ad).FirstOrDefault()
                                select new { al.AlumnusID, p.Firstname, p.Lastname, Address = a }).ToList();

                    foreach (var r in rows)
                    {
                        var data = new ParameterDictionary();
                        data["FirstName"] = r.Firstname;
                        data["LastName"] = r.Lastname;
                        if (r.Address != null)
                        {
                            data["Address1"] = r.Address.Address1;
                            data["Address2"] = r.Address.Address2;
                            data["City"] = r.Address.City;
                            // Region is exported under the key State, and PostalCode under the key
                            // ZipCode.
                            data["State"] = r.Address.Region;
                            data["ZipCode"] = r.Address.PostalCode;
                            data["CountryCode"] = r.Address.CountryCode;
                            data["Greeting"] = r.Address.Greeting;
                        }
                        // A repeated AlumnusID overwrites the entry for that id rather than
                        // raising an error.
                        result[r.AlumnusID] = data;
                    }
                }
                return result;
            }
        }
        #endregion
    }
}
