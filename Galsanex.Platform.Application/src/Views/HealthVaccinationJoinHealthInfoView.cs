/*
 * Configures the admin CRUD screens for records that link a health vaccination to a health info
 * record: grid columns, new and edit forms, and per-parent variants reached from either side of
 * the link. Each state property pairs a Command with a LayoutCommand that names the form property
 * built for it. Toolbar, button and context-menu items refer to other members by property-name
 * strings, so renaming a member means updating every string that points to it. Most variant forms
 * start from a base form passed through RunAdjustment and then remove, replace or insert items.
 * The nested NiceView reuses all of this for a reduced screen, adds a wrapper state, a file upload
 * and a download, and clears SecureWith on several inherited states and actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The generic arguments give CrudViewBaseSimple the data class, its Full and App types, the
	/// tw_ type and the Guid key type. Members below override its defaults or add named states,
	/// forms and actions, which toolbar, button and command strings reach by property name.
	/// </summary>
	public class HealthVaccinationJoinHealthInfoView : CrudViewBaseSimple<HealthVaccinationJoinHealthInfo, HealthVaccinationJoinHealthInfo.Full, HealthVaccinationJoinHealthInfo.App, tw_HealthVaccinationJoinHealthInfo, System.Guid> {
		#region Non-Native View Adjustments
		#region FOR HealthInfo
		/// <summary>
		/// Data field that carries the person's display name. The {{PersonTitle}} placeholders in
		/// the edit-form label and the new-record header template read it, and nothing in this
		/// class assigns it.
		/// </summary>
		[DataField]
		public string PersonTitle { get; set; }

		/// <summary>
		/// Always reads as "Vaccinated" and ignores writes, so a freshly loaded new form starts
		/// with the Vaccination Information fieldset visible. The exemption fieldset needs Choice
		/// to equal "Exempt".
		/// </summary>
		[DataField]
		public string Choice { get { return "Vaccinated"; } set { } }

		/// <summary>
		/// Copies the inherited SaveNewAndNew action and changes its command and label. Its
		/// OnSuccessChangeToCommand value "NEWFORHEALTHINFO" matches NewForHealthInfo.Command, so a
		/// successful save returns to the per-health-info new state, and Close = false keeps the
		/// window open.
		/// </summary>
		public ActionConfiguration SaveNewAndNewForHealthInfo {
			get { 
				var res = this.SaveNewAndNew;
				res.Command = "SaveNewAndNewForHealthInfo";
				res.Label = LabelConfiguration.TextAndIcon("Save and Add Another", "tw-icon-saveandnew");
				res.OnSuccessChangeToCommand = "NEWFORHEALTHINFO";
				res.Close = false;
				return res; 
			}
		}

		
		/// <summary>
		/// Drops the Dose column from the column list the base produces. DoseInt stays, so the grid
		/// shows the dose number instead of the free-text dose.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns) {
			return Columns.RemoveBy("Dose");
		}

		/// <summary>
		/// Rebuilds the edit form. It strips any tab belonging to this view type, saves the
		/// remaining first tabs, replaces all items with a fixed arrangement, then appends the
		/// saved tabs at the end. The dates row and the exemption row test ExemptionType against
		/// "null" with opposite comparisons, so a record shows either vaccination dates or
		/// exemption details.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
			// The label placeholder and the vaccination field's template read these values, so
			// both must travel as data fields.
			layout.DataFields.Add("PersonTitle");
			layout.DataFields.Add("HealthVaccinationID");
			layout.Label = LabelConfiguration.TextOnly("Vaccination for {{PersonTitle}}");

			layout.Items.RemoveTab(typeof(HealthVaccinationJoinHealthInfoView));
			// Captured before layout.Items is reassigned. Reading it afterwards would find only
			// the new fields, and the tabs would be lost.
			var First = layout.Items.GetFirstTabs();
			layout.Items = new List<LayoutFieldConfiguration> {
				new Fast.Horizontal(new Fast.Fields.Horizontal {
					FieldConfiguration.Auto("HealthVaccinationID").WithTemplate("{{HealthVaccinationTitle}}"),
					FieldConfiguration.Auto("Verified"),
					FieldConfiguration.Auto("DoseInt")
				}),
				
				new Fast.Horizontal(new Fast.Fields.Horizontal {
					FieldConfiguration.Auto("VaccinatedDate"),
					FieldConfiguration.Auto("ExpirationDate")
				}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ExemptionType", Value = "null", Type = DataAwareChangeTypeEnum.EqualTo }),

				new Fast.Horizontal(new Fast.Fields.Horizontal {
					FieldConfiguration.Auto("ExemptionType").WithTemplate("{{ExemptionType}}"),
					FieldConfiguration.Auto("ExemptionDate").WithTemplate("{{ExemptionDate}}")
				}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ExemptionType", Value = "null", Type = DataAwareChangeTypeEnum.NotEqualTo }),

				FieldConfiguration.Auto("Notes")
			};
			layout.Items.Add(First);
			return layout;
		}
		#endregion

		#region NEW FOR HealthInfo
		/// <summary>
		/// Computed from a fresh HealthVaccinationJoinHealthInfo instance on every read, and writes
		/// are ignored. NewFormAdditionalDataFields lists it, and EditFormFields maps it to
		/// ParentSystemClassID for the Documents subview, where it is sent together with this
		/// record's ID.
		/// </summary>
		[DataField]
		public int SystemClassID { get { return new HealthVaccinationJoinHealthInfo().GetSystemClassId(); } set { } }

		/// <summary>
		/// Points the new state at HealthVaccinationJoinHealthInfo.App.NewWithPersonIntact instead
		/// of the default creation method and gives it the add-new icon.
		/// </summary>
		public StateConfiguration ChangeNewForHealthInfo(StateConfiguration state) {
			state.Method = MethodConfiguration.MethodInvoke(typeof(HealthVaccinationJoinHealthInfo.App), "NewWithPersonIntact");
			state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
			return state;
		}

		public LayoutConfiguration ChangeNewForHealthInfoForm(LayoutConfiguration layout) {
			// Swaps the generic SaveNewAndNew toolbar item for SaveNewAndNewForHealthInfo, whose
			// success command sends the user back to the per-health-info new state rather than the
			// generic one.
			layout.TopToolbar = layout.TopToolbar.ReplaceBy(x => x.PropertyName == "SaveNewAndNew", ToolbarItemConfiguration.Action("SaveNewAndNewForHealthInfo"));
			return layout;
		}

		/// <summary>
		/// Returns a fixed header whose {{#with __view}} block reads PersonTitle in the __view
		/// context rather than from the record.
		/// </summary>
		public string ChangeNewForHealthInfoTemplate(string tpl) {
			return @"<div class='tw-info-header'>Add Vaccination to <b>{{#with __view}}{{PersonTitle}}'s {{/with}}</b> Health Record</div>";
		}

		/// <summary>
		/// Removes the EditForHealthInfoForm toolbar button and makes a double-click on the first
		/// grid open Edit, the relationship editor, rather than the linked vaccination.
		/// </summary>
		public LayoutConfiguration ChangeForHealthInfoForm(LayoutConfiguration layout) {
			layout.TopToolbar.RemoveBy("EditForHealthInfoForm");
			var grid = layout.Items.GetFirstGrid();
			grid.DoubleClickPropertyName = "Edit";
			return layout;
		}

		/// <summary>
		/// Replaces the new form with four items: a vaccination picker, a Vaccinated/Exempt radio
		/// group that appears once a vaccination is chosen, and two fieldsets gated on Choice.
		/// Exemption type and date are required only inside the Exempt fieldset. The red warnings
		/// in the Vaccinated fieldset test RequireVaccinatedDate and RequireExpirationDate, which
		/// the reaction at the end supplies.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout) {
			// Choice must be a data field so that the radio group and the fieldsets' DataAwareness
			// tests have a value to read.
			layout.DataFields.Add("Choice");
			layout.Label = LabelConfiguration.TextOnly("Select any vaccinations that apply and enter the vaccination or exemption information");
			layout.Items = new List<LayoutFieldConfiguration>{
				FieldConfiguration.Auto("HealthVaccinationID"),

				FieldConfiguration.RadioGroup("Choice", null, new RadioGroupConfiguration { Items = new HealthVaccinationChoicePickList().GetPickList(null) }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HealthVaccinationID", Value = "null", Type = DataAwareChangeTypeEnum.NotEqualTo }),

				new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly("Vaccination Information"),
					DataAwareness = new DataAwareChangeConfiguration { PropertyName = "Choice", Value = "Vaccinated", Type = DataAwareChangeTypeEnum.EqualTo },
					Items = new List<LayoutFieldConfiguration>{
						new FH(new FFH {
							FieldConfiguration.Auto("DoseInt"),
							FieldConfiguration.Auto("Verified")
						}),

						new FH(new FFH {
							new BoxFormConfiguration{
								Label = LabelConfiguration.TextOnly("Vaccinated"),
								Collapsible = false,
								Collapsed = false,
								Items = new List<LayoutFieldConfiguration> {
									FieldConfiguration.TemplateField("<font color ='f44242'>This Vaccination requires a Vaccinated Date</font>").WithDataAwareness(new DataAwareChangeConfiguration { Value = true, PropertyName = "RequireVaccinatedDate", Type = DataAwareChangeTypeEnum.EqualTo }),
									FieldConfiguration.Auto("VaccinatedDate")
								}
							},

							new BoxFormConfiguration{
								Label = LabelConfiguration.TextOnly("Expiration"),
								Collapsible = false,
								Collapsed = false,
								Items = new List<LayoutFieldConfiguration> {
									FieldConfiguration.TemplateField("<font color ='f44242'>This Vaccination requires an Expiration Date</font>").WithDataAwareness(new DataAwareChangeConfiguration { Value = true, PropertyName = "RequireExpirationDate", Type = DataAwareChangeTypeEnum.EqualTo }),
									FieldConfiguration.Auto("ExpirationDate")
								}
							}							
						}),

						FieldConfiguration.Auto("Notes")
					}
					
				},

				new FieldSetConfiguration{
					DataAwareness = new DataAwareChangeConfiguration {PropertyName = "Choice",Value="Exempt",Type = DataAwareChangeTypeEnum.EqualTo},
					Label = LabelConfiguration.TextOnly("Exemption Information"),
					Items = new List<LayoutFieldConfiguration>{
						FieldConfiguration.Auto("ExemptionType").WithRequired(),
						FieldConfiguration.Auto("ExemptionDate").WithRequired(),
						FieldConfiguration.Auto("Verified")
					}
				}
			};

			// When HealthVaccinationID changes, the lambda looks up the chosen HealthVaccination
			// and returns its two require flags under the same names the warning template fields
			// test. It returns null when no vaccination is selected or the lookup finds nothing.
			layout.Reactions = new List<ReactionConfiguration>{
				new ReactionConfiguration{
					Trigger = new ReactionTriggerConfiguration("HealthVaccinationID"),
					ReactionMethod = MethodConfiguration.ReactionLambdaMethod("VaccinationChanged", (p)=>{ 
						var vaccinationID = p.GetValueOr<Guid?>("HealthVaccinationID");
						if (!vaccinationID.HasValue) return null;

						var vaccination = HealthVaccination.App.Get(vaccinationID.Value);
						
						return vaccination == null ? null : new { RequireVaccinatedDate = vaccination.RequireVaccinatedDate, 
							RequireExpirationDate = vaccination.RequireExpirationDate };
				})}
			};
			

			return layout;
		}
		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Primary key, filled with a new Guid for new records. Although hidden and disabled, it
		/// must be carried in the data, because the Documents subview mapping and the Download
		/// lambda read it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Health Vaccination Join Health Info")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid HealthVaccinationJoinHealthInfoID { get; set; }

		/// <summary>
		/// Chosen from the HealthVaccination picklist as a combo. The ForeignKey attribute names
		/// HealthVaccinationTitle as the display companion, which the grid sorts on and the edit
		/// header shows.
		/// </summary>
		[PicklistField(PicklistName = typeof(HealthVaccination.HealthVaccinationPickList), Mode = PicklistMode.Combo)]
		[ForeignKey(typeof(HealthVaccination), "Title", "HealthVaccinationTitle", "Health Vaccination")]
		[IsRequired]
		[NiceName("Health Vaccination")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid HealthVaccinationID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Health Vaccination")]
		public string HealthVaccinationTitle { get; set; }

		/// <summary>
		/// The ForeignKey attribute pairs HealthInfo's HealthInsuranceCompany with HealthInfoTitle
		/// as the display companion shown in the grid and in HeaderForEdit.
		/// </summary>
		[PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Combo)]
		[ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info")]
		[IsRequired]
		[NiceName("Health Info")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid HealthInfoID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Health Info")]
		public string HealthInfoTitle { get; set; }

		/// <summary>
		/// Dates in this class are strings of at most 50 characters that default to empty, are
		/// marked ManagedDate and are shown date-only. Code that compares or orders them has to
		/// parse them first.
		/// </summary>
		[NiceName("Vaccinated Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		public virtual string VaccinatedDate { get; set; }

		[NiceName("Expiration Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		public virtual string ExpirationDate { get; set; }

		/// <summary>
		/// Values come from the exemption-type picklist attribute. AdjustEditForm switches between
		/// the date row and the exemption row on whether this value equals "null".
		/// </summary>
		[NiceName("Exemption Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[HealthVaccinationExemptionTypePickList]
		public virtual string ExemptionType { get; set; }

		[NiceName("Exemption Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public virtual string ExemptionDate { get; set; }

		/// <summary>
		/// Verified is a ManagedDate string, not a boolean. NiceView removes it from its forms and
		/// from its grid.
		/// </summary>
		[NiceName("Verified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[ManagedDate]
		[StringLength(50)]
		[NewValue("")]
		public virtual string Verified { get; set; }

		/// <summary>
		/// Created and Modified default to the current time on new records and are disabled in
		/// forms. EditFormAdditionalDataFields adds them and their By fields to the edit data.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }

		[NiceName("Notes")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public virtual string Notes { get; set; }

		/// <summary>
		/// Free-text dose kept alongside DoseInt. AdjustGridColumns removes it from the grid, and
		/// the form built by AdjustNewForm does not include it.
		/// </summary>
		[NiceName("Dose")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual string Dose { get; set; }

		[NiceName("Vaccination Completed Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		[ManagedDate]
		public virtual System.DateTime? VaccinationCompletedDate { get; set; }

		/// <summary>
		/// Dose number picked from a picklist whose DynamicPropertyName is HealthVaccinationID, so
		/// the choices are keyed on the selected vaccination.
		/// </summary>
		[NiceName("Dose Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(HealthVaccinationDosePickList), Mode = PicklistMode.Combo, DynamicPropertyName = "HealthVaccinationID")]
		public virtual int DoseInt { get; set; }
		#endregion

		#region FOR HealthInfo
		#region Template properties
		#endregion

		public override string GridLabelText { get { return "Health Vaccination Join Health Infos"; } }

		/// <summary>
		/// Default grid order is by vaccination title, ascending. ForHealthInfoForm and
		/// ForHealthVaccinationForm call AdjustGridSort only when their form has no InitialSort.
		/// </summary>
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort { get { return new SortBy { PropertyName = "HealthVaccinationTitle", Direction = SortDirection.Ascending }; } }

		/// <summary>
		/// Builds the default column list. The three ID columns get width 0, so their values are
		/// present without taking space, and AdjustGridColumns later removes Dose.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {
			get {
				var layout = new Galsanex.Common.Admin.Views.FastColumnList();
				layout.Add("HealthVaccinationJoinHealthInfoID", 0);
				layout.Add("HealthVaccinationTitle", 120);
				layout.Add("HealthVaccinationID", 0);
				layout.Add("HealthInfoTitle", 120);
				layout.Add("HealthInfoID", 0);
				layout.Add("VaccinatedDate", 120);
				layout.Add("ExpirationDate", 120);
				layout.Add("ExemptionType", 120);
				layout.Add("ExemptionDate", 120);
				layout.Add("Verified", 120);
				layout.Add("Notes", 120);
				layout.Add("Dose", 120);
				layout.Add("VaccinationCompletedDate", 120);
				layout.Add("DoseInt", 120);
				return layout;
			}
		}

		public override string EditFormTitle { get { return "Edit  Health Info to Health Vaccination "; } }

		#region Template properties
		[TemplateField]
		public string HeaderForEdit {
			get {
				return @"<div style='padding: 10px;'>Health Info :&nbsp;&nbsp;<b>{{HealthInfoTitle}}</b><br/><br/>Health Vaccination:&nbsp;&nbsp;<b>{{HealthVaccinationTitle}}</b></div>";
			}
		}

		#endregion

		/// <summary>
		/// Starts from the new-form items, using the override list if one is set and the adjusted
		/// NewFormFields otherwise. It inserts a row of two edit-link buttons at index 0, then
		/// HeaderForEdit at index 0, so the header ends up first. The Documents tab maps this
		/// record's ID and SystemClassID to the subview's ParentID and ParentSystemClassID.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				// In the edit form, we don't want the user to be able to change vaccination or health info, e.g. disable display of those fields, so we reuse the code from the new form, 
				// and we remove the fields rather than just disable.
				var res = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				res.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
					FieldConfiguration.Button("EditForHealthInfoForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
					FieldConfiguration.Button("EditForHealthVaccinationForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())));
				res.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
				res.RemoveBy("HealthInfoID");
				res.RemoveBy("HealthVaccinationID");

				res.Add(new TabConfiguration {
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration> {
						Galsanex.Common.Admin.Views.SubviewConfiguration.SimpleAsFit("Documents", typeof(Galsanex.Platform.Application.Views.DocumentJoinView), "FORPARENT").WithMap("HealthVaccinationJoinHealthInfoID", "ParentID", "SystemClassID", "ParentSystemClassID"),
						GetModifiableTab("HealthVaccinationJoinHealthInfoID")
					}
				});
				return res;
			}
		}

		/// <summary>
		/// Extends the new-form data fields with the audit and title fields, skipping any already
		/// present. With the three new-form names this yields nine: those three, then Created,
		/// CreatedBy, Modified, ModifiedBy, HealthVaccinationTitle and HealthInfoTitle.
		/// </summary>
		public override string[] EditFormAdditionalDataFields {
			get {
				var res = this.NewFormAdditionalDataFields;
				List<string> resList = res.ToList();
				if (!resList.Contains("Created")) resList.Add("Created");
				if (!resList.Contains("CreatedBy")) resList.Add("CreatedBy");
				if (!resList.Contains("Modified")) resList.Add("Modified");
				if (!resList.Contains("ModifiedBy")) resList.Add("ModifiedBy");
				if (!resList.Contains("HealthVaccinationTitle")) resList.Add("HealthVaccinationTitle");
				if (!resList.Contains("HealthInfoTitle")) resList.Add("HealthInfoTitle");
				res = resList.ToArray();
				return res;
			}
		}
		#endregion

		#region NEW FOR HealthInfo
		public override string NewFormTitle { get { return "Add  Health Info to Health Vaccination "; } }

		#region Template properties
		/// <summary>
		/// Header that NewForHealthInfoForm inserts first. It reads HealthInsuranceCompany from the
		/// __view context.
		/// </summary>
		[TemplateField]
		public string NewForHealthInfoTemplate { get { return @"<div class='tw-info-header'>Add Health Info <b>{{#with __view}}{{HealthInsuranceCompany}}{{/with}}</b> to Health Vaccination</div>"; } }
		#endregion

		/// <summary>
		/// Flat default field list. Each per-parent new form removes one of the two ID fields and
		/// wraps the other in a fieldset.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields {
			get {
				return new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("HealthVaccinationID"),
					FieldConfiguration.Auto("HealthInfoID"),
					FieldConfiguration.Auto("VaccinatedDate"),
					FieldConfiguration.Auto("ExpirationDate"),
					FieldConfiguration.Auto("ExemptionType"),
					FieldConfiguration.Auto("ExemptionDate"),
					FieldConfiguration.Auto("Verified"),
					FieldConfiguration.Auto("Notes"),
					FieldConfiguration.Auto("Dose"),
					FieldConfiguration.Auto("VaccinationCompletedDate"),
					FieldConfiguration.Auto("DoseInt")
				};
			}
		}

		/// <summary>
		/// SystemClassID here comes from the computed property above, and the edit form later
		/// relies on it for the Documents mapping.
		/// </summary>
		public override string[] NewFormAdditionalDataFields {
			get {
				return new string[] {
					"HealthVaccinationJoinHealthInfoID",
					"ParentView",
					"SystemClassID"
				};
			}
		}
		#endregion

		

		

		

		#region Action configurations

		#region FOR HealthInfo

		/// <summary>
		/// Delete action with its own command for the per-health-info grid. ForHealthInfoForm
		/// renames its toolbar and context-menu Delete items to this property.
		/// </summary>
		public virtual ActionConfiguration DeleteForHealthInfo {
			get {
				var res = RunAdjustment(this.Delete);
				res.Command = "DELETEFORHEALTHINFO";
				res.Label.Text = "Remove";
				return res;
			}
		}

		/// <summary>
		/// Opens HealthVaccinationView in EDIT mode, in a window, for the selected row.
		/// ForHealthInfoForm uses it as the double-click, toolbar and context-menu target, and
		/// ChangeForHealthInfoForm removes it from the toolbar.
		/// </summary>
		public virtual ViewLinkConfiguration EditForHealthInfoForm {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(Galsanex.Platform.Application.Views.HealthVaccinationView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Health Vaccination", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
				};
			}
		}

		/// <summary>
		/// Launches HealthInfoView with the NEW command in a window. IgnoreParameters holds the "*"
		/// wildcard, which covers every parameter name.
		/// </summary>
		public virtual ViewLinkConfiguration NewHealthVaccinationForHealthInfo {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(Galsanex.Platform.Application.Views.HealthInfoView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Health Vaccination", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}
		#endregion

		#region FOR HealthVaccination

		#region Template properties
		#endregion

		#region Template properties
		[TemplateField]
		public string NewForHealthVaccinationTemplate { get { return @"<div class='tw-info-header'>Add Health Info to Health Vaccination <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }
		#endregion

		

		/// <summary>
		/// Counterpart of DeleteForHealthInfo. ForHealthVaccinationForm renames its Delete items to
		/// this property.
		/// </summary>
		public virtual ActionConfiguration DeleteForHealthVaccination {
			get {
				var res = RunAdjustment(this.Delete);
				res.Command = "DELETEFORHEALTHVACCINATION";
				res.Label.Text = "Remove";
				return res;
			}
		}

		/// <summary>
		/// Counterpart of EditForHealthInfoForm for the per-vaccination grid. It opens
		/// HealthInfoView for the selected row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForHealthVaccinationForm {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(Galsanex.Platform.Application.Views.HealthInfoView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Health Info", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
				};
			}
		}

		public virtual ViewLinkConfiguration NewHealthInfoForHealthVaccination {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(Galsanex.Platform.Application.Views.HealthVaccinationView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Health Info", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}
		#endregion

		#endregion

		#region Non-native property adustments
		#region PropertyName: DeleteLabel
		public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }
		#endregion

		#region PropertyName: Delete
		/// <summary>
		/// Keeps the base delete action and adds only the "Removing..." mask. Both DeleteFor
		/// actions start from this property through RunAdjustment.
		/// </summary>
		public override ActionConfiguration Delete {
			get {
				var res = base.Delete;
				res.Mask = "Removing...";
				return res;
			}
		}

		#endregion

		
		#region Additional properties - caused by adjustments and for declared properties
		#region ForHealthInfo
		/// <summary>
		/// Grid state for one health info. It loads rows through App.GetByHealthInfoID, matches on
		/// HealthInfoID and hands off to the FORHEALTHINFOFORM layout. It also adds HealthInfo and
		/// HealthVaccination to OperatingOnTypes when they are missing.
		/// </summary>
		public virtual StateConfiguration ForHealthInfo {
			get {
				
				var res = RunAdjustment(this.Grid);
				res.Command = "FORHEALTHINFO";
				res.LayoutCommand = "FORHEALTHINFOFORM";
				res.Method = MethodConfiguration.MethodInvoke(typeof(HealthVaccinationJoinHealthInfo.App), "GetByHealthInfoID");
				res.OperatingOnTypeMatchPropertyName = "HealthInfoID";
				var OperatingOnTypes = res.OperatingOnTypes ?? new List<Type>();
				if (!OperatingOnTypes.Contains(typeof(HealthInfo))) OperatingOnTypes.Add(typeof(HealthInfo));
				if (!OperatingOnTypes.Contains(typeof(HealthVaccination))) OperatingOnTypes.Add(typeof(HealthVaccination));
				return res;
			}
		}

		/// <summary>
		/// Adapts the generic grid form for one health info. The HealthInfo title column is dropped
		/// because every row has the same parent, and Delete becomes DeleteForHealthInfo.
		/// Double-click and a new context-menu item open the linked vaccination, and New now opens
		/// NewForHealthInfo. The Tree button is removed only when a bottom toolbar exists.
		/// </summary>
		public virtual LayoutConfiguration ForHealthInfoForm {
			get {
				var res = RunAdjustment(this.GridForm);
				res.LayoutCommand = "FORHEALTHINFOFORM";
				res.Items.ChangeBy(a => a is GridConfiguration, a => {
					var child = a as GridConfiguration;

					child.ColumnSetup.RemoveBy("HealthInfoTitle");
					child.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForHealthInfo"; x.Title = "Remove"; return x; });
					child.DoubleClickPropertyName = "EditForHealthInfoForm";
					child.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForHealthInfoForm", Title = "Edit HealthInfo" });
					child.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to HealthInfo"; return x; });
					return child;
				});
				res.TopToolbar.ChangePropertyName("New", "NewForHealthInfo");
				if (res.InitialSort == null) AdjustGridSort(res);
				res.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForHealthInfoForm"));
				res.TopToolbar.ChangePropertyName("Delete", "DeleteForHealthInfo");
				res.Label = LabelConfiguration.TextOnly("Belongs to Health Vaccinations");

				if (res.BottomToolbar != null) res.BottomToolbar.RemoveBy("Tree");

				res.FocusPropertyName = FirstFocusableField(res.Items);
				return res;
			}
		}
		#endregion

		#region NewForHealthInfo
		/// <summary>
		/// New state for the per-health-info path. Its command NEWFORHEALTHINFO is the one
		/// SaveNewAndNewForHealthInfo returns to, and its layout command selects
		/// NewForHealthInfoForm.
		/// </summary>
		public virtual StateConfiguration NewForHealthInfo {
			get {
				
				var res = RunAdjustment(this.New);
				res.Command = "NEWFORHEALTHINFO";
				res.LayoutCommand = "NEWFORHEALTHINFOFORM";
				res.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return res;
			}
		}

		/// <summary>
		/// Removes HealthInfoID because the parent supplies it, and puts the header template first.
		/// It wraps the vaccination picker in a stretchy fieldset and renames SaveNewAndContinue to
		/// SaveNewAndNew, which also becomes the Enter action.
		/// </summary>
		public virtual LayoutConfiguration NewForHealthInfoForm {
			get {
				
				var res = RunAdjustment(this.NewForm);
				res.LayoutCommand = "NEWFORHEALTHINFOFORM";
				res.Items.RemoveBy("HealthInfoID");
				
				res.Label.Text = "Add Health Vaccination to Health Info";
				res.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHealthInfoTemplate"));

				res.Items.ReplaceBy(x => x.PropertyName == "HealthVaccinationID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Health Vaccination or create a new one..."), Layout = FieldSetLayout.FlexStretchyWithControls, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("HealthVaccinationID").WithSize(SizeConfiguration.Anchor95) } });

				res.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				res.TopToolbar.SetEnter("SaveNewAndNew");

				res.FocusPropertyName = FirstFocusableField(res.Items);
				return res;
			}
		}
		#endregion

		#region ForHealthVaccination
		/// <summary>
		/// Mirror of ForHealthInfo, keyed on HealthVaccinationID and loaded through
		/// App.GetByHealthVaccinationID.
		/// </summary>
		public virtual StateConfiguration ForHealthVaccination {
			get {
				
				var res = RunAdjustment(this.Grid);
				res.Command = "FORHEALTHVACCINATION";
				res.LayoutCommand = "FORHEALTHVACCINATIONFORM";
				res.Method = MethodConfiguration.MethodInvoke(typeof(HealthVaccinationJoinHealthInfo.App), "GetByHealthVaccinationID");
				res.OperatingOnTypeMatchPropertyName = "HealthVaccinationID";
				var OperatingOnTypes = res.OperatingOnTypes ?? new List<Type>();
				if (!OperatingOnTypes.Contains(typeof(HealthInfo))) OperatingOnTypes.Add(typeof(HealthInfo));
				if (!OperatingOnTypes.Contains(typeof(HealthVaccination))) OperatingOnTypes.Add(typeof(HealthVaccination));
				return res;
			}
		}

		/// <summary>
		/// Mirror of ForHealthInfoForm for one vaccination. It drops the vaccination title column,
		/// and edit, new and delete point at the vaccination-side members.
		/// </summary>
		public virtual LayoutConfiguration ForHealthVaccinationForm {
			get {
				var res = RunAdjustment(this.GridForm);
				res.LayoutCommand = "FORHEALTHVACCINATIONFORM";
				res.Items.ChangeBy(a => a is GridConfiguration, a => {
					var child = a as GridConfiguration;

					child.ColumnSetup.RemoveBy("HealthVaccinationTitle");
					child.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForHealthVaccination"; x.Title = "Remove"; return x; });
					child.DoubleClickPropertyName = "EditForHealthVaccinationForm";
					child.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForHealthVaccinationForm", Title = "Edit HealthInfo" });
					child.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to HealthInfo"; return x; });
					return child;
				});
				res.TopToolbar.ChangePropertyName("New", "NewForHealthVaccination");
				if (res.InitialSort == null) AdjustGridSort(res);
				res.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForHealthVaccinationForm"));
				res.TopToolbar.ChangePropertyName("Delete", "DeleteForHealthVaccination");
				res.Label = LabelConfiguration.TextOnly("Using this Health Vaccination");

				if (res.BottomToolbar != null) res.BottomToolbar.RemoveBy("Tree");

				res.FocusPropertyName = FirstFocusableField(res.Items);
				return res;
			}
		}
		#endregion

		#region NewForHealthVaccination
		/// <summary>
		/// Mirror of NewForHealthInfo. Its layout command selects NewForHealthVaccinationForm.
		/// </summary>
		public virtual StateConfiguration NewForHealthVaccination {
			get {
				
				var res = RunAdjustment(this.New);
				res.Command = "NEWFORHEALTHVACCINATION";
				res.LayoutCommand = "NEWFORHEALTHVACCINATIONFORM";
				res.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return res;
			}
		}

		/// <summary>
		/// Mirror of NewForHealthInfoForm. HealthVaccinationID is removed, and the HealthInfo
		/// picker is wrapped in a stretchy fieldset.
		/// </summary>
		public virtual LayoutConfiguration NewForHealthVaccinationForm {
			get {
				
				var res = RunAdjustment(this.NewForm);
				res.LayoutCommand = "NEWFORHEALTHVACCINATIONFORM";
				res.Items.RemoveBy("HealthVaccinationID");
				
				res.Label.Text = "Add Health Info to Health Vaccination";
				res.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHealthVaccinationTemplate"));

				res.Items.ReplaceBy(x => x.PropertyName == "HealthInfoID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Health Info or create a new one..."), Layout = FieldSetLayout.FlexStretchyWithControls, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("HealthInfoID").WithSize(SizeConfiguration.Anchor95) } });

				res.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				res.TopToolbar.SetEnter("SaveNewAndNew");

				res.FocusPropertyName = FirstFocusableField(res.Items);
				return res;
			}
		}
		#endregion

		#endregion
		#endregion

		#region Overrideable
		/// <summary>
		/// Reduced variant that reuses every state and form above. It trims forms and grids and
		/// adds a wrapper state that chooses between an empty-state prompt and the grid. It also
		/// adds a verification upload and a document download, and sets SecureWith to null on the
		/// states and actions it overrides.
		/// </summary>
		public class NiceView : HealthVaccinationJoinHealthInfoView {

			/// <summary>
			/// Holds an uploaded file. NewForm adds it as a data field and upload control only when
			/// the HealthVaccinationAllowUploadInPortal client setting is true.
			/// </summary>
			[DataField]
			public System.Web.HttpPostedFile VerificationDocument { get; set; }

			[DataField]
			public bool HasFile { get; set; }

			[DataField]
			public bool HasVaccinations { get; set; }
			
			/// <summary>
			/// Lambda state that sets HasVaccinations to true only when a HealthInfoID is present
			/// and GetByHealthInfoID returns at least one row. A missing ID, a null result or an
			/// empty result gives false. The parameters are returned with that flag added.
			/// </summary>
			public StateConfiguration ForHealthInfoWrapper {
				get {
					var res = new StateConfiguration();
					res.Command = "FORHEALTHINFOWRAPPER";
					res.LayoutCommand = "FORHEALTHINFOWRAPPERFORM";
					res.OperatingOnTypes = new List<Type> { typeof(HealthVaccinationJoinHealthInfo) };
					res.Method = MethodConfiguration.LambdaMethod((p) => {
						var res1 = false;
						var healthInfoID = p.GetValueOr<Guid?>("HealthInfoID");
						if (healthInfoID.HasValue) {
							var myData = HealthVaccinationJoinHealthInfo.App.GetByHealthInfoID(healthInfoID.Value);
							res1 = myData != null && myData.Count > 0;
						}
						p["HasVaccinations"] = res1;								
						return p;
					});
					
					return res;
				}
			}

			/// <summary>
			/// Wrapper layout with ListenForDataChanges on. When HasVaccinations is false it shows
			/// a NewForHealthInfo button beside a message, and when true it embeds NiceView in its
			/// FORHEALTHINFO state.
			/// </summary>
			public LayoutConfiguration ForHealthInfoWrapperForm {
				get {
					var res = new FormConfiguration();
					res.LayoutCommand = "FORHEALTHINFOWRAPPERFORM";
					res.DataFields = new List<string> { "HealthInfoID", "HasVaccinations" };
					res.ListenForDataChanges = true;
					res.NoBreadcrumbs = true;
					
					res.Items = new List<LayoutFieldConfiguration> {
						// shown when there are no vaccinations yet
						new Fast.Horizontal(new Fast.Fields.Horizontal {
							FieldConfiguration.Button("NewForHealthInfo").Flex(2),
							FieldConfiguration.TemplateField("<h6>No Vaccinations listed.  Please add any that apply.</h6>").Flex(10),
						}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasVaccinations", Type = DataAwareChangeTypeEnum.EqualTo, Value = false}),
						SubviewConfiguration.Simple("null", typeof(HealthVaccinationJoinHealthInfoView.NiceView), "FORHEALTHINFO")
						.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasVaccinations", Type = DataAwareChangeTypeEnum.EqualTo, Value = true}).WithCssClass("tw-view-no-min")
					};
					return res;
				}
			}

			/// <summary>
			/// Builds on the inherited new form, drops Verified from the top-level items and hides
			/// breadcrumbs.
			/// </summary>
			public override LayoutConfiguration NewForm {
				get {
					var res = base.NewForm;
					res.Items.RemoveBy("Verified");
					res.NoBreadcrumbs = true;

					// Reads a boolean client setting. When it is false, neither the
					// VerificationDocument data field nor the upload fieldset is added.
					if (ClientSettingBase<bool, ClientSettings.HealthVaccinationAllowUploadInPortal>.GetValue()) {
						res.DataFields.Add("VerificationDocument");
						res.Items.Add(new FieldSetConfiguration {
							Label = LabelConfiguration.TextOnly("Upload Verification Document"),
							Items = new List<LayoutFieldConfiguration> {
								FieldConfiguration.FileUpload("VerificationDocument")
							}
						});
					}

					

					return res;
				}
			}

			/// <summary>
			/// Download happens in two steps. First, the Method lambda finds the document for the
			/// selected join row, using the document type from
			/// HealthConditionJoinHealthInfo.App.GetHealthInfoDocumentType, and stores its
			/// DocumentID and Filename in the parameters. Then GetDownloadData takes the first
			/// parameter set from the result list and fetches the file data for that DocumentID.
			/// The {{Filename}} template names the download.
			/// </summary>
			public ActionConfiguration Download {
				get {
					var res = new ActionConfiguration {
						Command = "DOWNLOAD",
						Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
						Selection = SelectionConfiguration.IsRequired(),
						Method = MethodConfiguration.LambdaMethod( (p) => {
							var hvjhiID = p.GetValueOr<Guid?>("HealthVaccinationJoinHealthInfoID");
							if (hvjhiID.HasValue) {
								var myDocumentType = HealthConditionJoinHealthInfo.App.GetHealthInfoDocumentType();
								var myDocumentTypeID = myDocumentType.DocumentTypeID;
								var myDocument = Document.App.GetUniqueForJoin(hvjhiID.Value, myDocumentTypeID);
								// If no matching document is found, DocumentID and Filename stay
								// unset in the parameters.
								if (myDocument != null) {
									p["DocumentID"] = myDocument.DocumentID;
									p["Filename"] = myDocument.Filename;
								}
							}
							return p;
						}),
						Mask = "Downloading",
						GetDownloadData = (result) => {
							var list = result.List as IEnumerable<ParameterDictionary>;
							var p = list.FirstOrDefault();
							var myID = p.GetValueOr<Guid?>("DocumentID");
							return Document.App.GetFileDataFor(myID.Value);
						},
						DownloadMimeType = null, // rely on extension of filename.
						IsFileDownload = true,
						DownloadFilename = "{{Filename}}",
					};
					return res;
				}
			}

			/// <summary>
			/// Edit form trimmed to a viewer. All tabs, including the Documents tab from
			/// EditFormFields, are removed, Verified is dropped and focus is cleared. The toolbar
			/// becomes only Close, and a Download button appears when HasFile is true.
			/// </summary>
			public override LayoutConfiguration EditForm {
				get {
					var res = base.EditForm;
					res.Items.RemoveBy(x => x is TabConfiguration);
					res.Items.RemoveBy("Verified");
					res.NoBreadcrumbs = true;
					res.FocusPropertyName = null;
					res.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };

					res.DataFields.Add("HasFile");
					res.Items.Add(FieldConfiguration.Button("Download").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasFile", Type = DataAwareChangeTypeEnum.EqualTo, Value = true}));

					return res;
				}

			}

			/// <summary>
			/// Strips the label, the bottom toolbar, the Verified column and the checkmarks from
			/// the inherited per-health-info grid form. It also drops drop-down, edit-and-navigate
			/// and context-menu toolbar items.
			/// </summary>
			public override LayoutConfiguration ForHealthInfoForm {
				get {
					var res = base.ForHealthInfoForm;
					res.Label = null;
					res.BottomToolbar = null;
					res.NoBreadcrumbs = true; 
					var grid = res.Items.GetFirstGrid();
					grid.ColumnSetup.RemoveBy("Verified");
					grid.HideCheckmarks = true;
					res.NoBreadcrumbs = true;
					res.TopToolbar.RemoveBy(x => x.Type == ToolbarItemType.DropDown || x.Type == ToolbarItemType.EditAndNavigate || x.Type == ToolbarItemType.ContextMenu);
					return res;
				}
			}

			/// <summary>
			/// This override and the similar ones below keep the inherited configuration and set
			/// only SecureWith to null.
			/// </summary>
			public override StateConfiguration ForHealthInfo {
				get {
					var res = base.ForHealthInfo;
					res.SecureWith = null;
					return res;
				}
			}

			public override StateConfiguration NewForHealthInfo {
				get {
					var res = base.NewForHealthInfo;
					res.SecureWith = null;
					return res;
				}
			}

			/// <summary>
			/// Takes items and label from this class's NewForm, which replaces the inherited header
			/// template and wrapped picker. It then removes SaveNewAndNew from the toolbar.
			/// </summary>
			public override LayoutConfiguration NewForHealthInfoForm {
				get {
					var res = base.NewForHealthInfoForm;
					var exist = NewForm;
					res.Items = exist.Items;
					res.Label = exist.Label;
					res.NoBreadcrumbs = true;
					res.TopToolbar.RemoveBy("SaveNewAndNew");
					res.Items.RemoveBy("Verified");
					return res;
				}
			}

			public override ActionConfiguration SaveNewAndClose {
				get {
					var res = base.SaveNewAndClose;
					res.SecureWith = null;
					return res;
				}
			}

			public override StateConfiguration Edit {
				get {
					var res = base.Edit;
					res.SecureWith = null;
					return res;
				}
			}

			public override ActionConfiguration SaveAndClose {
				get {
					var res = base.SaveAndClose;
					res.SecureWith = null;
					return res;
				}
			}

			public override ActionConfiguration SaveNewAndContinue {
				get {
					var res = base.SaveNewAndContinue;
					res.SecureWith = null;
					return res;
				}
			}

			public override ActionConfiguration Delete {
				get {
					var res = base.Delete;
					res.SecureWith = null;
					return res;
				}
			}
		}
		#endregion
	}
}
