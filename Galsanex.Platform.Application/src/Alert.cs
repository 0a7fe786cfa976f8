/*
 * Defines the Alert record and its application logic: an alert ties a system alert type and an
 * output type to a distribution list, and may be attached to a parent record through ParentID and
 * ParentSystemClassID; alerts with no ParentID are treated as general alerts. The nested App class
 * offers column-filtered lookups and composite handling, where a target alert and a join alert
 * share one AlertID and are written in one read-committed transaction. It also sends HTML email to
 * a distribution list and logs send failures to SystemLog. Email-alert settings are kept as JSON
 * in ComparisonData: UpdateAlertForEmailAlert writes them and GetEmailAlert reads them back into
 * Full.
 */
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using V = Galsanex.Common.Lib.Validation;
using System.Collections.Generic;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Persistent alert entity mapped to tw_Alert; the GenerateOrder attribute lists the column
	/// order, and the nested CascadingDelete class is attached so its OnBeforeDelete hook runs
	/// before an alert is deleted.
	/// </summary>
	[JoinTrait(typeof(tw_Alert), typeof(AlertsTrait))]	[Galsanex.Common.Admin.Views.GenerateOrder("AlertID", "SystemAlertID", "OutputType", "DistributionListID", "ParentID", "ParentSystemClassID", "ComparisonData")]	[Alert.CascadingDelete]
	public class Alert : GalsanexPlatformObject<Alert, tw_Alert>
	{
		public Alert() : base() {}
		public Alert(tw_Alert obj) : base(obj){}

		#region Properties

		/// <summary>
		/// Primary key, seeded with a new GUID when an alert is created; hidden and disabled in
		/// admin views, so users never edit it.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Alert")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden]
		[Galsanex.Common.Admin.Views.Disabled]
		public Guid AlertID { get; set; }

		/// <summary>
		/// Identifies which system alert type fires this alert; GetGeneralFor and GetNewEmailAlert
		/// match on this value.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("System Alert")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[SystemAlertsPickList]
		public Guid SystemAlertID { get; set; }

		/// <summary>
		/// Starts as an empty string and is limited to 50 characters; GetNewEmailAlert sets it to
		/// "EMAIL", and AlertPickList shows it as the item label.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Output Type")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.StringLength(50)]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.NewValue("")]
		[SystemAlertOutputTypePickList]
		public string OutputType { get; set; }

		/// <summary>
		/// Required link to the distribution list whose addresses receive the alert; the foreign
		/// key supplies DistributionListTitle for display.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(DistributionList.DistributionListPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Finder)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(DistributionList), "Title", "DistributionListTitle", "DistributionList")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Distribution List")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Guid DistributionListID { get; set; }

		/// <summary>
		/// Record the alert is attached to; null marks a general alert, which GetGeneralAlerts and
		/// GetGeneralFor select on.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Item Title")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Guid? ParentID { get; set; }

		/// <summary>
		/// System class of the parent record, paired with ParentID; the foreign key supplies
		/// ParentSystemClassTitle. Null together with ParentID for general alerts.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.DropDown)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
		[Galsanex.Common.Admin.Views.NiceName("Item Type")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public int? ParentSystemClassID { get; set; }

		/// <summary>
		/// Free-form text, empty by default; for email alerts it holds the JSON object with
		/// EmailAccountID and SendData written by UpdateAlertForEmailAlert.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Comparison Data")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.IsTextArea]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public string ComparisonData { get; set; }

		/// <summary>
		/// Set to the current time when the alert is created, and disabled so it is not edited in
		/// views.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateAndTime)]
		public DateTime Created { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public Guid? CreatedBy { get; set; }

		/// <summary>
		/// Also set to the current time on creation; disabled in views like Created.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateAndTime)]
		public DateTime Modified { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public Guid? ModifiedBy { get; set; }

		#endregion

        #region Methods

        /// <summary>
        /// Returns the data context that will be used with all read operations from this class.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // DataContext.CommandTimeout is in seconds, so 36000 allows each command up to 10
            // hours before it times out.
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Returns a new copy of the data context to edit this class
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return (new Alert().GetDataContext() as PlatformDataContext); } }
        #endregion

        /// <summary>
        /// Numeric system class id for Alert; other code compares objects' GetSystemClassId
        /// results, as GetNewEmailAlert does for other classes.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 2200;
        }

        /// <summary>
        /// Name under which permissions for this class are checked.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "Alert";
            }
        }


		#region Application Class

		/// <summary>
		/// CRUD logic for alerts; Search, New, Update, Delete, GetFull and search_query come from
		/// the generic base and work with Full rows keyed by Guid.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<Alert, tw_Alert, Full, Guid, App>
       	{
            #region Generated Application Methods
			
			/// <summary>
			/// Adds the filter to the caller's QueryModifier in place, so a reused modifier keeps
			/// this filter for later queries; a null modifier gets a fresh one.
			/// </summary>
			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null) 
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return Search(modifier);
			}
			
			
			/// <summary>
			/// Creates a new alert with ParentSystemClassID preset through the base New, without
			/// saving it.
			/// </summary>
			public static Alert NewWithParentSystemClassID(int ParentSystemClassID)
			{
				var obj = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
				return obj;
			}
			
			
			/// <summary>
			/// Same pattern as GetByParentSystemClassID: the caller's modifier gains a
			/// DistributionListID equality filter before Search runs.
			/// </summary>
			public static PagedResult<Full> GetByDistributionListID(Guid DistributionListID, QueryModifier modifier = null) 
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DistributionListID", "System.Guid", DistributionListID.ToString()));
				return Search(modifier);
			}
			
			/// <summary>
			/// Creates an unsaved alert preset to the given distribution list.
			/// </summary>
			public static Alert NewWithDistributionListID(Guid DistributionListID)
			{
				var obj = New(new ParameterDictionary().AddTo("DistributionListID", DistributionListID));
				return obj;
			}

			#endregion		
			
			
			#region Extended Code
            /// <summary>
            /// Starts from the base New() and then attaches the parent; nothing is saved until
            /// Update is called.
            /// </summary>
            public static Alert New(Guid ParentID, int ParentSystemClassID){
            	var obj = New();

            	obj.ParentID = ParentID;
            	obj.ParentSystemClassID = ParentSystemClassID;

            	return obj;
            }

            /// <summary>
            /// Lists alerts attached to one parent; the filter compares the Guid in its string
            /// form, and the modifier is changed in place as in GetByParentSystemClassID.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
            	modifier = modifier ?? new QueryModifier();
            	modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
            	return Search(modifier);
            }

            /// <summary>
            /// Links AlertID to a parent only when no alert already listed under that parent has
            /// that AlertID. For example, if parent P lists alerts A1 and A2, AddTo(A2, P, c)
            /// returns Success without writing, while AddTo(A3, P, c) saves a new alert with key A3
            /// and parent P.
            /// </summary>
            public static V.ValidationResultCollection AddTo(Guid AlertID, Guid ParentID, int ParentSystemClassID)
            {
                bool exists = false;
                // Passing null lets GetByParentID build a fresh modifier holding only the ParentID
                // filter.
                var existing = GetByParentID(ParentID, null);
                if (existing != null && existing.TotalRecords > 0) {
                    foreach (var alert in existing) {
                        if (alert.AlertID == AlertID) {
                            exists = true;
                            break;
                        }
                    }
                }

                if (!exists) {
                    // The new row takes the other field values New() gives it; only the key and
                    // the parent are set here.
                    var alert = New(ParentID, ParentSystemClassID);
                    alert.AlertID = AlertID;
                    return Update(alert);
                }
                return V.ValidationResultCollection.Success;
            }

            /// <summary>
            /// Removes all of the alerts for the parent ID provided.
            /// </summary>
            /// <param name="ParentID">The ID of the parent class to remove alerts from.</param>
            public static V.ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                // All deletes share one read-committed transaction, so a failure partway leaves
                // the transaction uncompleted and the earlier deletes are not committed with it.
                using (var ts = TransactionHelper.NewReadCommitted()) {
                    var val = V.ValidationResultCollection.Success;
                    var existing = GetByParentID(ParentID, null);

                    if (existing != null) {
                        foreach (var alert in existing) {
                            // Each result is folded into val, and the loop stops at the first
                            // failure so no further deletes are attempted.
                            var l_Result = Delete(alert, true);
                            val += l_Result;
                            if (!l_Result.WasSuccessful) {
                                break;
                            }
                        }
                    }

                    // Complete is called only when every delete succeeded.
                    if (val.WasSuccessful) ts.Complete();
                    return val;
                }
            }
			
			#endregion

			#region Composite Methods

            /// <summary>
            /// Writes the target first and the join only if the target saved; both run inside one
            /// transaction, which completes only when both succeed.
            /// </summary>
            public static V.ValidationResultCollection Update(Composite comp)
            {
                var val = V.ValidationResultCollection.Success;
                using (var ts = TransactionHelper.NewReadCommitted()) {
                    val += Update(comp.Target);
                    if (val.WasSuccessful) {
                        val += Update(comp.Join);
                    }
                    if (val.WasSuccessful) ts.Complete();
                }
                return val;
            }

            /// <summary>
            /// Composite search limited to one parent; Apply pages and sorts inside the using
            /// block, while the data context is still open.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext) {
                    var results = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return results.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Projects the alert query into Composite rows, pairing rows on AlertID and copying
            /// the stored columns plus the three display titles from the first side of the pair.
            /// The modifier is passed to both sides of the pairing.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {
                var results = from obj in search_query(ctx, modifier)
                              join t in search_query(ctx, modifier) on obj.AlertID equals t.AlertID
                              select new Composite {
                                  AlertID = obj.AlertID,
                                  SystemAlertID = obj.SystemAlertID,
                                  OutputType = obj.OutputType,
                                  DistributionListID = obj.DistributionListID,
                                  ParentID = obj.ParentID,
                                  ParentSystemClassID = obj.ParentSystemClassID,
                                  ComparisonData = obj.ComparisonData,
                                  Created = obj.Created,
                                  CreatedBy = obj.CreatedBy,
                                  Modified = obj.Modified,
                                  ModifiedBy = obj.ModifiedBy,
                                  ParentSystemClassTitle = obj.ParentSystemClassTitle,
                                  DistributionListTitle = obj.DistributionListTitle,
                                  ParentTitle = obj.ParentTitle
                              };
                return results;
            }

            /// <summary>
            /// Fetches one composite by both keys; the filters go into the modifier, so they are
            /// enforced when Apply runs, and FirstOrDefault yields null when nothing matches.
            /// </summary>
            public static Composite Get(Guid AlertID, Guid ParentID)
            {
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("AlertID", "System.Guid", AlertID.ToString()));
                using (var ctx = NewDataContext) {
                    var results = from s in search_query_composite(ctx, modifier) select s;
                    return results.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// The target and join are separate new alerts; copying the target's AlertID onto the
            /// join makes both share one key, and only the join carries the parent.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var target = New();
                var join = New(ParentID, ParentSystemClassID);
                join.AlertID = target.AlertID;
                var comp = new Composite(target, join);
                return comp;
            }

            /// <summary>
            /// Same as the two-argument NewComposite, then, when an ExpandsTrait is found on the
            /// target, the dictionary it expands from From is applied onto the composite's
            /// properties.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var comp = NewComposite(ParentID, ParentSystemClassID);
                var expands = TraitAttribute.CreateOn<ExpandsTrait, Alert>(comp.Target);
                if (expands != null) Galsanex.Common.Lib.Extension.ApplyDictionary(comp, expands.Expand(From));
                return comp;
            }

            /// <summary>
            /// Copies the composite's values into fresh target and join alerts and saves them in
            /// one transaction.
            /// </summary>
            public static V.ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var ts = TransactionHelper.NewReadCommitted()) {
                    var target = new Alert();
                    Galsanex.Common.Lib.Extension.CopyProperties(target, obj);
                    var join = new Alert();
                    Galsanex.Common.Lib.Extension.CopyProperties(join, obj);

                    var val = V.ValidationResultCollection.Success;
                    try {
                        // When saving the target raises FoundSimilar, the join is pointed at the
                        // existing record's AlertID instead, and val stays successful so the join
                        // is still saved.
                        val += Update(target);
                    }
                    catch (FoundSimilar similar) {
                        join.AlertID = Galsanex.Common.Lib.Extension.GetValue<Guid>(similar.SimilarObject, "AlertID");
                    }

                    // The join is saved only after the target step succeeded, and the transaction
                    // completes only when both did.
                    if (val.WasSuccessful) val += Update(join);
                    if (val.WasSuccessful) ts.Complete();
                    return val;
                }
            }

			#endregion

			#region Email Alerts

            /// <summary>
            /// Sends an HTML email to every address on a distribution list from the given email
            /// account. An empty subject throws, while an empty body returns Success without
            /// sending; an unknown account or list throws.
            /// </summary>
            public static V.ValidationResultCollection SendEmailAlert(string Subject, string Body, Guid EmailAccountID, Guid DistributionListID, Guid ParentID, int ParentSystemClassID)
            {
                if (string.IsNullOrEmpty(Subject)) throw new Exception("Please provide a subject when sending email alerts.");
                if (string.IsNullOrEmpty(Body)) return V.ValidationResultCollection.Success;

                // Both Guids are checked before any lookup so an empty id fails here rather than
                // during the lookups below.
                ValidateParameter.EnsureGuidIsNotEmpty<Alert>(EmailAccountID, "EmailAccountID", "SendEmailAlert", true);
                ValidateParameter.EnsureGuidIsNotEmpty<Alert>(DistributionListID, "DistributionListID", "SendEmailAlert", true);

                var emailAccount = EmailAccount.App.Get(EmailAccountID);
                if (emailAccount == null) throw new Exception("Unable to send Email Alert because the email account indicated (" + EmailAccountID.ToString() + ") does not match a known email account.");

                var distributionList = DistributionList.App.Get(DistributionListID);
                if (distributionList == null) throw new Exception("Unable to send Email Alerts because the distribution list indicated (" + DistributionListID.ToString() + ") does not match a known distribution list.");

                // When the list yields no addresses, nothing is sent and the method still returns
                // Success.
                var addresses = DistributionList.App.GetEmailAddressesFor(distributionList);
                if (addresses != null && addresses.Count > 0) {
                    var nEmail = new Email.Full(Email.App.New());
                    nEmail.Subject = Subject;
                    nEmail.Body = Body;
                    // All recipients go on one To line, joined with a comma and a space, so two
                    // addresses become one string separated by ", ".
                    nEmail.ToEmailAddresses = string.Join(", ", addresses.ToArray());
                    nEmail.IsHtml = true;
                    nEmail.ParentID = ParentID;
                    nEmail.ParentSystemClassID = ParentSystemClassID;
                    nEmail.CC = "";
                    nEmail.BCC = "";

                    // A failed send does not change the return value: each exception, warning or
                    // fatal result is written to SystemLog with a UTC timestamp, any error while
                    // logging is swallowed, and the method returns Success.
                    var results = EmailAccount.App.SendEmailFrom(emailAccount, nEmail, true, true);
                    if (!results.WasSuccessful) {
                        //log this issue so we have a record of the failure
                        try {
                            foreach (var ve in results.ExceptionsWarningsAndFatals) {
                                var nLog = SystemLog.App.New();
                                nLog.Message = ve.Message;
                                nLog.Occurred = DateTime.UtcNow;
                                nLog.StackTrace = "";
                                nLog.Username = PermissionHelper.CurrentUserName ?? "";
                                SystemLog.App.Update(nLog);
                            }
                        }
                        catch {}
                    }
                }
                return V.ValidationResultCollection.Success;
            }

            /// <summary>
            /// Same flow as SendEmailAlert, with two differences: an empty body throws instead of
            /// returning Success, and BCC is passed as its own argument to SendEmailFrom while the
            /// email's own BCC field stays empty.
            /// </summary>
            public static V.ValidationResultCollection SendEmailAlertWithBCC(string Subject, string Body, Guid EmailAccountID, Guid DistributionListID, Guid ParentID, int ParentSystemClassID, string BCC)
            {
                if (string.IsNullOrEmpty(Subject)) throw new Exception("Please provide a subject when sending email alerts.");
                if (string.IsNullOrEmpty(Body)) throw new Exception("Please provide a body when sending email alerts.");

                ValidateParameter.EnsureGuidIsNotEmpty<Alert>(EmailAccountID, "EmailAccountID", "SendEmailAlert", true);
                ValidateParameter.EnsureGuidIsNotEmpty<Alert>(DistributionListID, "DistributionListID", "SendEmailAlert", true);

                var emailAccount = EmailAccount.App.Get(EmailAccountID);
                if (emailAccount == null) throw new Exception("Unable to send Email Alert because the email account indicated (" + EmailAccountID.ToString() + ") does not match a known email account.");

                var distributionList = DistributionList.App.Get(DistributionListID);
                if (distributionList == null) throw new Exception("Unable to send Email Alerts because the distribution list indicated (" + DistributionListID.ToString() + ") does not match a known distribution list.");

                var addresses = DistributionList.App.GetEmailAddressesFor(distributionList);
                if (addresses != null && addresses.Count > 0) {
                    var nEmail = new Email.Full(Email.App.New());
                    nEmail.Subject = Subject;
                    nEmail.Body = Body;
                    nEmail.ToEmailAddresses = string.Join(", ", addresses.ToArray());
                    nEmail.IsHtml = true;
                    nEmail.ParentID = ParentID;
                    nEmail.ParentSystemClassID = ParentSystemClassID;
                    nEmail.CC = "";
                    nEmail.BCC = "";

                    // Failures here are logged the same way as in SendEmailAlert, and the method
                    // still returns Success.
                    var results = EmailAccount.App.SendEmailFrom(emailAccount, nEmail, true, BCC, true, true);
                    if (!results.WasSuccessful) {
                        //log this issue so we have a record of the failure
                        try {
                            foreach (var ve in results.ExceptionsWarningsAndFatals) {
                                var nLog = SystemLog.App.New();
                                nLog.Message = ve.Message;
                                nLog.Occurred = DateTime.UtcNow;
                                nLog.StackTrace = "";
                                nLog.Username = PermissionHelper.CurrentUserName ?? "";
                                SystemLog.App.Update(nLog);
                            }
                        }
                        catch {}
                    }
                }
                return V.ValidationResultCollection.Success;
            }

			#endregion

			#region General

			/// <summary>
			/// Gets the Email Alert that matches the Alert.AlertID provided (PrimaryKeyID is the current term) to the
			/// Full result that also contains the information for the Sub Alert.
			/// </summary>
			/// <param name="PrimaryKeyID">The primary key ID (Guid) for an Alert.  This valud will be a general alert which will 
			/// have null values for ParentID and ParentSystemClassID.</param>
			/// <returns>An Alert.Full object containing the values for both Alert.EmailAccountID and Alert.SendData</returns>
			public static Full GetEmailAlert(Guid PrimaryKeyID)
			{
	            // ComparisonData is read as a JSON dictionary; a null value becomes "{}", so a
	            // missing setting falls back to null for EmailAccountID and false for SendData.
	            var serializer = new FrameworkJavascriptSerializer();
	            // GetFull supplies the Full row that receives the decoded settings.
	            var retVal = GetFull(PrimaryKeyID);
	            var data = serializer.Deserialize<ParameterDictionary>(retVal.ComparisonData ?? "{}");
	            if (data != null)
	            {
	                retVal.EmailAccountID = data.GetValueOr<Guid?>("EmailAccountID", null);
	                retVal.SendData = data.GetValueOr<bool>("SendData", false);
	            }

	            // For an alert with no parent, the system alert id is also exposed as
	            // GeneralSystemAlertID.
	            if (retVal.ParentID == null)
	                retVal.GeneralSystemAlertID = retVal.SystemAlertID;

				return retVal;
			}

			/// <summary>
			/// Builds an unsaved email alert with SendData true, no email account chosen, and
			/// output type "EMAIL". The system alert type is picked from ParentSystemClassID; class
			/// ids not listed leave SystemAlertID as New() set it.
			/// </summary>
			public static Full GetNewEmailAlert(Guid? ParentID, int? ParentSystemClassID)
			{
				var retVal = new Full(Galsanex.Platform.Application.Alert.App.New());

				retVal.ParentID = ParentID;
				retVal.ParentSystemClassID = ParentSystemClassID;

				retVal.EmailAccountID = null;
				retVal.SendData = true;
				retVal.OutputType = "EMAIL";
				retVal.OutputTypeTitle = "Email";
				// Each case instantiates the matching SystemAlertBase-derived alert class only to
				// read its SystemAlertID; for example, 1001 and 6004 both select
				// PublicLeadInquirySubmittedAlert.
				if (ParentSystemClassID.HasValue) {
					switch (ParentSystemClassID.Value) {
						case 1501:
							retVal.SystemAlertID = new Galsanex.Platform.Application.PublicDonationSubmittedAlert().SystemAlertID;
							break;
						case 1001:
						case 6004:
							retVal.SystemAlertID = new Galsanex.Platform.Application.PublicLeadInquirySubmittedAlert().SystemAlertID;
							break;
						case 6003:
							retVal.SystemAlertID = new Galsanex.Platform.Application.LeadContractMPFCompletedAlert().SystemAlertID;
							break;
						case 6002:
							retVal.SystemAlertID = new Galsanex.Platform.Application.LeadApplicationMPFCompletedAlert().SystemAlertID;
							break;
						// For 6510 the parent is loaded as a multi-part form, and the alert type
						// follows that form's own SystemClassID, compared with the class ids of
						// Person, Enrollment, LeadApplication and LeadContract; a form of any
						// other class keeps the default SystemAlertID.
						case 6510:
							var rfi = MultiPartForm.App.Get(ParentID.Value);
							if(rfi.SystemClassID == new Person().GetSystemClassId())
								retVal.SystemAlertID = new Galsanex.Platform.Application.RequestForInformationPersonCompleteAlert().SystemAlertID;
							else if(rfi.SystemClassID == new Enrollment().GetSystemClassId())
								retVal.SystemAlertID = new Galsanex.Platform.Application.RequestForInformationEnrollmentCompleteAlert().SystemAlertID;
							else if(rfi.SystemClassID == new LeadApplication().GetSystemClassId())
	                        	retVal.SystemAlertID = new LeadApplicationMPFCompletedAlert().SystemAlertID;
							else if(rfi.SystemClassID == new LeadContract().GetSystemClassId())
	                        	retVal.SystemAlertID = new LeadContractMPFCompletedAlert().SystemAlertID;
							break;
					}
				}
				
				return retVal;
			}

	        /// <summary>
	        /// Saves an email alert's settings by folding them into ComparisonData. Without an
	        /// EmailAccountID in Changes it returns an InvalidField result and saves nothing.
	        /// </summary>
	        public static V.ValidationResultCollection UpdateAlertForEmailAlert(Guid PrimaryKeyID, ParameterDictionary Changes)
	        {
	            var retVal = V.ValidationResultCollection.Success;

				var selectedEmailAccount = Changes.GetValueOr<Guid?>("EmailAccountID", null);
				if(!selectedEmailAccount.HasValue) {
					retVal += V.ValidationResult.InvalidField("EmailAccountID", "Please provide the email account to send alerts FROM.");
					return retVal;
				}

				// Only EmailAccountID and SendData are stored; a missing SendData is saved as
				// false. GetEmailAlert reads back this same shape.
				var dataToSave = new {
					EmailAccountID = selectedEmailAccount, 
					SendData = Changes.GetValueOr<bool>("SendData", false)
				};

				var serialiazer = new FrameworkJavascriptSerializer();
				var jsonDataToSave = serialiazer.Serialize(dataToSave);
				// Overwrites any ComparisonData supplied in Changes, then applies all of Changes
				// to the alert through the base Update.
				Changes["ComparisonData"] = jsonDataToSave;
				retVal = Update(PrimaryKeyID, Changes);
	            return retVal;
	        }

			#endregion

			#region Static Methods		

			/// <summary>
			/// If an alert is not currently being used for anything, it is a system wide general alert and should be shown in the
			/// general notification alerts area.
			/// </summary>
			public static List<Full> GetGeneralFor(Type SystemAlertType)
			{
				
				List<Full> retVal;
				// The type must have a parameterless constructor for Activator; a type that does
				// not derive from SystemAlertBase makes the cast return null and leads to the
				// exception below.
				var alertType = Activator.CreateInstance(SystemAlertType) as Galsanex.Platform.Application.SystemAlertBase;
				if(alertType != null) {
					using(var dc = NewDataContext) {
		            	// Matches general alerts only, meaning ParentID is null and SystemAlertID
		            	// equals that of the alert type.
		            	var results = search_query(dc, null).Where(a => a.ParentID == null && a.SystemAlertID == alertType.SystemAlertID);
						// ToList runs the query while the data context is still open; returning
						// the query unevaluated would leave it tied to a disposed context.
						retVal = results.ToList();
					}
				}
				else throw new Exception("A type provided to Alert.App.GetGeneralFor does not extend SystemAlertBase! (" + SystemAlertType.FullName + ")");

				return retVal;
			}

			/// <summary>
			/// Pages all general alerts, meaning those with no ParentID, using the caller's
			/// modifier for filtering, sorting and paging.
			/// </summary>
			public static PagedResult<Full> GetGeneralAlerts(QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext) {
					var results = search_query(ctx, modifier).Where(a => a.ParentID == null);
	            	return results.Apply(ctx, modifier);
				}
			}


			/// <summary>
			/// Sends one HTML email to a single address from the account named in the
			/// EndUserNotificationEmailAccountID client setting. Unlike the alert senders, it
			/// returns the send results.
			/// </summary>
			public static V.ValidationResultCollection SendEndUserNotificationEmail(string Subject, string Body, string ToEmailAddress, Guid ParentID, int ParentSystemClassID) {
				var nEmail = new Galsanex.Platform.Application.Email.Full(Email.App.New());
				nEmail.Subject = Subject;
				nEmail.Body = Body;
				nEmail.ToEmailAddresses = ToEmailAddress;
				nEmail.IsHtml = true;
				nEmail.ParentID = ParentID;
				nEmail.ParentSystemClassID = ParentSystemClassID;
				nEmail.CC = "";
				nEmail.BCC = "";

				var sendEmailFromGuid = Galsanex.Platform.Application.ClientSettings.EndUserNotificationEmailAccountID.GetValue();
				// When the setting is not configured, the email built above is discarded and
				// Success is returned without sending.
				if (sendEmailFromGuid == null) {
					return V.ValidationResultCollection.Success;
				}
				var emailAccount = Galsanex.Platform.Application.EmailAccount.App.Get(sendEmailFromGuid.Value);
				var results = Galsanex.Platform.Application.EmailAccount.App.SendEmailFrom(emailAccount, nEmail, true, false);
				// Failures are logged to SystemLog entry by entry; an error while logging is
				// swallowed, and the failed results are still returned.
				if (!results.WasSuccessful) {
					//log this issue so we have a record of the failure
					try {
						foreach (var ve in results.ExceptionsWarningsAndFatals) {
							var nLog = SystemLog.App.New();
							nLog.Message = ve.Message;
							nLog.Occurred = DateTime.UtcNow;
							nLog.StackTrace = "";
	                        nLog.Username = PermissionHelper.CurrentUserName ?? "";
							SystemLog.App.Update(nLog);
						}
					}
					catch {}
				}
				return results;
			}
			#endregion
		}

		#endregion

		#region Filters

		/// <summary>
		/// Holder for system filter methods; it declares none.
		/// </summary>
		public class SystemFilters
		{
            #region Generated SystemFilter Methods
            #endregion		
		}
		
		#endregion
		
		#region Composite
		[System.Xml.Serialization.XmlType("AlertComposite", Namespace="https://www.vendor.example/schemas/AlertComposite")]
		public class Composite : Full, IComposite<Alert, Alert>
		{
			#region Constructors
			public Composite() {} 

			/// <summary>
			/// Fills the composite's own fields from both records, then wraps each in an Alert so
			/// Target and Join can be saved separately.
			/// </summary>
			public Composite(tw_Alert obj, tw_Alert join) 
			{ 
            	Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new object[]{obj, join});
				Target = new Alert(obj);
				Join = new Alert(join);
			}

			/// <summary>
			/// Same as the tw_Alert constructor but keeps the given Alert instances as Target and
			/// Join.
			/// </summary>
			public Composite(Alert obj, Alert join) 
			{ 
            	Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new object[]{obj, join});
				Target = obj;
				Join = join;
			}
			#endregion
			#region Properties

			/// <summary>
			/// The alert that holds the main settings; Update(Composite) saves it first.
			/// </summary>
			public Alert Target
			{
                get;set;
			}

			/// <summary>
			/// The alert that carries ParentID and ParentSystemClassID and shares AlertID with
			/// Target.
			/// </summary>
			public Alert Join
			{
                get;set;
			}
            /// <summary>
            /// These two properties hide the same-named ones inherited from Full, so code reading
            /// them through a Full reference sees the Full values, not these.
            /// </summary>
            public string ParentSystemClassTitle { get; set; }
            
			public string DistributionListTitle { get; set; }
			#endregion
		}
		#endregion
		
		
		#region Cascading Delete
		/// <summary>
		/// Delete hook for alerts; for any object that is not an Alert it returns Success
		/// unchanged.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
        		var returnResults = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
				
				var obj = to_delete as Alert;
				if (obj == null) return returnResults;

				// Builds a delete confirmation inside a read-committed transaction when a
				// child-records message is present; the transaction completes only if the results
				// are still successful.
				using (var ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()) {
					string childRecordsMessage = "";
					if (!string.IsNullOrEmpty(childRecordsMessage) && returnResults.WasSuccessful) 
						returnResults.AddResult( 
							new Galsanex.Common.Lib.Validation.ValidationResult() {
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.SecurityConfirmation,
								Message = "Are you sure you want to delete this record?<br/><br/>" + childRecordsMessage 
							}
						);
			
					if (returnResults.WasSuccessful) ts.Complete();
				
					return returnResults;
				} 
			}
		}
			
		#endregion

		#region Full
		/// <summary>
		/// Alert extended with display titles from the joined tables and email-alert settings that
		/// GetEmailAlert and GetNewEmailAlert fill in.
		/// </summary>
		[System.Xml.Serialization.XmlType("AlertFull", Namespace="https://www.vendor.example/schemas/AlertFull")]
		public class Full : Alert, IExtend<Alert, Full>
		{
			#region Constructors
            
			public Full () 
			{}

			/// <summary>
			/// Copies matching values from obj onto this instance; Alert.App.New() results are
			/// wrapped this way.
			/// </summary>
			public Full(object obj) 
			{ 
            	Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new object[]{obj});
			}
			
			/// <summary>
			/// Same as the single-object constructor, but applies values from each object in args.
			/// </summary>
			public Full(object[] args) 
			{ 
            	Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
			}
			#endregion
			
			#region Generated Properties
			
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Type of Parent")]
			public string ParentSystemClassTitle { get; set; }
			
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Distribution List")]
			public string DistributionListTitle { get; set; }
			
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Parent")]
			public string ParentTitle { get; set; }
			
			/// <summary>
			/// Whether an email alert sends data; read from ComparisonData by GetEmailAlert and set
			/// to true by GetNewEmailAlert.
			/// </summary>
			public bool SendData { get; set; }

			/// <summary>
			/// Email account that alerts are sent from; null when none has been chosen.
			/// </summary>
			public Guid? EmailAccountID { get; set; }

			/// <summary>
			/// Set only for alerts with no ParentID, to the same value as SystemAlertID.
			/// </summary>
			public Guid? GeneralSystemAlertID { get; set; }

			public string OutputTypeTitle { get; set; }

			#endregion

			
		}
		#endregion
	
	#region Picklists
	/// <summary>
	/// Picklist of alerts; the OperatingOnType setter ignores any value it is given.
	/// </summary>
	public class AlertPickList : PickList
	{
		public override Type OperatingOnType { get { return typeof(Alert); } set {} }
        public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.AlertView); } }

		public override List<PickListItem> GetItems(object key)
		{
			var retval = new List<PickListItem>();
			// Results are sorted by OutputType by default.
			var qm = QueryModifier.EnsureDefaultSorting(null, "OutputType");
			PagedResult<Alert.Full> Alerts = null;

			var useId = true;
			var parms = key as ParameterDictionary ?? new ParameterDictionary();

			if(useId) Alerts = Alert.App.Search(qm);

			// With no alerts, a single "None to display" item is returned instead of an empty
			// list.
			if (Alerts == null || Alerts.TotalRecords == 0) {
				return new List<PickListItem>(){ new PickListItem("None to display")};
			}
			
			// Each item shows the alert's OutputType and carries its AlertID as the value.
			foreach(var al in Alerts)
				retval.Add(new PickListItem(al.OutputType.ToString(), al.AlertID.ToString()));
			
			return retval;
		}
	
	}
	#endregion

	}
}
