/*
 * Defines the Person record: each attributed property maps to a tw_Person column, and the
 * attributes set its label, length cap, default on creation, search and sort flags, and picklist.
 * The interface members let people be listed as filter qualifiers, attached to tasks and titled
 * inside database queries. GetQualifiers runs a paged search and turns each row into a
 * FilterQualifier that points back to PersonView. Every data access goes through a new
 * PlatformDataContext built from the object's connection string with a very long command timeout.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Web;
using System.Data.Linq.SqlClient;


using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using Galsanex.Platform.Application.Data;

    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person> 
    {
        /// <summary>
        /// Fixed person identifiers kept as strings, since C# cannot declare a Guid as const; parse
        /// them before comparing with PersonID.
        /// </summary>
        public const string JALMEVO_ACCOUNTING_PERSON_ID = "9531D1F9-8FB9-43E5-A52A-EE038A3E60D4";
        public const string UNKNOWN_ACCOUNTING_PERSON_ID = "A68142ED-78B4-4ADD-842D-436A5A00D28B";

        /// <summary>
        /// PersonID is the key: it gets a fresh GUID when a new record is created, and it is hidden
        /// and disabled so it is never edited by hand.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid PersonID { get; set; }

        /// <summary>
        /// Firstname and Lastname are the only required name parts, each capped at 50 characters;
        /// the title builders below rely on them.
        /// </summary>
        [IsRequired]
        [NiceName("Firstname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string Firstname { get; set; }

        [NiceName("Middle Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string MiddleName { get; set; }

        [IsRequired]
        [NiceName("Lastname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string Lastname { get; set; }

        [NiceName("Name Prefix")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(NamePrefixPickList), AllowNew = true)]
        public string NamePrefix { get; set; }

        [NiceName("Name Suffix")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string NameSuffix { get; set; }

        [NiceName("Nickname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string Nickname { get; set; }

        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// The HTML description is a text area with no length cap, unlike the capped text fields
        /// around it.
        /// </summary>
        [NiceName("Html Description")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public string BodyHTML { get; set; }

        [NiceName("Website")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(255)]
        [Searchable]
        [NewValue("")]
        public string Website { get; set; }

        [NiceName("Company")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Company { get; set; }

        [NiceName("Gender")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [GenderPickList]
        public string Gender { get; set; }

        /// <summary>
        /// DateOfBirth and HeardAboutDate are held as strings, not DateTime. DateOfBirth still
        /// carries a short-date display setting, and neither has a NewValue default.
        /// </summary>
        [NiceName("Date Of Birth")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
        [Searchable]
        public string DateOfBirth { get; set; }

        [NiceName("Ethnicity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(EthnicityPickList), AllowNew = true, Mode = PicklistMode.Editable, EmptyText = "Type a new ethnicity or select from list", Tooltip = "List of Ethnicities")]
        public string Ethnicity { get; set; }

        /// <summary>
        /// HeardAboutID and MetaDataGroupID are nullable foreign keys, so both may stay unset. Each
        /// shows the linked record's Title under the name given in its ForeignKey attribute.
        /// </summary>
        [HeardAbout.HeardAboutPickList]
        [ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "Heard About")]
        [NiceName("Heard About")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? HeardAboutID { get; set; }

        [NiceName("Heard About Other")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public string HeardAboutOther { get; set; }

        [NiceName("Heard About Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ManagedDate]
        [Searchable]
        public string HeardAboutDate { get; set; }

        [MetaDataGroup.MetaDataGroupPickList]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
        [NiceName("Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? MetaDataGroupID { get; set; }

        [NiceName("Deceased")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Deceased { get; set; }

        [NiceName("Marital Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [PicklistField(PicklistName = typeof(MaritalStatusPickList), AllowNew = true)]
        public string MaritalStatus { get; set; }

        [NiceName("Do Not Solicit")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool DoNotSolicit { get; set; }

        /// <summary>
        /// Active starts as true. Its display strings are HTML spans with CSS classes rather than
        /// the plain Yes/No used by the other booleans.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified are required, disabled in the editor, and default to the current
        /// time when a record is created.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// The CreatedBy and ModifiedBy user IDs are nullable and have no default.
        /// </summary>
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        [NiceName("Maiden Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public string MaidenName { get; set; }

        [IsRequired]
        [NiceName("Hide From Public Directories")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool HideFromPublicDirectories { get; set; }

        /// <summary>
        /// NewDataContext builds a throwaway instance with this constructor only to reach
        /// GetDataContext.
        /// </summary>
        public Person()
        {
        }

        /// <summary>
        /// Wraps an existing tw_Person row through the base class.
        /// </summary>
        public Person(tw_Person obj) : base(obj)
        {
        }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // Each call returns a new context that this method does not dispose. CommandTimeout is
            // in seconds, so 36000 lets a command run for up to 10 hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            get { return new Person().GetDataContext() as PlatformDataContext; }
        }

        PagedResult<FilterQualifier> IFilterQualifier.GetQualifiers(QueryModifier modifier)
        {
            // The modifier carries the search, paging and sort settings to the shared CRUD search.
            PagedResult<Person.Full> results = GalsanexCrudApplicationLogicBase<Person, tw_Person, Person.Full, Person.App>.Search(modifier);
            // A null search result is returned as null, not as an empty page.
            if (results == null)
                return null;

            // The system class ID is looked up once and reused for every qualifier.
            int systemClassId = GetSystemClassId();
            List<FilterQualifier> qualifiers = new List<FilterQualifier>();
            foreach (Person person in results.PagedData)
            {
                // This title is "First Last", for example "Ann Lee", while GetQualifierTitle gives
                // "Lee, Ann". A missing first name leaves a leading space, as in " Lee".
                qualifiers.Add(new FilterQualifier
                {
                    QualifierID = person.PersonID,
                    EditorViewType = typeof(Views.PersonView).AssemblyQualifiedName,
                    SystemClassID = systemClassId,
                    Title = string.Format("{0} {1}", person.Firstname, person.Lastname),
                    TypeDescription = "Person",
                    MapQualifierIDTo = "PersonID"
                });
            }
            // TotalRecords comes from the search, not from qualifiers.Count, so paging still sees
            // the full match count when only one page is returned.
            return new PagedResult<FilterQualifier> { PagedData = qualifiers, TotalRecords = results.TotalRecords };
        }

        Type IFilterQualifier.GetEditorViewType()
        {
            return typeof(Views.PersonView);
        }

        string IFilterQualifier.GetQualifierTitle()
        {
            // If either name part is set, the result is "Lastname, Firstname"; with only Lastname
            // "Lee" it is "Lee, ". Without names it falls back to Company, then Title, then the
            // literal "Person".
            if (!string.IsNullOrEmpty(Firstname) || !string.IsNullOrEmpty(Lastname))
                return string.Format("{1}, {0}", Firstname, Lastname);
            if (!string.IsNullOrEmpty(Company))
                return Company;
            if (!string.IsNullOrEmpty(Title))
                return Title;
            return "Person";
        }

        string IFilterQualifier.GetPrimaryKeyName()
        {
            // This must match both the PersonID property and the MapQualifierIDTo value set in
            // GetQualifiers.
            return "PersonID";
        }

        string ITaskable.GetTitle()
        {
            // The task title comes from Person.App.GetTitle, not from the qualifier title logic
            // above.
            return Person.App.GetTitle(this);
        }

        Type ITaskable.TaskParentEditorType
        {
            get { return typeof(Views.PersonView); }
        }

        Expression<Func<tw_Person, string>> ITitleExpression<tw_Person>.GetTitleExpression(System.Data.Linq.DataContext ctx)
        {
            // The ctx argument is not used. The lambda is an expression, so the query provider can
            // turn the "Lastname, Firstname" join into SQL; there is no Company or Title fallback
            // here.
            return p => p.Lastname + ", " + p.Firstname;
        }

        /// <summary>
        /// The application role codes the portals are secured with.
        /// </summary>
        public enum ApplicationRolesCore { GUARDIAN, DONOR }

        /// <summary>The short form the views call for Person.App.Get.</summary>
        public static Person Get(Guid PersonID) => App.Get(PersonID);
    }
}
