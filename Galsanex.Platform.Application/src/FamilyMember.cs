/*
 * Models a record that links a person to a family, with flags for financial responsibility, role,
 * default member and active state, plus created and modified audit fields. The nested App class
 * queries these records by person, by family or by a list of person IDs. Its Update checks two
 * role rules against the merged old and new values before passing the change to the generic CRUD
 * update. Full adds person and family titles and name fields, and the name fields match the keys
 * returned by AdditionalSelections. Each query opens its context through GetDataContext.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;

    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Data;

    /// <summary>
    /// Names Default as the flag property and FamilyID as the property it is grouped by, which
    /// matches the per-family lookup in GetDefaultFamilyMember.
    /// </summary>
    [HasDefaultTrait(DefaultPropertyName = "Default", DefaultPerPropertyName = "FamilyID")]
    [FamilyMember.CascadingDelete()]
    public class FamilyMember : GalsanexPlatformObject<FamilyMember, tw_FamilyMember>
    {
        #region Properties

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.PrimaryKeyGenerator)]
        [Common.Lib.Application.IsRequired()]
        [NiceName("Family Member")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid FamilyMemberID { get; set; }

        [PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.Lookup)]
		[ForeignKey(typeof(Family), "FamilyNameCalculated", "FamilyTitle", "Family")]
        [IsRequired()]
        [NiceName("Family")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid FamilyID { get; set; }

        /// <summary>
        /// Lookups search by person ID with type-ahead turned off, and the finder cannot create a
        /// new person because AllowNew is false.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickListWithPersonIDSearch),
                       FinderEditType = typeof(Platform.Application.Views.PersonView.NiceView),
                       AllowNew = false,
                       Mode = PicklistMode.StartWith ,
                       JITDisplayPropertyName = "PersonTitle",
						FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}",
						TurnOffTypeAhead = true
            )]
        [ForeignKey(typeof(Person), (string)null, "PersonTitle", "Person")]
        [IsRequired()]
        [NiceName("Person")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid PersonID { get; set; }

        [IsRequired()]
        [NiceName("Financially Responsible")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool FinanciallyResponsible { get; set; }
        
        [PicklistField(PicklistName = typeof(FamilyMemberRolePickList), Mode = PicklistMode.Lookup)]
        [IsRequired()]
        [NiceName("Role")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(50)]
        public string Role { get; set; }

        [IsRequired()]
        [NiceName("Default")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool Default { get; set; }

        [IsRequired()]
        [NiceName("Active")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy { get; set; }

        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Constructors

        public FamilyMember() : base() { }

        public FamilyMember(tw_FamilyMember obj)
            : base(obj)
        {

        }

        #endregion

        #region Methods


        public override System.Data.Linq.DataContext GetDataContext()
        {
            // Each call builds a new context that the caller owns and must dispose. CommandTimeout
            // is in seconds, so 36000 allows a command to run for up to ten hours.
            PlatformDataContext ctx = new PlatformDataContext(this.GetConnectionString());
            ctx.CommandTimeout = 36000;
            return ctx;
        }


        /// <summary>
        /// Creates a throwaway FamilyMember only to reach GetDataContext and its connection string;
        /// each read returns a new context, so callers should wrap it in using as
        /// SearchForPersonIDList does.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new FamilyMember().GetDataContext() as PlatformDataContext; }
        }        

        #endregion

        #region IBOAdapter Members

        public override int GetSystemClassId()
        {
            return 7;
        }

      

        #endregion

        #region ISecurable Members
      
        public override String SecurableName
        {
            get { return "FamilyMember"; }
        }        

        #endregion

        #region Application

        public new class App : GalsanexCrudApplicationLogic<FamilyMember, tw_FamilyMember, FamilyMember.Full, Guid, FamilyMember.App>
        {

        
            /// <summary>
            /// Adds an equality filter on PersonID and runs the generic paged Search. A null
            /// modifier is replaced by a new one; a supplied modifier gets the filter added to it
            /// rather than to a copy, so reusing it later keeps the filter.
            /// </summary>
            public static PagedResult<FamilyMember.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();


                modifier.AddColumnFilter(new ColumnFilter("PersonID", typeof(Guid).ToString(), PersonID.ToString()));


                PagedResult<FamilyMember.Full> ret = Search(modifier);

                return ret;
            }
            /// <summary>
            /// Delegates to the generic New with PersonID preset; other fields presumably take
            /// their NewValue defaults, such as Active true and the current time for Created and
            /// Modified.
            /// </summary>
            public static FamilyMember NewWithPersonID(Guid PersonID)
            {
                FamilyMember ret = New(new ParameterDictionary().AddTo("PersonID", PersonID));
                return ret;
            }

            /// <summary>
            /// Same pattern as GetByPersonID but filters on FamilyID; a caller-supplied modifier
            /// keeps the added filter afterwards.
            /// </summary>
            public static PagedResult<FamilyMember.Full> GetByFamilyID(Guid FamilyID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();


                modifier.AddColumnFilter(new ColumnFilter("FamilyID", typeof(Guid).ToString(), FamilyID.ToString()));


                PagedResult<FamilyMember.Full> ret = Search(modifier);
                return ret;
            }
            public static FamilyMember NewWithFamilyID(Guid FamilyID)
            {
                FamilyMember ret = New(new ParameterDictionary().AddTo("FamilyID", FamilyID));
                return ret;
            }


            /// <summary>
            /// Projects person columns through the tw_Person association. The keys Firstname,
            /// Lastname and Gender match the same-named properties on Full.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_FamilyMember, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                Dictionary<string, Expression<Func<tw_FamilyMember, object>>> _additionalSelections = new Dictionary<string, Expression<Func<tw_FamilyMember, object>>>();
                _additionalSelections.Add("Firstname", x => x.tw_Person.Firstname);
                _additionalSelections.Add("Lastname", x => x.tw_Person.Lastname);
                _additionalSelections.Add("Gender", x => x.tw_Person.Gender);
                return _additionalSelections;
            }
            /// <summary>
            /// Builds the base search query and, when a list is given, restricts it to rows whose
            /// PersonID is in that list. A null list applies no person filter, while an empty list
            /// matches no row. Paging and filters from the modifier are applied inside the using
            /// block, so results are produced before the context is disposed.
            /// </summary>
            public static PagedResult<FamilyMember.Full> SearchForPersonIDList(List<Guid> PersonIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var query = search_query(ctx, modifier).Select(fm => fm);

                    if (PersonIDs != null)
                        query = query.Where(x => PersonIDs.Contains(x.PersonID));
                    
                    return query.Apply(ctx, modifier);
                }
            }
            /// <summary>
            /// Filters on both FamilyID and Default = True and takes the first row of the first
            /// page. It returns null when the family has no default member, and if several rows are
            /// flagged, which one comes back depends on the search's ordering.
            /// </summary>
            public static FamilyMember GetDefaultFamilyMember(Guid FamilyID)
            {
                QueryModifier mod = new QueryModifier();
                mod.AddColumnFilter(new ColumnFilter("FamilyID", typeof(Guid).ToString(), FamilyID.ToString()));
                mod.AddColumnFilter(new ColumnFilter("Default", typeof(bool).ToString(), "True"));
                return Search(mod).PagedData.FirstOrDefault();
            }
            /// <summary>
            /// Hides the generic static Update so that role rules run first. Each rule uses the
            /// value from Changes when present and falls back to the stored value otherwise.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection Response = ValidationResultCollection.Success;

                //Read in the current Family Member
                FamilyMember fam = FamilyMember.App.Get(PrimaryKeyID);

                if (fam != null)
                {
                    // Example: the stored member has Default true and Role HEADOFHOUSEHOLD, and
                    // Changes sets only Role to another value. Here isdefault stays true and role
                    // no longer matches, so the second rule fails and nothing is saved.
                    bool financiallyResponsible = Changes.GetValueOr<bool>("FinanciallyResponsible", fam.FinanciallyResponsible);
                    string role = Changes.GetValueOr<string>("Role", fam.Role);
                    bool isdefault = Changes.GetValueOr<bool>("Default", fam.Default);
                    // Rule one: a HEADOFHOUSEHOLD role needs FinanciallyResponsible true. Rule
                    // two: only a HEADOFHOUSEHOLD may be the default member.
                    if (role == "HEADOFHOUSEHOLD" && !financiallyResponsible)
                        Response.AddResult("Head of Household", "Head of household must be financially responsible");
                    if (isdefault && role != "HEADOFHOUSEHOLD")
                        Response.AddResult("Default Member", "The default family member must be a head of household");
                }

                // The persisting update runs only when both rules passed; its results are merged
                // into Response. When the record is not found, no rule is checked and the generic
                // update decides the outcome.
                if (Response.WasSuccessful)
                    Response += GalsanexCrudApplicationLogic<FamilyMember, tw_FamilyMember, FamilyMember.Full, Guid, FamilyMember.App>.Update(PrimaryKeyID, Changes);
                return Response;
            }
        }

        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        #endregion

        #region Delete Methods

        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed,
                System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                // Anything other than a FamilyMember returns the initial success result with no
                // further work.
                FamilyMember obj2Delete = to_delete as FamilyMember;

                if (obj2Delete == null) return ret;

                // Runs under a read-committed transaction scope, which is completed only when the
                // result is still successful; otherwise disposing the scope ends it without
                // completing.
                using (var trans = Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string dependantString = String.Empty;


                    if (!String.IsNullOrEmpty(dependantString) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + dependantString
                        });

                    if (ret.WasSuccessful)
                        trans.Complete();
                }
                return ret;
            }

        }

        #endregion
        #region Full

        /// <summary>
        /// Gives the extended record its own XML type name and namespace so it serializes apart
        /// from the base class.
        /// </summary>
        [System.Xml.Serialization.XmlType("FamilyMemberFull", Namespace = "https://www.vendor.example/schemas/FamilyMemberFull")]
        public new class Full : FamilyMember, IExtend<FamilyMember, FamilyMember.Full>
        {
            public Full()
                : base()
            {

            }

            /// <summary>
            /// Wraps the single object in an array and hands it to the same ApplicationCommon.Apply
            /// path as the array constructor.
            /// </summary>
            public Full(Object obj)
                : base()
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(Object[] args)
                : base()
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Person and family titles are marked as data fields; they are the display columns
            /// named in the ForeignKey attributes on PersonID and FamilyID.
            /// </summary>
            [DataField()]
            [NiceName("Person")]
            public string PersonTitle { get; set; }

            [DataField()]
            [NiceName("Family")]
            public string FamilyTitle { get; set; }

            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public string Gender { get; set; }


        }

        #endregion

        #region Picklist
        public class FamilyMemberPickList : PickList
        {

            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary dic = key as ParameterDictionary;

                return null;

            }
            /// <summary>
            /// The type is fixed to FamilyMember, and the setter ignores any value assigned to it.
            /// </summary>
            public override Type OperatingOnType { get => typeof(FamilyMember); set { } }

            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.FamilyMemberView); }
            }
        }

        #endregion

        #region Class specific


        #endregion
    }
}
