/*
 * Defines the custom form entity, a titled group of ordered items in which begin_horizontal and
 * end_horizontal entries must pair up into rows, together with its data access, picklist and
 * cascading delete behavior. The nested App class does most of the work: it copies forms with
 * their items, builds forms from metadata values, looks forms up by title, and builds display item
 * lists by merging supplied and parent values and loading database picklists. Both the display
 * path and CheckForUnbalancedCustomForms call TestAndGetUnbalancedMessage, which walks active
 * items by Order and reports unpaired row markers separately for the admin and public views. The
 * queries written here each open their own PlatformDataContext through NewDataContext and dispose
 * it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;
using System.Web.UI;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.UserSettings;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Excel;

namespace  Galsanex.Platform.Application
{

    [GenerateIgnoreEditTabs(typeof(TemplateView), typeof(DonationTemplateView), typeof(PersonView))]
	[MetaDataGroup.CascadingDelete]
	[GenerateOrder(new string[] {"MetaDataGroupID", "Title", "IsSystem"})]
    public partial class MetaDataGroup: GalsanexPlatformObject<MetaDataGroup,Data.tw_MetaDataGroup> , IFilterable
    {
		
		#region Constructors


		public MetaDataGroup() : base()
		{
		}
		
		public MetaDataGroup(Data.tw_MetaDataGroup obj) : base(obj)
		{
        }


        #endregion
        #region Properties



        // Primary key that receives a fresh Guid when a new record is created; it is hidden and
        // disabled in edit views, so users never type it.
        [PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired()]
        [NiceName("Custom Form")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid MetaDataGroupID { get; set; }
		
		// Required display name, limited to 100 characters and searchable; GetByTitle and
		// GetOrCreateByTitle match on it exactly.
		[IsRequired()]
        [NiceName("Title")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
        public string Title { get; set; }
		
		[NiceName("Is System")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
		[NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        public Boolean IsSystem { get; set; }
		
		// Set to the current time when a new record is created and disabled in edit views.
		[IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
        [Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay( Display=DatetimeDisplayEnum.Date_Time12)]
        public DateTime Created { get; set; }
		
		[NiceName("Created By")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
        [Disabled()]
        public Nullable<Guid> CreatedBy { get; set; }
		
		[IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
        [Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay( Display=DatetimeDisplayEnum.Date_Time12)]
        public DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
        [Disabled()]
        public Nullable<Guid> ModifiedBy { get; set; }

		// New records start active; the display strings are HTML spans, so the list views render
		// the state as styled markup rather than plain text.
		[IsRequired()]
        [NiceName("Active")]
        [Sortable()]
        [DataField()]
		[DoNotEncode()]
		[NewValue(true)]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        public Boolean Active { get; set; }

		#endregion

		#region GalsanexLinqObject Members

		/// <summary> 
		/// Gets the data context for this object.
		/// </summary>
		/// <returns></returns>
		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so queries through this context may run for up to ten
			// hours before timing out.
			return new PlatformDataContext(GetConnectionString()){CommandTimeout = 36000};
		}

		// Builds a throwaway MetaDataGroup only to reach GetDataContext; every read returns a new
		// context, which the caller owns and must dispose, as the using blocks below do.
		protected static PlatformDataContext NewDataContext { get { return new MetaDataGroup().GetDataContext() as PlatformDataContext; } }
		#endregion

        #region IFilterable Members

        /// <summary>
        /// Gets the number of records in the result set for the specified filter id
        /// </summary>
        /// <param name="FilterIDOrFilterConditionID"></param>
        /// <returns></returns>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            // Only FilterID is set, so the count uses the saved filter or filter condition with no
            // paging or sorting from a caller.
            QueryModifier qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = MetaDataGroup.NewDataContext)
            {
                var query = App.search_query(ctx, qm);
                // Apply adds the filter's conditions to the base search query, and Count runs them
                // as a single database query before the context is disposed.
                int count = query.Apply(ctx, qm).Count();
                return count;
            }

        }

        #endregion

        #region ITwSystemClass<MetaDataGroup> Members

        public override int GetSystemClassId()
        {
            // Always throws, so callers that need a system class id cannot use this type.
            throw new Exception("The type MetaDataGroup does not have its SystemClassId set!");
        }

		/// <summary>
		/// String name used in securing this object
		/// </summary>
		public override string SecurableName
		{
			get { return "MetaDataGroup"; }
		}

		#endregion

        #region App

        public class App : GalsanexCrudApplicationLogic<MetaDataGroup, Data.tw_MetaDataGroup,Full,System.Guid,App>
        {
	        [SystemWorkMethod]
	        public static ValidationResultCollection CheckForUnbalancedCustomForms()
	        {
		        ValidationResultCollection results = ValidationResultCollection.Success;

		        // Without a sending account no mail can go out; the check logs the problem and
		        // returns success, so the caller sees no failure.
		        if (ClientSettings.EndUserNotificationEmailAccountID.GetValue() == null)
		        {
			        SystemLog.App.Quick("Unable to perform check in CheckForUnbalancedCustomForms: The Client setting EndUserNotificationEmailAccountID must be set!!");
			        return results;
		        }

		        bool UseTW = false;
		        List<string> ToEmailAddresses = new List<string>();

				// Recipients come from the general alerts distribution list when it is configured
				// and resolves to a list with addresses.
				var DistributionListID = ClientSettings.GeneralAlertsDistributionListID.GetValue();
		        if (DistributionListID != null)
		        {
			        var Distro = DistributionList.App.Get(DistributionListID.Value);

			        if (Distro != null)
				        ToEmailAddresses = DistributionList.App.GetEmailAddressesFor(Distro) ?? new List<string>();
		        }

		        // With no recipients found, a single fixed support address is used so the report
		        // still goes somewhere.
		        if (ToEmailAddresses.Count == 0)
		        {
			        ToEmailAddresses.Add("support@vendor.example");
			        UseTW = true;
		        }

		        StringBuilder sb = new StringBuilder();

		        var mdgs = MetaDataGroup.App.Search();
		        if (mdgs != null)
		        {
			        foreach (var mdg in mdgs)
			        {
				        string AdminMessage = "";
				        string PublicMessage = "";
				        // Tests the admin and public versions of every form; a form appears in the
				        // report only if at least one version is unbalanced.
				        MetaDataGroup.App.TestAndGetUnbalancedMessage(mdg.MetaDataGroupID, out AdminMessage, out PublicMessage);

				        if (!string.IsNullOrEmpty(AdminMessage) || !string.IsNullOrEmpty(PublicMessage))
				        {
					        // Add To Email
					        sb.AppendFormat("The custom form <strong>{0}</strong> has the following errors:<br />", mdg.Title);
					        if (!string.IsNullOrEmpty(AdminMessage))
						        sb.AppendFormat("<br />&nbsp;&nbsp;Admin Version: {0}", AdminMessage);
					        if (!string.IsNullOrEmpty(PublicMessage))
						        sb.AppendFormat("<br />&nbsp;&nbsp;Public Version: {0}", PublicMessage);
					        sb.AppendFormat("<br /><br />");
				        }
			        }
		        }

		        string s = sb.ToString();

		        if (!string.IsNullOrEmpty(s))
		        {
			        string Body = string.Format("Please log in to the Admin and fix the following unbalanced custom form issues that MAY be preventing users from entering inquiries, applications, or donations:<br /><br />{0}", s);

			        // One email is sent per recipient, and each send sits in its own try block, so
			        // a failure for one address is recorded and the remaining addresses are still
			        // tried.
			        foreach (string ToEmailAddress in ToEmailAddresses)
			        {
				        try
				        {
					        results += EmailAccount.App.SendEndUserEmail(ToEmailAddress, "Unbalanced Custom Form Alert from " + RebrandingConfig.SystemName, Body, true, "Unbalanced Custom Form Alert from " + RebrandingConfig.SystemName + ": " + Body, true, true);
				        }
				        catch (Exception ex)
				        {
					        results.Add(ex);
				        }
			        }

		        }

		        return results;
	        }

			#region Copy

	        public static ValidationResultCollection Copy(Guid MetaDataGroupID)
	        {
		        // Rejects an empty id before any lookup; CheckNull then stops the copy when no
		        // group has the given id.
		        ValidateParameter.EnsureGuidIsNotEmpty<MetaDataGroup>(MetaDataGroupID, "MetaDataGroupID", "Copy", true);

				var g = Get(MetaDataGroupID);
				ValidateParameter.CheckNull(g, "The metadata group that was to be copied does not exist! (" + MetaDataGroupID.ToString() + ")");
		        // Only the title (with " - Copy" appended) and the active flag are carried into
		        // the new group; other fields keep the defaults of a new object.
		        var NewG = new MetaDataGroup()
		        {
			        MetaDataGroupID = System.Guid.NewGuid()
					, Title = g.Title + " - Copy"
					, Active = true
		        };

				// Items are read before the transaction starts, and each one is copied with a new
				// id pointing at the new group, keeping its key, order, type, picklist and flags.
				var MetaDataGroupItems = MetaDataGroupItem.App.GetByMetaDataGroupID(g.MetaDataGroupID);
                var results = new ValidationResultCollection();
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {
				        try
				        {
					        // Results accumulate across the group save and every item save, so one
					        // failed save leaves WasSuccessful false.
					        results += Update(NewG);
					        if (results.WasSuccessful && MetaDataGroupItems != null && MetaDataGroupItems.PagedData != null && (MetaDataGroupItems.TotalRecords ?? 0) > 0)
					        {
						        foreach (var OldMDGI in MetaDataGroupItems.PagedData)
						        {
							        var NewMDGI = new MetaDataGroupItem()
							        {
								        MetaDataGroupItemID = System.Guid.NewGuid()
								        , MetaDataGroupID = NewG.MetaDataGroupID
								        , Key = OldMDGI.Key
								        , IsRequired = OldMDGI.IsRequired
								        , Order = OldMDGI.Order
								        , PickListType = OldMDGI.PickListType
								        , Title = OldMDGI.Title
								        , Type = OldMDGI.Type
								        , Active = OldMDGI.Active
								        , Public = OldMDGI.Public
							        };

							        results += MetaDataGroupItem.App.Update(NewMDGI);
						        }
					        }

					        // The scope is completed only when every save succeeded; otherwise, or
					        // when an exception is caught, disposing the scope rolls back the
					        // group and all item inserts together.
					        if (results.WasSuccessful)
						        trans.Complete();

				        }
				        catch (Exception ex)
				        {
					        results.Add(ex);
				        }

		        }
		        return results;
	        }

	        #endregion

	        #region Custom Form Logic
	        /// <summary>
	        /// Returns a list of the markers for the items for this metadatagroup
	        /// </summary>
	        /// <param name="MetaDataGroupID"></param>
	        /// <returns></returns>
	        public static List<string> GetItemsAsMarkers(Guid MetaDataGroupID)
	        {
				// Returns the item keys sorted by Order, or null when the item lookup returns
				// null.
				var mdgis = MetaDataGroupItem.App.GetByMetaDataGroupID(MetaDataGroupID);
		        if (mdgis != null)
		        {
			        List<string> l = (from mdgi in mdgis orderby mdgi.Order select mdgi.Key).ToList();
					
			        return l;
		        }
		        else
					return null;	
	        }

	        public static ValidationResultCollection CreateFrom(List<MetaDataValue> MetaDataItems, string MetaDataGroupTitle)
	        {
				var results = ValidationResultCollection.Success;
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
					{

						// The new group is saved first so its id exists before items reference it;
						// if that save fails, the early return disposes the scope without Complete
						// and nothing is kept.
						var mdg = New();
						mdg.Title = MetaDataGroupTitle;
						results += Update(mdg);

						if (!results.WasSuccessful)
                        return results;

						foreach (var item in MetaDataItems)
						{
								// Only MetaDataValueID is taken from each input item for the
								// lookup; the key comes from the stored value, while the type
								// comes from the input item.
								var mdv = MetaDataValue.App.Get(item.MetaDataValueID);
								var mdgi = MetaDataGroupItem.App.NewWithMetaDataGroupID(mdg.MetaDataGroupID);
								mdgi.Key = mdv.Key;
								// Derives the label from the key, for example "home_phone" becomes
								// "home phone" and then, through ToTitleCase, "Home Phone".
								mdgi.Title = TextHelper.ToTitleCase(mdgi.Key.Replace("_", " "));
								mdgi.Type = MetaDataValueTypePickList.GetEquivalent(item.Type);
								results += MetaDataGroupItem.App.Update(mdgi);
								// The loop stops at the first failed item save, and because
								// WasSuccessful is then false the transaction is not completed and
								// all earlier inserts roll back.
								if (!results.WasSuccessful)
								{
										break;
								}
						}
						if (results.WasSuccessful)
                        trans.Complete();
				}
				return results;
	        }




	        /// <summary>
	        /// Returns the existing group when the title matches; otherwise it creates and saves
	        /// one, throwing when the save fails instead of returning an unsaved object.
	        /// </summary>
	        public static MetaDataGroup GetOrCreateByTitle(string Title)
	        {
		        var mdg = GetByTitle(Title);

		        if (mdg == null)
		        {
			        mdg = New();
			        mdg.Title = Title;
			        var results = Update(mdg);
			        if (!results.WasSuccessful)
				        throw new Exception("The custom form '" + Title + "' could not be saved.");
		        }

		        return mdg;
	        }

	        public static MetaDataGroup GetByTitle(string Title)
	        {
		        using (PlatformDataContext ctx = MetaDataGroup.NewDataContext)
		        {
			        // Exact title match; when several groups share a title, whichever row the
			        // query returns first is used.
			        var q = from m in ctx.tw_MetaDataGroups
							        where m.Title == Title
							        select new MetaDataGroup(m);
			        return q.FirstOrDefault();
		        }
	        }

	        /// <summary>
	        /// Gets all the MetaDataGroupItems for output based off of a MetaDataGroupID.  Used for Personal info, contact info, address info, and Custom Forms
	        /// </summary>
	        /// <param name="MetaDataGroupID"></param>
	        /// <returns></returns>
	        public static List<MetaDataGroupItem.Full> GetItemsForDisplay(Guid MetaDataGroupID)
	        {
				// Admin view with no supplied or parent values, so items keep their picklist
				// defaults.
				return GetItemsForDisplayForParent(MetaDataGroupID, null, null, false);
	        }

	        public static List<MetaDataGroupItem.Full> GetItemsForDisplay(Guid MetaDataGroupID, ParameterDictionary MetaDatas)
	        {
				return GetItemsForDisplayForParent(MetaDataGroupID, null, MetaDatas, false);
	        }

	        public static List<MetaDataGroupItem.Full> GetItemsForDisplayForParent(Guid MetaDataGroupID, Guid? ParentID, ParameterDictionary MetaDatas, bool IsPublic)
	        {
				List<MetaDataGroupItem.Full> l;

				using (PlatformDataContext ctx = MetaDataGroup.NewDataContext)
				{
					// The join restricts items to the requested group, drops inactive ones and
					// returns them in Order.
					var q = from mdg in ctx.tw_MetaDataGroups
							join mdgi in ctx.tw_MetaDataGroupItems on mdg.MetaDataGroupID equals mdgi.MetaDataGroupID
							where mdg.MetaDataGroupID == MetaDataGroupID && mdgi.Active == true
							orderby mdgi.Order

							select new MetaDataGroupItem.Full(mdgi);

					l = q.ToList();
					  

					var values = new Dictionary<string, object>();

					if (MetaDatas != null && MetaDatas.Count > 0)
					{
						// The caller's dictionary is used directly as the value source, so parent
						// values merged below are written into it.
						values = MetaDatas;
					}

					// Add the additional values from the Parent if there are any
					if (ParentID != null)
					{
						var parentvalues = MetaDataValue.App.GetByParentIDAsDictionary(ParentID.Value);
						if (parentvalues != null && parentvalues.Count > 0)
						{
							foreach (var key in parentvalues.Keys)
							{
								// A parent value fills a key only when the key is missing or holds
								// null or an empty string; for example supplied {a:"", b:"x"} with
								// parent {a:"1", b:"2", c:"3"} gives {a:"1", b:"x", c:"3"}.
								if (!values.ContainsKey(key))
									values[key] = parentvalues[key];
								else
								{
									// override the value
									var tmp = values[key];
									if (tmp ==null || String.IsNullOrEmpty( tmp.ToString()))
										values[key] = parentvalues[key];
								}
							}
						}
					}

					string AdminMessage = "";
					string PublicMessage = "";
					MetaDataGroup.App.TestAndGetUnbalancedMessage(l, out AdminMessage, out PublicMessage);
					// The public view gets its own message because its balance test ignores
					// non-public items.
					var Message = IsPublic ? PublicMessage : AdminMessage;

					if (!string.IsNullOrEmpty(Message))
					{
						// An unbalanced form is replaced by one information item carrying the
						// message; its key is a new Guid so it cannot collide with a real field
						// key.
						return new List<MetaDataGroupItem.Full>()
						{ new MetaDataGroupItem.Full()
							{
								Key = System.Guid.NewGuid().ToString()
								, Type = "information"
								, AdditionalText = string.Format("The form cannot be viewed because it is unbalanced: <br/><p>{0}</p>", Message)
								, Public = IsPublic
							}
						};
					}



					l.ForEach((item) =>
					{
						if (MetaDataGroupItem.App.UsesDatabasePicklist(item))
						{
							var pl = new List<PickListItem>();

							var dpa = new DatabasePicklistAccess();
							string def = "";
							// PickListType holds either a type name that Type.GetType can resolve
							// or a Guid string; any other text makes the Guid constructor throw a
							// FormatException.
							System.Type t = Type.GetType(item.PickListType);
							if (t != null)
							{
								pl = dpa.GetPickListItems(t);
								def = dpa.GetDefault(t);
							}
							else
							{
								System.Guid g = new System.Guid(item.PickListType);
								pl = dpa.GetPickListItems(g);
								def = dpa.GetDefault(g);
							}
							item.PickListItems = pl;
							// The picklist default is set first, so a supplied or parent value for
							// the same key overrides it below.
							item.Value = def;
							// Public rendering uses the "select" type for database-backed
							// dropdowns.
							if (IsPublic && item.Type == "dropdown")
								item.Type = "select";
						}

						// Boolean items are never required
						if ((item.Type ?? "").ToLower().Contains("bool"))
							item.IsRequired = false;



						if (values != null)
						{
							// Any matching key replaces the item's value, including a null or
							// empty value from the supplied dictionary.
							if (values.ContainsKey(item.Key))
							{
								item.Value = values[item.Key];
							}
						}
					});

				}

		        return l;
	        }

			/// <summary>
	        /// Takes a List of MetaDataGroupItems and first tries to see if they follow the correct markup rules.  The Admin and Public rules are a bit different (public hides SR/ER).
			/// If the items do not follow the correct rules, sets the corresponding message.
	        /// </summary>
	        public static void TestAndGetUnbalancedMessage(Guid MetaDataGroupID, out string AdminMessage, out string PublicMessage)
	        {
				// PagedData is read directly from the lookup result, so this overload expects the
				// lookup to return an object.
				var items = MetaDataGroupItem.App.GetByMetaDataGroupID(MetaDataGroupID).PagedData;
				MetaDataGroup.App.TestAndGetUnbalancedMessage(items, out AdminMessage, out PublicMessage);
	        }

	        public static void TestAndGetUnbalancedMessage(List<MetaDataGroupItem.Full> MetaDataGroupItems, out string AdminMessage, out string PublicMessage)
	        {
				// sir == start_row
				// er == end_row
				AdminMessage = null;
				PublicMessage = null;
				if (MetaDataGroupItems == null)
					return;

				// Each flag is true while a row is open; admin balance counts every active item,
				// while public balance counts only items marked Public.
				bool isadminsir = false;
				bool istopinpublic = false;
				// For example, active items ordered begin(1), text(2), begin(3) set the admin
				// message at Order 3 as a double Start Row.
				foreach (var item in MetaDataGroupItems.Where(x => x.Active == true).OrderBy(x => x.Order))  // Only loop through the active records and make sure they are in the correct order for form balance testing
				{
					// only if the message has not been set
					if (AdminMessage == null)
					{
						// case 1: a second begin is encountered before an end
						if (item.Type == "begin_horizontal")
						{
							if (isadminsir)
							{
								AdminMessage = String.Format("A double Start Row was encountered.  The item is {0}, Order = {1}", item.Title, item.Order);
							}
							else
							{
								isadminsir = true;
							}
						}

						// Case 2: end is encountered and no begin has been encountered since the last end tag
						else if (item.Type == "end_horizontal")
						{
							// Case 2
							if (!isadminsir)
							{
								AdminMessage = String.Format("An orphaned End Row was encountered.  The item is {0}, Order = {1}", item.Title, item.Order);
							}
							else
							{
								isadminsir = false;
							}
						}

					}

					// only if the message has not been set
					if (PublicMessage == null && item.Public == true)
					{

						// case 1: a second begin is encountered before an end
						if (item.Type == "begin_horizontal")
						{
							if (istopinpublic)
							{
								PublicMessage = String.Format("A double Start Row was encountered.  The item is {0}, Order = {1}", item.Title, item.Order);
							}
							else
							{
								istopinpublic = true;
							}
						}

						// Case 2: end is encountered and no begin has been encountered since the last end tag
						else if (item.Type == "end_horizontal")
						{
							// Case 2
							if (!istopinpublic)
							{
								PublicMessage = String.Format("An orphaned End Row was encountered.  The item is {0}, Order = {1}", item.Title, item.Order);
							}
							else
							{
								istopinpublic = false;
							}
						}
					}

				}

				// Runs after the loop whatever happened inside it; a row left open, including
				// after a double Start Row, replaces any earlier admin message with this one.
				if (isadminsir)// case 3:  don't end the form inside a row.
				{
					AdminMessage =
						String.Format("Please add a final End Row; the Form cannot finish inside a Row.");
						
				}

				// Same closing check for the public view, based only on public items.
				if (istopinpublic)// case 3:  don't end the form inside a row.
				{
					PublicMessage =
						String.Format("Please add a final End Row; the Form cannot finish inside a Row.");
						
				}

	        }


			#endregion

        }

        #endregion

		#region SystemFilters

		// Holds no filters.
		public class SystemFilters
		{
		}


		#endregion

		#region CascadingDelete

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
	        public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
	        {
		        var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
				// Objects of any other type pass through with a success result and nothing
				// deleted.
				if (!(to_delete is MetaDataGroup))
					return results;

				MetaDataGroup d = to_delete as MetaDataGroup;

                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
					{

						string message = "";
						int num = 0;



						var mdgis = MetaDataGroupItem.App.GetByMetaDataGroupID(d.MetaDataGroupID);
						if (mdgis != null && mdgis.TotalRecords > 0)
						{
							// Only a confirmed delete removes the items; an unconfirmed one counts
							// them and builds the warning text instead.
							if (Confirmed)
							{
								foreach (var mdgi in mdgis)
									results += MetaDataGroupItem.App.Delete(mdgi.MetaDataGroupItemID, true);

							}
							else
							{
								num = mdgis.TotalRecords ?? 0;
								if (num > 0)
									message += string.Format("<b>{0}</b> Meta Data Group Items will also be deleted.<br/>", num);
							}
						}

						// Can't delete anything the MDG is being used on a Person
						var p = Person.App.GetByMetaDataGroupID(d.MetaDataGroupID);
						// Any person or template still using the group adds an exception, which
						// blocks the delete whether or not it was confirmed.
						if (p != null && p.TotalRecords > 0)
							results += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Persons are using this Meta Data Group", p.TotalRecords));

						// Can't delete anything the MDG is being used on a Template
						var t = Template.App.GetByMetaDataGroupID(d.MetaDataGroupID);
						if (t != null && t.TotalRecords > 0)
							results += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Templates are using this Meta Data Group", t.TotalRecords));


						// The confirmation question is added only when nothing blocks the delete,
						// so the user is asked to confirm only a delete that could go ahead.
						if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
							results.AddResult(new ValidationResult
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question
								, Message = "Are you sure you want to delete this record?<br/><br/>" + message
							});

						// An unsuccessful result leaves the scope incomplete, so item deletions
						// done on a confirmed pass are rolled back when the scope is disposed.
						if (results.WasSuccessful)
							trans.Complete();


                return results;
					}
        }
		}
		#endregion

		#region Full
        [XmlType("MetaDataGroupFull", Namespace = "https://www.vendor.example/schemas/MetaDataGroupFull")]
        public class Full : MetaDataGroup, Galsanex.Common.Lib.Application.IExtend< MetaDataGroup, Full>
        {
			
			#region Constructors
				public Full() : base()
				{
				}

		
				public Full(object obj) 
				{
					// Fills this instance from the given object through ApplicationCommon.Apply
					// rather than through the base constructor.
					ApplicationCommon.Apply(this, obj);
				}
		
				public Full(object[] args)
				{
					ApplicationCommon.Apply(this, args);
				}
				
			#endregion
				
		}

	#endregion

		#region MetaDataGroupPickList


		public class MetaDataGroupPickList : PickList
        {
	        public override List<PickListItem> GetItems(object key)
	        {
		        var retval = new List<PickListItem>();
				// Search is sorted by Title by default, so picklist entries appear alphabetically.
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");

		        PagedResult<MetaDataGroup.Full> objs = null;
		        bool retrieve = true;

				if (retrieve)
					objs = MetaDataGroup.App.Search(qm);

		        // A placeholder entry with no value is returned when the search finds nothing.
		        if (objs == null || objs.TotalRecords == 0)
		        {
			        return new List<PickListItem> { new PickListItem("None to display")};
		        }
		        else
		        {

			        // Inactive groups are removed after the empty check, so a result holding only
			        // inactive groups yields an empty list rather than the placeholder.
			        foreach (var i in objs.Where(x => x.Active == true))
				        retval.Add(new PickListItem (i.Title.ToString(), i.MetaDataGroupID.ToString()));

		        }
		        return retval;
	        }


            /// <summary>
            /// The type is fixed to MetaDataGroup; assignments are ignored.
            /// </summary>
            public override System.Type OperatingOnType { get { return typeof(MetaDataGroup); } set { /* ignore */ } }

			public override System.Type FinderType
			{
				get { return typeof(MetaDataGroupView); }
			}

		        /// <summary>
		        /// Forces plain picklist mode whatever configuration is passed in, and returns the
		        /// same object.
		        /// </summary>
		        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
                {
	                config.Mode = PicklistMode.Picklist;
	                return config;
                }

        }

		#endregion


	}
}
