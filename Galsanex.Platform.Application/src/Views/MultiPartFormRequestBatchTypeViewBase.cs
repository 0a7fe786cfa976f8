/*
 * Drives a pop-up form that either creates a portal request batch for a set of selected targets or
 * adds them to an existing batch. A view link from CreateFor opens the window on the GENERATE
 * state, which gathers the target IDs and seeds the form. The GENERATEFORM layout then recomputes
 * a candidate summary whenever Choice or the chosen batch changes. The DoGenerate and AddTo
 * buttons rebuild the candidates with full row data and hand them to
 * MultiPartFormRequestBatch.App.CreateOrAddToBatch. Subclasses supply the batch type, the target
 * ID key, the form title, the title callback and the row-to-candidate mapping.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Fields = Galsanex.Common.Admin.Views.Fast.Fields;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Datasources;
using static Galsanex.Platform.Application.Datasources.DatasourceHelper;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Every datasource and batch-type value used below comes through BatchType, so a subclass must
	/// return a non-null instance before any state, action or reaction runs.
	/// </summary>
	public abstract class MultiPartFormRequestBatchTypeViewBase : ViewConfiguration
	{
		/// <summary>
		/// Result of sorting candidates into three groups; it is bound to the form as
		/// CandidatesSummary and read by CandidatesDisplayTemplate. A default instance leaves all
		/// three lists null and HitCount at 0, which is what the reaction returns when no summary
		/// can be built yet.
		/// </summary>
		public class Candidates
		{
			public List<Candidate> GenerateFor { get; set; }
			public List<Candidate> HasNoEmail { get; set; }
			public List<Candidate> AlreadyHas { get; set; }
			/// <summary>
			/// GetCandidates sets this to the size of GenerateFor only, so people who lack an email
			/// or are already in the batch are not counted.
			/// </summary>
			public int HitCount { get; set; }
		}
		public class Candidate
		{
			public Guid PersonID { get; set; }
			/// <summary>
			/// Matched against the ParentID of the batch's existing requests, so every candidate
			/// derived from the same target lands in AlreadyHas together.
			/// </summary>
			public Guid OriginalTargetID { get; set; }
			public string OriginalTargetName { get; set; }
			public string EmailAddress { get; set; }
			public string Name { get; set; }
			/// <summary>
			/// Filled with the whole datasource row only when GetCandidates is called with
			/// IncludeFullData; several candidates from one row share that same dictionary.
			/// </summary>
			public ParameterDictionary AdditionalData { get; set; }
		}
		/// <summary>
		/// Provides the datasource, the MPFRequestBatchTypeID and the SystemClassID used by the
		/// states and actions below.
		/// </summary>
		public abstract MPFRequestBatchTypeBase BatchType { get; }
		/// <summary>
		/// Key under which a target ID is read, both as a single parameter and inside each
		/// bulk-selected row dictionary.
		/// </summary>
		public abstract string TargetIDPropertyName { get; }
		public abstract string FormTitle { get; }
		/// <summary>
		/// Passed as a delegate to CreateOrAddToBatch together with the batch and form titles.
		/// </summary>
		public abstract string TitleMethod(Guid TargetID, string BatchTitle, string MultiPartFormTitle);
		[DataField]
		[NiceName("Multi Part Form for Request")]
		[PicklistField(PicklistName = typeof(MultiPartFormsDynamicPickList), Mode = PicklistMode.Default, OperatingOnType = typeof(MultiPartForm))]
		public Guid? MultiPartFormID { get; set; }
		/// <summary>
		/// Filled by the GENERATE state and carried through the form as data only; the layout gives
		/// it no visible field.
		/// </summary>
		[DataField]
		public List<Guid> TargetIDs { get; set; }

		/// <summary>
		/// Maps one datasource row to zero or more candidates; an empty list simply adds nothing to
		/// any group.
		/// </summary>
		public abstract List<Candidate> ProcessCandidate(ParameterDictionary Record);
		[DataField]
		public Guid BatchTypeID { get; set; }
		/// <summary>
		/// Holds either New or Existing; the GENERATE state presets Existing, and the reaction
		/// throws on any other non-empty value.
		/// </summary>
		[DataField]
		[NiceName("Create a new Request Batch or send to an Existing Request Batch?", "A 'Request Batch' is a <em><strong>batch</strong>, or group, of people who you are <strong>requesting information</strong> from (by sending them a form to their online JalmeVo portals to fill out)</em>. If you are sending out this form for the first time, we recommend creating a new request batch. If you are instead sending out this form to a new set of people (e.g., a new family that wasn't included a previous time you sent the form) then we recommend using an existing request batch.")]
		public string Choice { get; set; }
		[DataField]
		[NiceName("Send an email alert to these users?")]
		public bool SendAlerts { get; set; }
		[DataField]
		[NiceName("Title for this information request form in the JalmeVo admin")]
		public string BatchTitle { get; set; }
		[DataField]
		[NiceName("Title for this information request form when shown in the JalmeVo portal")]
		public string BatchPublicDisplayTitle { get; set; }
		/// <summary>
		/// Used only when Choice is Existing; a change to it also triggers the summary reaction, so
		/// AlreadyHas reflects the chosen batch.
		/// </summary>
		[DataField]
		[NiceName("Existing portal request batch")]
		[PicklistField(PicklistName = typeof(MPFBatchRequestsPickList), Mode = PicklistMode.Default)]
		public Guid? MultiPartFormRequestBatchID { get; set; }
		/// <summary>
		/// Kept as a string and forwarded unchanged to CreateOrAddToBatch by DoGenerate; AddTo
		/// passes null instead.
		/// </summary>
		[DataField]
		[ManagedDate]
		[NiceName("Due date for this information request")]
		public string DueDate { get; set; }
		[DataField]
		[NiceName("Is this request required?")]
		public bool IsRequired { get; set; }
		[DataField]
		[PicklistField(PicklistName = typeof(SendFromEmailAccountPickList), Mode = PicklistMode.Default)]
		[NiceName("Send From")]
		public Guid EmailAccountID { get; set; }
		[DataField]
		[NiceName("Subject")]
		public string Subject { get; set; }
		[DataField]
		public string EmailBodyHtml { get; set; }
		[DataField]
		public List<Candidates> CandidatesSummary { get; set; }
		/// <summary>
		/// Filled by the GENERATE state with the display string built from GetMarkers, and shown
		/// through the {{AvailableMarkers}} template field next to the email body editor.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public List<string> AvailableMarkers { get; set; }

		/// <summary>
		/// Lists the markers an email body may use: every column name of the batch type's
		/// datasource, with PortalLink appended last. For columns A and B the result is A, B,
		/// PortalLink.
		/// </summary>
		public List<string> GetMarkers()
		{
			var ds = BatchType.Datasource;
			var columns = GetColumnsFor(ds);
			var datafields = columns.Select(x => x.Name).ToList();
			datafields.Add("PortalLink");
			return datafields;
		}
		/// <summary>
		/// Passed to CreateOrAddToBatch as the per-row callback; as written it returns a fresh
		/// empty dictionary for every target ID.
		/// </summary>
		public ParameterDictionary AdditionalInformationPerRowMethod(Guid TargetID)
		{
			return new ParameterDictionary();
		}
		/// <summary>
		/// Runs the datasource for the target IDs and sorts each candidate into one group, checked
		/// in this order: already in the given batch, then missing email, else to be generated.
		/// Passing no batch ID skips the first check, so AlreadyHas stays empty, as in DoGenerate
		/// and the New choice. The reaction passes IncludeFullData as false because the summary
		/// only needs names.
		/// </summary>
		public Candidates GetCandidates(List<Guid> TargetIDs, Guid? MultiPartformRequestBatchID, bool IncludeFullData)
		{
			var ds = BatchType.Datasource;
			var res = ds.RunToDictionaries(null, TargetIDs);
			// Loads the existing requests of that batch once, before the loop, so every candidate
			// is tested against the same list.
			var MPForNotCandidateRowSearch = MultiPartformRequestBatchID.HasValue ? MultiPartFormRequest.App.GetByMultiPartFormRequestBatchID(MultiPartformRequestBatchID.Value, null).PagedData : null;
			var GenerateForCandidates = new List<Candidate>();
			var HasNoEmailCandidates = new List<Candidate>();
			var AlreadyHas = new List<Candidate>();
			foreach(var record in res)
			{
				var Candidates = ProcessCandidate(record);

				foreach (Candidate candidate in Candidates)
				{
					// A candidate counts as already included when any request in the batch has its
					// OriginalTargetID as ParentID. Example: if target T already has a request,
					// both candidates built from T go to AlreadyHas, even one that lacks an email.
					if (MPForNotCandidateRowSearch != null && MPForNotCandidateRowSearch.Where(x => x.ParentID == candidate.OriginalTargetID).Count() > 0)
					{
						AlreadyHas.Add(candidate);  // already included in the request batch
					}
					else if (String.IsNullOrEmpty(candidate.EmailAddress))
						HasNoEmailCandidates.Add(candidate);
					else
					{
						// Only candidates that will be generated get the row attached; the other
						// two groups never receive AdditionalData here.
						if (IncludeFullData)
							candidate.AdditionalData = record;
						GenerateForCandidates.Add(candidate);
					}
				}
			}
			var ToReturn = new Candidates { GenerateFor = GenerateForCandidates, AlreadyHas = AlreadyHas, HasNoEmail = HasNoEmailCandidates, HitCount = GenerateForCandidates.Count };
			return ToReturn;
		}

		/// <summary>
		/// Builds the link that opens this view in a window at the GENERATE command. It needs at
		/// least one selected row and passes along the name of the property holding the bulk
		/// selections, which the GENERATE state reads back as PropertyNameToGetTargetsFrom.
		/// </summary>
		public static ViewLinkConfiguration CreateFor(string PropertyNameOfViewLinkForBulkActionSelections, Type ViewType, LabelConfiguration Label)
		{
			return new ViewLinkConfiguration()
			{
				ViewName = ViewType,
				Command = "GENERATE",
				Label = Label,
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
				Parameters = new ParameterDictionary { { "PropertyNameToGetTargetsFrom", PropertyNameOfViewLinkForBulkActionSelections } }
			};
		}
		/// <summary>
		/// Entry state opened by CreateFor's link; it turns the incoming selection into TargetIDs
		/// and seeds the values the GENERATEFORM layout starts with.
		/// </summary>
		public StateConfiguration Generate
		{
			get
			{
				var ToReturn = new StateConfiguration();
				ToReturn.Command = "GENERATE";
				ToReturn.LayoutCommand = "GENERATEFORM";
				ToReturn.Method = MethodConfiguration.LambdaMethod(p =>
				{
					string PropertyNameToGetTargetsFrom = p.GetValueOr<string>("PropertyNameToGetTargetsFrom", null);
					var TargetIDs = new List<Guid>();
					// When no selection array is found under that name, targets is null and the
					// single-ID path below is taken.
					var targets = p.GetValueOr<object[]>(PropertyNameToGetTargetsFrom, null);
					if (targets == null)
					{
						// single selection found via JSON_TARGETIDS
						var target = p.GetValueOr<Guid?>(TargetIDPropertyName, null);
						// With no single ID either, TargetIDs stays empty and the form opens with
						// nothing to process.
						if (target.HasValue)
							TargetIDs.Add(target.Value);
					}
					else
					{
						// multiple selections found via ViewLink BULK ACTION SELECTION PROPOGATION
						foreach (Dictionary<string, object> target in targets)
						{
							// Each selected row must be a dictionary. Rows without the key are
							// skipped, and a value that does not parse as a GUID makes the Guid
							// constructor throw a FormatException.
							Guid? TargetIDResult = target.ContainsKey(TargetIDPropertyName) ? new Guid(Convert.ToString(target[TargetIDPropertyName])) : (Guid?)null;
							if (TargetIDResult.HasValue)
							{
								TargetIDs.Add(TargetIDResult.Value);
							}
						}
					}
					// Opens the form with the existing-batch box shown. The summary stays empty
					// until a batch is picked, because the reaction returns an empty Candidates
					// for a null batch ID.
					p["Choice"] = "Existing";
					p["TargetIDs"] = TargetIDs;
					p["AvailableMarkers"] = Template.App.ConvertMarkerListToDisplayString(GetMarkers());
					p["BatchTypeID"] = BatchType.MPFRequestBatchTypeID;
					// Returns the parameter dictionary itself, now carrying the seeded values, as
					// a one-element list.
					return new List<object> { p };
				});
				return ToReturn;
			}
		}
		/// <summary>
		/// Creates a new batch. It reads the fields of the New box, rebuilds the candidates with
		/// their full rows and no batch ID, and passes a null batch ID to CreateOrAddToBatch
		/// together with the new-batch values.
		/// </summary>
		public ActionConfiguration DoGenerate
		{
			get
			{
				var ToReturn = new ActionConfiguration();
				ToReturn.Command = "DOGENERATE";
				ToReturn.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				ToReturn.Label = LabelConfiguration.TextAndIcon("Create New Request Batch", "tw-icon-comment");
				ToReturn.ResetDirty = true;
				ToReturn.Close = true;
				ToReturn.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var MultiPartFormID = p.GetValueOr<Guid?>("MultiPartFormID", null);
					var BatchTitle = p.GetValueOr<string>("BatchTitle", null);
					var BatchPublicDisplayTitle = p.GetValueOr<string>("BatchPublicDisplayTitle", null);
					var DueDate = p.GetValueOr<string>("DueDate", null);
					var IsRequired = p.GetValueOr<bool>("IsRequired", false);
					var EmailAccountID = p.GetValueOr<Guid?>("EmailAccountID", null);
					var Subject = p.GetValueOr<string>("Subject", null);
					var EmailBodyHtml = p.GetValueOr<string>("EmailBodyHtml", null);
					// Read back from the hidden form field that the GENERATE state filled.
					var TargetIDs = p.GetValueOr<List<Guid>>("TargetIDs", null);
					var SendAlerts = p.GetValueOr<bool>("SendAlerts", false);

					var SystemClassID = BatchType.SystemClassID;
					var Candidates = GetCandidates(TargetIDs, null, true);
					var res = MultiPartFormRequestBatch.App.CreateOrAddToBatch(null, BatchType.MPFRequestBatchTypeID, SendAlerts, BatchTitle, BatchPublicDisplayTitle, MultiPartFormID, TargetIDs, SystemClassID, TitleMethod, AdditionalInformationPerRowMethod, DueDate, IsRequired, EmailAccountID, Subject, EmailBodyHtml,Candidates);
					return res;
				});
				return ToReturn;
			}
		}
		/// <summary>
		/// Adds the targets to the batch picked in the Existing box, passing null or false for the
		/// new-batch fields such as the titles, the form and the due date.
		/// </summary>
		public ActionConfiguration AddTo
		{
			get
			{
				var ToReturn = new ActionConfiguration();
				ToReturn.Command = "ADDTO";
				ToReturn.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				ToReturn.Label = LabelConfiguration.TextAndIcon("Add to Existing Request", "tw-icon-user-plus");
				ToReturn.ResetDirty = true;
				ToReturn.Close = true;
				ToReturn.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var MultiPartFormRequestBatchID = p.GetValueOr<Guid?>("MultiPartFormRequestBatchID", null);
					var EmailAccountID = p.GetValueOr<Guid?>("EmailAccountID", null);
					var Subject = p.GetValueOr<string>("Subject", null);
					var EmailBodyHtml = p.GetValueOr<string>("EmailBodyHtml", null);
					var TargetIDs = p.GetValueOr<List<Guid>>("TargetIDs", null);
					var SendAlerts = p.GetValueOr<bool>("SendAlerts", false);
					var SystemClassID = BatchType.SystemClassID;
					// A batch must be chosen before this button is used; with no batch ID, reading
					// Value throws InvalidOperationException. Passing the batch ID makes
					// GetCandidates sort already included targets into AlreadyHas.
					var Candidates = GetCandidates(TargetIDs, MultiPartFormRequestBatchID.Value, true);
					var res = MultiPartFormRequestBatch.App.CreateOrAddToBatch(MultiPartFormRequestBatchID, BatchType.MPFRequestBatchTypeID, SendAlerts, null, null, null, TargetIDs, SystemClassID, TitleMethod, AdditionalInformationPerRowMethod, null, false, EmailAccountID, Subject, EmailBodyHtml,Candidates);
					return res;
				});
				return ToReturn;
			}
		}
		/// <summary>
		/// Cancel button that the form's top toolbar refers to by the name Close.
		/// </summary>
		public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

		/// <summary>
		/// Rendered inside both Email Alert Options sections and refreshed by the reaction; it
		/// lists the three CandidatesSummary groups and prints None. for a group that is empty.
		/// </summary>
		[TemplateField]
		public string CandidatesDisplayTemplate
		{
			get
			{
				return @"<h4>These will be added AND alerted</h4><div>{{#empty CandidatesSummary.GenerateFor}}None.{{/empty}}{{#each CandidatesSummary.GenerateFor}}{{OriginalTargetName}}: {{Name}} &amplt;{{EmailAddress}}&ampgt;, {{/each}}</div>
                         <h4>These will be added but CANNOT be alerted because they lack Email Address</h4><div>{{#empty CandidatesSummary.HasNoEmail}}None.{{/empty}}{{#each CandidatesSummary.HasNoEmail}}{{OriginalTargetName}}: {{Name}}, {{/each}}</div>
                         <h4>These are already part of the batch</h4><div>{{#empty CandidatesSummary.AlreadyHas}}None.{{/empty}}{{#each CandidatesSummary.AlreadyHas}}{{OriginalTargetName}}: {{Name}}, {{/each}}</div>";
			}
		}

		/// <summary>
		/// Form shown by the GENERATE state. The Choice radio group toggles between two boxes
		/// through DataAwareness, and one reaction keeps CandidatesSummary in step with Choice and
		/// the chosen batch.
		/// </summary>
		public LayoutConfiguration GenerateForm
		{
			get
			{
				var ToReturn = new FormConfiguration();
				ToReturn.LayoutCommand = "GENERATEFORM";
				// Lists the values the form binds and posts back, including hidden ones such as
				// TargetIDs and BatchTypeID that have no visible field.
				ToReturn.DataFields = new List<string> { "TargetIDs", "MultiPartFormID", "Count", "SystemClassID", "BatchTitle", "BatchTypeID", "BatchPublicDisplayTitle", "MultiPartFormRequestBatchID", "DueDate", "IsRequired", "EmailAccountID", "Subject", "EmailBodyHtml", "Choice", "CandidatesSummary", "SendAlerts","AvailableMarkers" };
				ToReturn.Label = LabelConfiguration.TextOnly(FormTitle);
				ToReturn.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };
				ToReturn.Reactions = new List<ReactionConfiguration>();
				// Fires when Choice or MultiPartFormRequestBatchID changes, stores the result
				// under Summary and re-renders CandidatesDisplayTemplate.
				ToReturn.Reactions.Add(new ReactionConfiguration()
				{
					Trigger = new ReactionTriggerConfiguration("Choice", "MultiPartFormRequestBatchID"),
					TemplateRefreshes = new List<string> { "CandidatesDisplayTemplate" },
					ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Summary", p =>
					{
						var Choice = p.GetValueOr<string>("Choice", null);
						// No choice yet gives an empty summary whose lists are null.
						if (String.IsNullOrEmpty(Choice))
						{
							return new { Summary = new Candidates() };
						}
						else
						{
							// Falls back to an empty list rather than null before calling
							// GetCandidates.
							var TargetIDs = p.GetValueOr<List<Guid>>("TargetIDs", new List<Guid>());
							if (Choice == "New")
							{
								// A new batch has no existing requests, so no batch ID is passed
								// and AlreadyHas comes back empty.
								var Summary = GetCandidates(TargetIDs, null, false);
								return new { Summary };
							}
							else if (Choice == "Existing")
							{
								var MultiPartFormRequestBatchID = p.GetValueOr<Guid?>("MultiPartFormRequestBatchID", null);
								// Until a batch is picked, the summary is left empty instead of
								// listing every target as new.
								if (MultiPartFormRequestBatchID == null)
									return new { Summary = new Candidates() };

								var Summary = GetCandidates(TargetIDs, MultiPartFormRequestBatchID, false);
								return new { Summary };
							}
							else
								throw new Exception("An unknown choice was presented: " + Choice);

						}
					})
				});
				// The two boxes hold near-identical email options. Only the box whose
				// DataAwareness value equals Choice is shown, and each ends in its own button,
				// DoGenerate or AddTo.
				ToReturn.Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.RadioGroup("Choice", null, new RadioGroupConfiguration
					{
						Items = new List<PickListItem> { new PickListItem("New Request Batch","New"),new PickListItem("Existing Request Batch","Existing") }
					}),
					new BoxFormConfiguration
					{
						Label = LabelConfiguration.TextOnly("Create a new alert to request information from portal users"),
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "Choice", Value = "New" , Type = DataAwareChangeTypeEnum.Equals},
						Items = new List<LayoutFieldConfiguration>
							{
								FieldConfiguration.Auto("MultiPartFormID"),
								FieldConfiguration.Auto("BatchTitle"),
								FieldConfiguration.Auto("BatchPublicDisplayTitle"),
								new Horizontal(new Fields.Horizontal {
									FieldConfiguration.Auto("DueDate"),
									FieldConfiguration.CheckBox("IsRequired")
								}),
								new FieldSetConfiguration
								{
									Label = LabelConfiguration.TextOnly("Email Alert Options"),
									LabelWidth = 100,
									Collapsible = true,
									Collapsed = false,
									Items = new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.TemplateField("<strong>Note:</strong>If you would like to send an email alert to everyone included in this batch (e.g., to alert them via email that the form is now available in their portals to fill out) then check the box below and fill out the email options. If you prefer not to send out an email alert at this time, you may collapse this section (click on the Email Alert Options title above) or scroll down to the button at the bottom of this page.)"),
										FieldConfiguration.CheckBox("SendAlerts"),
										FieldConfiguration.TemplateField("CandidatesDisplayTemplate"),
										new BoxFormConfiguration
										{
											Label = LabelConfiguration.TextOnly("Send Alert Email"),
											Items = new List<LayoutFieldConfiguration>
											{
												FieldConfiguration.Auto("EmailAccountID"),
												FieldConfiguration.Auto("Subject"),
												FieldConfiguration.TemplateField("{{AvailableMarkers}}").WithCssClass("tw-markers-wrapper"),
												FieldConfiguration.HtmlEditor("EmailBodyHtml"),
											}
										}
									}
								},
								new Horizontal(new Fields.Horizontal
								{
									FieldConfiguration.Button("DoGenerate")
								})
							}
					},
					new BoxFormConfiguration
					{
						Label = LabelConfiguration.TextOnly("Select an existing request batch from the field below"),
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "Choice", Value = "Existing" , Type = DataAwareChangeTypeEnum.Equals},
						Items = new List<LayoutFieldConfiguration>
							{
								FieldConfiguration.Auto("MultiPartFormRequestBatchID"),
								new FieldSetConfiguration
								{
									Label = LabelConfiguration.TextOnly("Email Alert Options"),
									LabelWidth = 100,
									Collapsible = true,
									Collapsed = false,
									Items = new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.TemplateField("<strong>Note:</strong> If you would like to send an email alert to everyone included in this batch (e.g., to alert them via email that the form is now available in their portals to fill out) then check the box below and fill out the email options. If you prefer not to send out an email alert at this time, you may collapse this section (click on the Email Alert Options title above) or scroll down to the button at the bottom of this page.)"),
										FieldConfiguration.CheckBox("SendAlerts"),
										FieldConfiguration.TemplateField("CandidatesDisplayTemplate"),
										new BoxFormConfiguration
										{
											Label = LabelConfiguration.TextOnly("Send Alert Email"),
											Items = new List<LayoutFieldConfiguration>
											{
												FieldConfiguration.Auto("EmailAccountID"),
												FieldConfiguration.Auto("Subject"),
												FieldConfiguration.TemplateField("{{AvailableMarkers}}").WithCssClass("tw-markers-wrapper"),
												FieldConfiguration.HtmlEditor("EmailBodyHtml"),
											}
										}
									}
								},
								new Horizontal(new Fields.Horizontal
								{
									FieldConfiguration.Button("AddTo")
								})
							}
					}
				};
				return ToReturn;
			}
		}
	}
}
