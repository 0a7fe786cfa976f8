/*
 * Maps one health record row to an object with audit fields and serves it through App, the generic
 * CRUD logic keyed by System.Guid. GetOrCreateForStudent and DeriveFromMultiPartFormInstance first
 * find a person, then hand it to GetOrCreateForPerson. GetOrCreateForPerson tries GetFullForPerson
 * and, when there is no record, saves a new one and reloads it. GetFullForPerson merges every
 * active HealthPermission with this record's stored answers into Full.Permissions. The pick list
 * labels records with the person name that AdditionalSelections builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A person's health record: insurance and blood type, with the conditions, medications, permissions and vaccinations joined to it.
    /// </summary>
    public class HealthInfo : GalsanexPlatformObject<HealthInfo, tw_HealthInfo>
    {
        #region Fields

        /// <summary>
        /// Primary key; GetOrCreateForPerson reloads a newly saved record by it, and the pick list
        /// uses its string form as the item value.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Info")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid HealthInfoID { get; set; }

        /// <summary>
        /// Links the record to its person; GetByPersonID filters on this column and
        /// AdditionalSelections follows it to the person's name.
        /// </summary>
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid PersonID { get; set; }

        [StringLength(100)]
        [NiceName("Health Insurance Company")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string HealthInsuranceCompany { get; set; }

        [StringLength(100)]
        [NiceName("Health Insurance Policy Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string HealthInsurancePolicyNumber { get; set; }

        /// <summary>
        /// Stored as free text of up to 50 characters, not as a date, so sorting on it compares
        /// text.
        /// </summary>
        [StringLength(50)]
        [NiceName("Health Insurance Policy Expiration")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string HealthInsurancePolicyExpiration { get; set; }

        [StringLength(50)]
        [NiceName("Blood Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string BloodType { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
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
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        public HealthInfo() { }

        public HealthInfo(tw_HealthInfo obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // CommandTimeout counts seconds, so each command on this context may run for up to
            // 36000 s.
            context.CommandTimeout = 36000;
            return context;
        }

        /// <summary>
        /// Builds a throwaway HealthInfo only to reach GetDataContext; every read returns a fresh
        /// context, which the caller disposes with a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new HealthInfo().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Every call throws, so no system class ID is available for HealthInfo.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type HealthInfo does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "HealthInfo"; }
        }

        /// <summary>
        /// Search, Update, New and GetFull are called unqualified below, so they come from this
        /// generic base and work on Full objects.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<HealthInfo, tw_HealthInfo, HealthInfo.Full, System.Guid, HealthInfo.App>
        {
            /// <summary>
            /// Fills PersonTitle on Full from the person the health info belongs to.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_HealthInfo, object>>> AdditionalSelections(DataContext Context)
            {
                var selections = new Dictionary<string, Expression<Func<tw_HealthInfo, object>>>();
                // The key must equal the Full property name PersonTitle; the two names are joined
                // by one space, e.g. "Ana" and "Ruiz" give "Ana Ruiz".
                selections.Add("PersonTitle", x => x.tw_Person.Firstname + " " + x.tw_Person.Lastname);
                return selections;
            }

            public static PagedResult<HealthInfo.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // A null modifier is replaced first, so the person filter always has a modifier to
                // go into; the GUID is passed as text together with its type name.
                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// The person's health info, or null when the person has none.
            /// </summary>
            public static HealthInfo.Full GetFullForPerson(Guid PersonID)
            {
                // Only the first record on the search page is used; when there is none, info stays
                // null and the permission merge is skipped.
                var info = GetByPersonID(PersonID).FirstOrDefault();
                if (info != null)
                {
                    // Each active permission, with this health info's answer to it where there is one.
                    var answers = HealthPermissionJoinHealthInfo.App.GetByHealthInfoID(info.HealthInfoID).ToList();
                    // Search gets no modifier, and the Active check runs in memory on the items it
                    // returns; the result replaces whatever Permissions held before.
                    info.Permissions = HealthPermission.App.Search(null).Where(x => x.Active).ToList();
                    foreach (var permission in info.Permissions)
                    {
                        // Each permission scans the answer list by HealthPermissionID; if two
                        // answers share a permission, the first one wins.
                        var answer = answers.FirstOrDefault(x => x.HealthPermissionID == permission.HealthPermissionID);
                        // Set on every permission, answered or not, so each one carries the ID of
                        // the record it is shown with.
                        permission.HealthInfoID = info.HealthInfoID;
                        permission.NotAnswered = answer == null;
                        // Unanswered permissions have NotAnswered set to true and keep their own
                        // values in the answer fields.
                        if (answer == null) continue;
                        permission.HealthPermissionJoinHealthInfoID = answer.HealthPermissionJoinHealthInfoID;
                        permission.Agree = answer.Agree;
                        permission.Answer = answer.Answer;
                        permission.Signature = answer.Signature;
                    }
                }
                return info;
            }

            /// <summary>
            /// The person's health info; a person without one gets a new one saved for them.
            /// </summary>
            public static HealthInfo.Full GetOrCreateForPerson(Guid PersonID)
            {
                var info = GetFullForPerson(PersonID);
                if (info != null)
                    return info;

                // Only PersonID is set here; every other field keeps the value New() gave it.
                HealthInfo created = New();
                created.PersonID = PersonID;
                // A failed save throws, with the validation text in the message, instead of
                // returning null.
                var results = Update(created);
                if (!results.WasSuccessful)
                    throw new Exception("The health info could not be created for the person: " + results.ToString());
                // Reloads the saved record by its key through GetFull; the permission merge in
                // GetFullForPerson does not run on this path, so Permissions is not filled.
                return GetFull(created.HealthInfoID);
            }

            /// <summary>
            /// The student's (their person's) health info; created for them when they have none.
            /// Null when the student does not exist.
            /// </summary>
            public static HealthInfo.Full GetOrCreateForStudent(Guid StudentID)
            {
                var student = Student.App.Get(StudentID);
                return student == null ? null : GetOrCreateForPerson(student.PersonID);
            }

            /// <summary>
            /// The health info of the person a multi-part form instance was requested for: the
            /// request's person, or the student of the request's enrollment.
            /// </summary>
            public static HealthInfo.Full DeriveFromMultiPartFormInstance(Guid MultiPartFormInstanceID)
            {
                // Both IDs are read before the context opens, and the query compares them with
                // ParentSystemClassID as plain integers.
                int person_pscid = new Person().GetSystemClassId();
                int enr_pscid = new Enrollment().GetSystemClassId();
                Guid? personID;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // ParentSystemClassID says what ParentID points at. A Person ID is used as it
                    // is, an Enrollment ID is followed through admission and student to the
                    // person, and any other class gives null. For example, the enrollment class
                    // with ParentID E yields the person of E's student. If the instance has
                    // several requests, only the first row counts.
                    personID = ctx.tw_MultiPartFormRequests.Where(r => r.MultiPartFormInstanceID == MultiPartFormInstanceID)
                        .Select(r => r.ParentSystemClassID == person_pscid ? (Guid?)r.ParentID
                                   : r.ParentSystemClassID == enr_pscid ? ctx.tw_Enrollments.Where(e => e.EnrollmentID == r.ParentID).Select(e => (Guid?)e.tw_Admission.tw_Student.tw_Person.PersonID).FirstOrDefault()
                                   : null)
                        .FirstOrDefault();
                }
                // Null covers three cases: the instance has no request, the parent is of another
                // class, or an enrollment's chain ends without a person.
                if (personID == null)
                    throw new Exception("No person was found for the multi-part form instance " + MultiPartFormInstanceID + "!");
                // The context is already disposed here; only the Guid value passes to
                // GetOrCreateForPerson, which may create a record.
                return GetOrCreateForPerson(personID.Value);
            }

            /// <summary>
            /// The insurance companies entered so far, each once, in order.
            /// </summary>
            public static List<string> GetUniqueInsuranceCompanies()
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Null and empty names are dropped, but names made only of spaces are kept.
                    // Duplicates collapse before sorting, so "Beta", "", null, "Acme", "Beta" give
                    // ["Acme", "Beta"]. ToList runs the query while the context is still open.
                    return ctx.tw_HealthInfos.Where(x => x.HealthInsuranceCompany != null && x.HealthInsuranceCompany != "")
                        .Select(x => x.HealthInsuranceCompany).Distinct().OrderBy(x => x).ToList();
                }
            }

        }

        [XmlType("HealthInfoFull", Namespace = "https://www.vendor.example/schemas/HealthInfoFull")]
        public class Full : HealthInfo, IExtend<HealthInfo, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Both constructors fill the object through ApplicationCommon.Apply, one from a single
            /// object and one from an argument array.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            /// <summary>
            /// Holds the person's full name that AdditionalSelections builds; the pick list both
            /// sorts on it and shows it.
            /// </summary>
            [DataField]
            [NiceName("Person")]
            public string PersonTitle { get; set; }

            /// <summary>
            /// The active permissions with this info's answers (GetFullForPerson fills it); the
            /// health info view sorts them into the three kinds.
            /// </summary>
            public List<HealthPermission.Full> Permissions { get; set; }
            public List<HealthPermission.Full> EmergencyCarePermissions { get; set; }
            public List<HealthPermission.Full> MedicalPermissions { get; set; }
            public List<HealthPermission.Full> OtherPermissions { get; set; }
            public bool HasInfo { get; set; }
            /// <summary>
            /// The insurance company, followed by the policy number where there is one.
            /// </summary>
            public string InsuranceDisplay { get; set; }
        }

        /// <summary>
        /// Picks a <see cref="HealthInfo"/> by the person it belongs to.
        /// </summary>
        public class HealthInfoPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "PersonTitle");
                var page = HealthInfo.App.Search(modifier);
                // A null or empty search result gives one placeholder item with a null value
                // instead of an empty list.
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // Each item shows the person's name and carries the record's HealthInfoID as a
                // string.
                return page.Select(item => new PickListItem(Convert.ToString(item.PersonTitle), Convert.ToString(item.HealthInfoID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(HealthInfo); }
                // The setter throws away any value it is given, so the pick list always works on
                // HealthInfo.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.HealthInfoView); }
            }
        }
    }
}
