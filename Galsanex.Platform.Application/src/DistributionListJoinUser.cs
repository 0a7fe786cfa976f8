/*
 * Models the membership row that links one user to one distribution list, with storage, display
 * and validation behaviour declared through attributes on each property. The nested App class
 * filters searches by either foreign key, builds new memberships preset with one key, and joins
 * memberships to users to list a list's members. Data contexts come from NewDataContext, which
 * builds a fresh PlatformDataContext on every access, so each caller owns and disposes its own.
 * Full adds display titles for both keys, Composite pairs a User with its membership row,
 * CascadingDelete runs before a delete, and the pick list offers memberships by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Linq = Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The three Guid key columns named here are the same ones declared as properties below: the
    /// primary key first, then the list key and the user key.
    /// </summary>
    [GenerateOrder("DistributionListJoinUserID", "DistributionListID", "UserID")]
    [DistributionListJoinUser.CascadingDelete()]
    public class DistributionListJoinUser : GalsanexPlatformObject<DistributionListJoinUser, tw_DistributionListJoinUser>
    {


		/// <summary>
		/// Primary key; a new Guid is assigned when a record is created, and it is hidden and
		/// disabled, so it never appears as an editable field.
		/// </summary>
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.DistributionList.DistributionListPickList), Mode = PicklistMode.Normal)]
[ForeignKey(typeof(Galsanex.Platform.Application.DistributionList), "Title", 
			"DistributionListJoinUserTitle", "DistributionListJoinUser")]
[PrimaryKey()]
[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Distribution List Join User")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public System.Guid DistributionListJoinUserID { get; set; }

		/// <summary>
		/// The third ForeignKey argument, DistributionListTitle, matches the property on Full that
		/// carries the list's Title for display.
		/// </summary>
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.DistributionList.DistributionListPickList), Mode = PicklistMode.Normal)]
[ForeignKey(typeof(Galsanex.Platform.Application.DistributionList), "Title", 
			"DistributionListTitle", "Distribution List")]
		[IsRequired()]
		[NiceName("Distribution List")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid DistributionListID { get; set; }

		/// <summary>
		/// The user is shown by UserName; the third ForeignKey argument, UserTitle, matches the
		/// property on Full that carries it.
		/// </summary>
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.User.UserPickList), Mode = PicklistMode.Normal)]
[ForeignKey(typeof(Galsanex.Platform.Application.User), "UserName", 
			"UserTitle", "User")]
		[IsRequired()]
		[NiceName("User")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid UserID { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time on a new record and are disabled
		/// for editing; the CreatedBy and ModifiedBy properties are nullable and have no default.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
		public System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
		public System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Guid? ModifiedBy { get; set; }

		#region Constructors
		public DistributionListJoinUser()
        {
        }

        /// <summary>
        /// Builds the object from a LINQ to SQL row of the membership table, delegating the copy to
        /// the base class.
        /// </summary>
        public DistributionListJoinUser(Galsanex.Platform.Application.Data.tw_DistributionListJoinUser obj)
            : base(obj)
        {
        }
        #endregion

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout for LINQ to SQL is in seconds, so 36000 allows each command to run
            // for up to 10 hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }
        /// <summary>
        /// Creates a throwaway instance only to reach GetDataContext and its connection string;
        /// every read returns a new context that the caller must dispose.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new DistributionListJoinUser().GetDataContext() as PlatformDataContext; } }

		#region ForeignKey Helpers
        #endregion

        #region ManyToMany Helpers
        #endregion


        #region Reserved Field/Setter Helpers
        #endregion

        #region Default Getters
        #endregion


        public override int GetSystemClassId()
        {
			throw new Exception("The type DistributionListJoinUser does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "DistributionListJoinUser"; } }

        #region Application Logic
        public class App : GalsanexCrudApplicationLogic<DistributionListJoinUser, Galsanex.Platform.Application.Data.tw_DistributionListJoinUser, DistributionListJoinUser.Full, System.Guid, DistributionListJoinUser.App>
        {
            /// <summary>
            /// Adds a DistributionListID equality filter to the supplied modifier, or to a new one
            /// when null, then runs the shared Search.
            /// </summary>
            public static PagedResult<DistributionListJoinUser.Full> GetByDistributionListID(System.Guid DistributionListID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // The filter is added to the caller's own modifier object, so reusing one modifier
                // for a second call keeps this filter as well.
                modifier.AddColumnFilter(new Linq.ColumnFilter("DistributionListID", typeof(System.Guid).ToString(), DistributionListID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Returns an unsaved membership with DistributionListID preset through the parameter
            /// dictionary passed to New.
            /// </summary>
            public static DistributionListJoinUser NewWithDistributionListID(System.Guid DistributionListID)
            {
                var obj = New(new ParameterDictionary().AddTo("DistributionListID", DistributionListID));
                return obj;
            }
            /// <summary>
            /// Mirrors GetByDistributionListID but filters on UserID.
            /// </summary>
            public static PagedResult<DistributionListJoinUser.Full> GetByUserID(System.Guid UserID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Linq.ColumnFilter("UserID", typeof(System.Guid).ToString(), UserID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Mirrors NewWithDistributionListID but presets UserID.
            /// </summary>
            public static DistributionListJoinUser NewWithUserID(System.Guid UserID)
            {
                var obj = New(new ParameterDictionary().AddTo("UserID", UserID));
                return obj;
            }

            /// <summary>
            /// Gets users that are members of the passed distribution list.
            /// </summary>
            /// <param name="DistributionListID">The ID of the distribution list to search</param>
            /// <returns>A list of users belonging to the distribution list.</returns>
            public static List<User.Full> GetUsersFor(Guid DistributionListID)
            {
                // The context is disposed when the block ends, so the query below must be fully
                // run before returning.
                using (PlatformDataContext ctx = DistributionListJoinUser.NewDataContext)
                {
                    var joins = ctx.tw_DistributionListJoinUsers;
                    // The user query is built on the same context as the membership table, which
                    // lets the join below be combined with it.
                    var users = User.App.search_query(ctx, null);
                    // Inner join: a membership whose user is not in the user query is dropped, and
                    // a user joined to the list twice appears twice.
                    var select = from j in joins
                                 join u in users on j.UserID equals u.UserID
                                 where j.DistributionListID == DistributionListID
                                 select u;
                    // ToList runs the query while the context is still open; returning the
                    // deferred query instead would fail after disposal.
                    return select.ToList();
                }
            }
        }
        #endregion

        public class SystemFilters
        {
        }

        /// <summary>
        /// Pairs a User (Target) with its membership row (Join), and repeats several user columns
        /// as flat properties on itself.
        /// </summary>
        public new class Composite : DistributionListJoinUser, IComposite<User, DistributionListJoinUser>
        {
			#region Constructors

			/// <summary>
			/// Takes raw table rows, applies both onto this object, then wraps each row in its
			/// application type.
			/// </summary>
			public Composite(tw_User obj, tw_DistributionListJoinUser join)
			{
				ApplicationCommon.Apply(this, obj, join);
				this.Target = new User(obj);
                this.Join = new DistributionListJoinUser(join);
			}

			/// <summary>
			/// Takes already-built objects, applies them the same way and stores the same instances
			/// rather than new wrappers.
			/// </summary>
			public Composite(User obj, DistributionListJoinUser join)
			{
				ApplicationCommon.Apply(this, obj, join);
				this.Target = obj;
                this.Join = join;
			}
			#endregion

			public User Target { get; set; }
			public DistributionListJoinUser Join{ get; set; }

    public string UserName { get; set; }
    public string ProviderUserKey { get; set; }
    public string Email { get; set; }
    public bool Active { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime LastUpdate { get; set; }

        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Display warning message on server before deleting.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection validation = ValidationResultCollection.Success;
                DistributionListJoinUser u = to_delete as DistributionListJoinUser;
                if (u == null) return validation;

                // The read-committed transaction is completed only while validation is still
                // successful; otherwise it is disposed without completing.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
					

                    // A membership has no related items to list, so the verb stays empty and no
                    // confirmation is added here: the delete asks its own until it is confirmed.
                    string verb = "";

                    if (!String.IsNullOrEmpty(verb) && validation.WasSuccessful)
                        validation.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Red,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + verb
                        });

                    if ( validation.WasSuccessful ) ts.Complete();
                }

                return validation;
            }
        }

        #region Full Class
        /// <summary>
        /// Extends the record with the foreign key display titles; the three constructors differ
        /// only in whether nothing, one object or an argument array is applied.
        /// </summary>
        [XmlType(TypeName = "DistributionListJoinUserFull", Namespace = "https://www.vendor.example/schemas/DistributionListJoinUserFull")]
        public class Full : DistributionListJoinUser, IExtend<DistributionListJoinUser, Full>
        {
            public Full()
            {
            }
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
				[DataField()]
		[NiceName("Distribution List")]
		public string DistributionListTitle { get; set; }

		[DataField()]
		[NiceName("User")]
		public string UserTitle { get; set; }

        }
        #endregion

        public class DistributionListJoinUserPickList : PickList
        {
            /// <summary>
            /// Lists every membership, sorted by DistributionListJoinUserID; the key argument is
            /// not used to narrow the search.
            /// </summary>
            public override List<PickListItem> GetItems(System.Object key)
            {
                var items = new List<PickListItem>();

                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null,
                                    "DistributionListJoinUserID");
                PagedResult<DistributionListJoinUser.Full> page = null;
                bool validInput = true;

                var parms = key as ParameterDictionary ?? new ParameterDictionary();


                // Get paged list
                if (validInput)
                    page = DistributionListJoinUser.App.Search(modifier);

                // No results to show
                if (page == null || page.TotalRecords == 0)
                {
                    // An empty or missing page yields one placeholder item with a null value
                    // instead of an empty list.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                // Map each DistributionListJoinUser to a pick list item
                foreach (DistributionListJoinUser.Full user in page)
                    items.Add(new PickListItem(user.DistributionListJoinUserID + "", user.DistributionListJoinUserID + ""));

                return items;
            }

            /// <summary>
            /// Always reports DistributionListJoinUser; the setter discards the value it is given.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(DistributionListJoinUser); }
                set { }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.DistributionListJoinUserView);
                }
            }
        }
    }
}
