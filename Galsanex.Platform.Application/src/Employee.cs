/*
 * Defines the stored employee record, which ties a person to an application role and adds an
 * optional email address, a directory flag, start and leave dates, and audit stamps. Attributes on
 * each property set defaults for new records, required checks, string limits, sorting, searching
 * and pick-list editing. The class also supplies the data context used by the App queries, a
 * filter count for the filter system, and a fixed class ID and securable name.
 */
using System;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using System.Transactions;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// This class as contains a list of users that represent employees at the insitution Entity.
    /// </summary>

    [NotesTrait]
    [SystemApplicationRole("EMPLOYEE", "Employee")]
    [GenerateNiceView]
    [Employee.CascadingDelete]
    public partial class Employee : GalsanexPlatformObject<Employee, tw_Employee>, IFilterable
    {

        /// <summary>
        /// Primary key. A new record gets a fresh Guid, and the field is marked hidden and
        /// disabled.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Employee")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid EmployeeID { get; set; }

        /// <summary>
        /// Required link to a person, chosen only through the person finder, with type-ahead and
        /// new entries turned off.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(Application.Views.PersonView.NiceView), AllowNew = false, Mode = Common.Admin.Views.PicklistMode.FinderOnly, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid PersonID { get; set; }

        /// <summary>
        /// Optional. The drop-down is driven by PersonID, so its choices depend on the person
        /// already selected.
        /// </summary>
        [PicklistField(PicklistName = typeof(PersonEmailAddressPickList), Mode = PicklistMode.DropDownOnly, DynamicPropertyName = "PersonID")]
        [ForeignKey(typeof(EmailAddress), "Email", "EmailAddressTitle", "Email Address")]
        [NiceName("Email Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? EmailAddressID { get; set; }

        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Position")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string Position { get; set; }

        /// <summary>
        /// Required role; together with PersonID, it forms the pair that App.Get looks up.
        /// </summary>
        [PicklistField(PicklistName = typeof(EmployeeApplicationRoleTypePicklist), Mode = PicklistMode.DropDownOnly)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [IsRequired]
        [NiceName("Role")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ApplicationRoleTypeID { get; set; }

        [NiceName("Employee Identification")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string EmployeeIdentification { get; set; }

        /// <summary>
        /// New records are shown in the directory by default. GetListForPortal lists only employees
        /// with both this and Active set to true.
        /// </summary>
        [IsRequired]
        [NiceName("Show In Employee Directory")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool ShowInDirectory { get; set; }

        [NiceName("Start Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DayMonthYear)]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// A LeftDate in the future still counts as current in GetListForPortal; only a date at or
        /// before the current UTC time removes the employee.
        /// </summary>
        [NiceName("Left Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DayMonthYear)]
        public DateTime? LeftDate { get; set; }

        [NiceName("Left Reason")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        public string LeftReason { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on a new record and are disabled for
        /// editing.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DayMonthYear)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DayMonthYear)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #region Constructors
        public Employee() 
        {
        }

        public Employee(tw_Employee obj) : base(obj)
        {
        }
        #endregion Constructors

        /// <summary>
        /// Each call opens a new PlatformDataContext on the configured connection string with a
        /// CommandTimeout of 36000 seconds, which is ten hours.
        /// </summary>
        public override global::System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Creates a throwaway Employee only to reach the instance GetDataContext. Every read
        /// returns a new context that the caller owns and disposes, as the using blocks in App do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Employee().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Counts the employee rows that pass the filter. The ID goes into a fresh QueryModifier as
        /// FilterID and runs through the same search_query and Apply path as ordinary searches.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier { FilterID = FilterIDOrFilterConditionID };

            using (var context = NewDataContext)
            {
                var query = App.search_query(context, modifier);
                return query.Apply(context, modifier).Count();
            }
        }

        #region SystemClassable
        /// <summary>
        /// Fixed class ID; App.Update passes it when reconciling metadata values.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 13;
        }
        #endregion

        #region IPermissionable
        public override string SecurableName
        {
            get
            {
                return "Employee";
            }
        }

        #endregion
    }
}
