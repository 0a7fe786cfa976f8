using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Web;

namespace Galsanex.Platform.Application
{
    [GenerateIgnoreEditTabs(typeof(AlertView))]
    [GenerateOrder("DistributionListID", "Title")]
    [DistributionList.CascadingDelete]
    public class DistributionList : GalsanexPlatformObject<DistributionList, tw_DistributionList>
    {
                #region Keys
		/// <summary>
        /// Gets or sets the value of the DistributionListID key of this DistributionList instance
        /// </summary>
		[PicklistField(PicklistName = typeof(DistributionListJoinUser.DistributionListJoinUserPickList), Mode = PicklistMode.In)]
		[ForeignKey(typeof(DistributionListJoinUser), "DistributionListJoinUserID", "DistributionListTitle", "DistributionList")]
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Distribution List")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Hidden]
        [Disabled]
		public Guid DistributionListID { get; set; }
		#endregion
			
		#region Properties
		/// <summary>
        /// Gets or sets the Title of this DistributionList instance
        /// Types 'TEXT' converts to <see cref="string"/> or <see cref="String"/> in C#
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
        [Searchable]
		[NewValue("")]
        public string Title { get; set; }
		/// <summary>
        /// Gets or sets the Created of this DistributionList instance
        /// Types 'DATETIME' converts to <see cref="DateTime"/> or <see cref="DateTime"/> in C#
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DATE)]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTime)]
        public DateTime Created { get; set; }
		/// <summary>
        /// Gets or sets the CreatedBy of this DistributionList instance
        /// Types 'UNIQUEIDENTIFIER' converts to <see cref="Guid?"/> or <see cref="Nullable&lt;Guid&gt;"/> in C#
        /// </summary>
        [NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public Guid? CreatedBy { get; set; }
		/// <summary>
        /// Gets or sets the Modified of this DistributionList instance
        /// Types 'DATETIME' converts to <see cref="DateTime"/> or <see cref="DateTime"/> in C#
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DATE)]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTime)]
        public DateTime Modified { get; set; }
		/// <summary>
        /// Gets or sets the ModifiedBy of this DistributionList instance
        /// Types 'UNIQUEIDENTIFIER' converts to <see cref="Guid?"/> or <see cref="Nullable&lt;Guid&gt;"/> in C#
        /// </summary>
        [NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion
			
        #region Methods
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a command to run for 10 hours.
            return new PlatformDataContext(this.GetConnectionString()){ CommandTimeout = 36000 };
        }
        #endregion
		
		#region Constructors
        public DistributionList() : base() { }
		public DistributionList(tw_DistributionList obj) : base(obj) { }

		#endregion			
		#region Application Logic
        protected static PlatformDataContext NewDataContext {
            get {
                // A throwaway instance is created only to reach GetDataContext. Every read returns
                // a new context, and the caller must dispose it.
                return (new DistributionList()).GetDataContext() as PlatformDataContext;
            }
        }

        public override int GetSystemClassId()
        {
            return 920;
        }

        public override string SecurableName
        {
            get { return "DistributionList"; }
        }

        /// <summary>
        /// Represents a Distribution List instance as seen by outside applications. 
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<DistributionList, tw_DistributionList, DistributionList.Full, Guid, App>
        {


            public static Galsanex.Common.Lib.PagedResult<DistributionList.Full> GetNotInUser(Guid UserID, Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                using (var db = NewDataContext) {
                    var table = DistributionListJoinUser.App.table(db);
                    // The membership lookup is built on the same context as the search query, so
                    // LINQ to SQL can fold it into a single SQL statement. It excludes every list
                    // that already has a join row for this user.
                    var query = search_query(db, modifier).Where(a => 
                        !table.Where(b => b.UserID == UserID).Select(b => b.DistributionListID).Contains(a.DistributionListID)
                    );
                    return query.Apply(db, modifier);
                }
            }

            public static List<string> GetEmailAddressesFor(DistributionList list)
            {
                List<string> returnVal = new List<string>();
                List<User.Full> users = DistributionListJoinUser.App.GetUsersFor(list.DistributionListID);
                if (users != null && users.Count > 0) {
                    // Users with a blank or whitespace default address are dropped. Duplicate
                    // addresses are kept, and their order follows GetUsersFor.
                    return users.Where(x => !String.IsNullOrWhiteSpace(x.PersonDefaultEmailAddress)).Select(x => x.PersonDefaultEmailAddress).ToList();
                }
                else return returnVal;
            }
        }

        public class SystemFilters
        {
        }

        /// <summary>
        /// Represents a cascading delete. When a DistributionList instance is deleted,
        /// this class also deletes its Alerts and Distribution List Join Users.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection returnVal = ValidationResultCollection.Success;
                DistributionList ta = to_delete as DistributionList;
                // Any object that is not a DistributionList passes with success and deletes
                // nothing.
                if (ta == null) return returnVal;
                

                // Both child deletes run inside one read-committed scope. If any result fails,
                // Complete is skipped and disposing the scope rolls back the deletes already made,
                // so a list never loses only some of its alerts or memberships.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted()) {
                    
                    String alert_warn = "";
                    int alerts_count = 0;
                    
                    PagedResult<Alert.Full> alerts = Alert.App.GetByDistributionListID(ta.DistributionListID);

                    // A null result or a null or zero TotalRecords skips this block, so there is
                    // no delete and no warning.
                    if (alerts != null && alerts.TotalRecords > 0) {
                        if (Confirmed) {
                            // Results from each child delete are merged into returnVal, so a
                            // failure on any alert reaches the caller and blocks Complete.
                            foreach (var r in alerts) {
                                returnVal += Alert.App.Delete(r.AlertID, true);
                            }
                        }
                        else {
                            // The unconfirmed pass only counts and deletes nothing.
                            alerts_count = alerts.TotalRecords.GetValueOrDefault();
                            if (alerts_count > 0) alert_warn += String.Format("<b>{0}</b> Alerts will also be deleted.<br/>", alerts_count);
                        }
                    }


                    
                    int dljus_count = 0;
                    
                    PagedResult<DistributionListJoinUser.Full> dljus = DistributionListJoinUser.App.GetByDistributionListID(ta.DistributionListID);

                    if (dljus != null && dljus.TotalRecords > 0) {
                        if (Confirmed) {
                            foreach (var r in dljus) {
                                returnVal += DistributionListJoinUser.App.Delete(r.DistributionListJoinUserID, true);
                            }
                        }
                        else {
                            dljus_count = dljus.TotalRecords.GetValueOrDefault();
                            if (dljus_count > 0) alert_warn += String.Format("<b>{0}</b> Distribution List Join Users will also be deleted.<br/>", dljus_count);
                        }
                    }


                    // The prompt text is built only on the unconfirmed pass, because the confirmed
                    // branches never append to alert_warn. It is shown only if the earlier steps
                    // succeeded, and the counts give the user the scale, e.g. "3 Alerts ... 12
                    // Distribution List Join Users".
                    if (!String.IsNullOrEmpty(alert_warn) && returnVal.WasSuccessful) returnVal.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.YESNO, Message = "Are you sure you want to delete this record?<br/><br/>" + alert_warn });

                    // The scope is completed only when every step succeeded. Otherwise the work
                    // done inside it is undone.
                    if (returnVal.WasSuccessful) scope.Complete();
                    return returnVal;
                }

            }
        }

        /// <summary>
        /// Represents an extension to the Distribution List class with additional useful properties.
        /// The Full class is where you should put any additional properties that don't come
        /// from the tw_DistributionList table when querying, i.e. properties that are
        /// populated by secondary queries or LINQ extensions.
        /// This class also contains the explicit list of columns to expose to outside parties.
        /// Remember:  Do not define methods until late in the class definition process so that
        /// variable codefolding also rolls up all of the different variable groupings
        /// (i.e. db columns, additional read-only vars)
        /// </summary>
        [System.Xml.Serialization.XmlType(TypeName = "DistributionListFull", Namespace = "https://schemas.example/schemas/DistributionListFull")]
        public class Full : DistributionList, IExtend<DistributionList,Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Property values are copied from obj onto the new instance.
            /// </summary>
            public Full(Object obj) : base() { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }
			
		}
        #endregion

        #region Picklists
        /// <summary>
        /// Creates an HTML select picklist with the resulting values
        /// consumable by the Portal.
        /// </summary>
		
		public class DistributionListPickList : PickList
		{
		    

			public override List<PickListItem> GetItems(object key )
			{
				// Start with an empty list
                List<PickListItem> returnList = new List<PickListItem>();
				const string sortstring = "Title";
				// Choices are sorted by Title when the modifier has no sort of its own.
				var modifier = QueryModifier.EnsureDefaultSorting(null, sortstring);
                PagedResult<DistributionList.Full> choices = null;
                bool ShowAll = true;

                // A key that is not a ParameterDictionary is treated as an empty one, so every
                // list is shown.
                ParameterDictionary reqdata = key as ParameterDictionary ?? new ParameterDictionary();
                if (reqdata != null) {
                    if (ShowAll) {
                        Guid UserID = reqdata.GetValueOr<Guid>("UserID", default(Guid));
                        // A missing or empty UserID falls through to the full search. Only a real
                        // user narrows the choices to the lists that user has not joined.
                        if (UserID != Guid.Empty) {
                            choices = App.GetNotInUser(UserID, modifier);
                            ShowAll = false;
                        }
                    }
                }

                if (ShowAll) choices = App.Search(modifier);

				if (choices == null || choices.TotalRecords == 0) {
					// When there are no choices, a single placeholder item with a null value is
					// returned instead of an empty list.
					return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
				
				foreach (var r in choices) {
					// The item value is the list's Guid in string form. Callers parse it back to a
					// DistributionListID.
					returnList.Add(new PickListItem(r.Title.ToString(), r.DistributionListID.ToString()));
				}

				return returnList;
			}

			public override Type OperatingOnType
			{
				get
					{
						return typeof(DistributionList);
					}
				// Assigned values are discarded, so the type is always DistributionList.
				set
				{
				}
			}

			public override Type FinderType {
				get { return typeof(DistributionListView); }
			}
		
		}
		#endregion

    }
}
