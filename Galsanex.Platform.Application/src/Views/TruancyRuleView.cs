/*
 * Builds the admin CRUD view for truancy rules: the record fields with their attributes, the grid,
 * the new and edit forms, and extra states, actions and links. Each state pairs a Command with a
 * LayoutCommand that names a layout built by another property here. For example, VIOLATIONS shows
 * VIOLATIONSFORM, which ViolationsForm builds, and that form's row buttons name the actions and
 * links defined above it. The ForPunishmentType members each start from a base Grid, New, Edit or
 * Delete configuration passed through RunAdjustment, then rename commands and toolbar entries so
 * the grid, forms and delete work inside a punishment type. The edit form reuses the new form's
 * items and adds a tab of subviews.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using System.Data;
using Galsanex.Common.Lib.Application;

//------------------------------------------------------------------
namespace Galsanex.Platform.Application.Views
{
	//------------------------------------------------------------------
	public class TruancyRuleView : CrudViewBaseSimple<TruancyRule, TruancyRule.Full, TruancyRule.App, Data.tw_TruancyRule, System.Guid>
    {
        /// <summary>
        /// Shown in bold as the heading of each row in the violations list. It is one of the
        /// DataFields that ViolationsForm requests.
        /// </summary>
        [DataField]
        [NiceName("Student")]
        public string StudentTitle { get; set; }

        /// <summary>
        /// The violations template loops over these attendance records and colours each one by
        /// comparing its xindex with parent.ViolatedRule.Count.
        /// </summary>
        [DataField]
        public List<Attendance.Full> ViolatedOn { get; set; }

        /// <summary>
        /// The violations template reads this rule's Title for the row text and its Count as the
        /// threshold for the red and green colouring.
        /// </summary>
        [DataField]
        public TruancyRule ViolatedRule { get; set; }

        /// <summary>
        /// The template shows this in parentheses after each attendance entry, and only when it is
        /// not empty.
        /// </summary>
        [DataField]
        public string ParentParentTitle { get; set; }

        /// <summary>
        /// Because the getter runs on every access, each read returns a fresh configuration.
        /// LayoutCommand must equal the LayoutCommand set in ViolationsForm, or the state cannot
        /// find its layout. The data method is looked up by its string name on TruancyRule.App, so
        /// a renamed method will no longer match.
        /// </summary>
        public StateConfiguration Violations
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "VIOLATIONS",
                    LayoutCommand = "VIOLATIONSFORM",
                    OperatingOnTypes = new List<Type> { typeof(TruancyRuleViolation) },
                    Method = MethodConfiguration.MethodInvoke(typeof(TruancyRule.App), "GetTruancyRuleViolationsForCurrentTerm"),
                    Mask = "Finding Truancy Violations, Please Wait..."
                };
            }
        }

        /// <summary>
        /// AdjustGridForm adds this to the grid toolbar after Edit. A row must be selected, and
        /// CausesDataChange marks the action as one that changes stored data.
        /// </summary>
        public ActionConfiguration Copy
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "COPY",
                    Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    OperatingOnTypes = new List<Type> { typeof(TruancyRule) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(TruancyRule.App), "Copy")
                };
            }
        }

        /// <summary>
        /// Appears as a button on each row of the violations list. A selection is required, so the
        /// button acts on one violation row.
        /// </summary>
        public ActionConfiguration CreatePunishmentAll
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CREATEPUNISHMENTALL",
                    Label = LabelConfiguration.TextAndIcon("Create Punishment", "tw-icon-save"),
                    OperatingOnTypes = new List<Type> { typeof(TruancyRuleViolation) },
                    Selection = SelectionConfiguration.IsRequired(),
                    CausesDataChange = true,
                    Mask = "Creating Punishment...",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                            {
                                // The lambda receives the row's values as a dictionary, not a
                                // typed object, so it builds an empty violation first.
                                TruancyRuleViolation record = new TruancyRuleViolation();
                                // Fills the new violation from the dictionary's keys. These come
                                // from the DataFields listed in ViolationsForm, including the
                                // chosen PunishmentTypeID.
                                record.ApplyDictionary(p);
                                // Whatever CreateFromViolation returns becomes the action's
                                // result.
                                return Punishment.App.CreateFromViolation(record);
                            })
                };
            }
        }

        public ActionConfiguration CreatePunishmentOnly
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CREATEPUNISHMENTONLY",
                    Label = LabelConfiguration.TextAndIcon("Create for ", "tw-icon-save"),
                    OperatingOnTypes = new List<Type> { typeof(TruancyRuleViolation) },
                    Selection = SelectionConfiguration.IsRequired(),
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                         {
                             return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                         })
                };
            }
        }

        /// <summary>
        /// Each row gets the DataFields listed here. StudentID also feeds ViewTruancies through its
        /// parameter map, and PunishmentTypeID is bound to the picklist in the row.
        /// </summary>
        public LayoutConfiguration ViolationsForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "VIOLATIONSFORM",
                    Label = LabelConfiguration.TextOnly("Unhandled Truancy Rule Violations"),
                    DataFields = new List<string> { "StudentID", "StudentTitle", "ViolatedOn", "ViolatedRule", "PunishmentTypeID", "ParentParentTitle" },
                    AutoScroll = true,
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new InlineListConfiguration
                        {
                            // Shown in place of rows when the state method returns none. In the
                            // template, an entry whose xindex is at most the rule's Count opens a
                            // red span, and any later entry opens a green one. With Count 3,
                            // xindex 3 is red and xindex 4 is green. Exactly one of the two
                            // if-blocks matches, so each entry opens one span, which the single
                            // closing tag ends. The &gt; and &lt; are escaped comparison
                            // operators. The row widths follow the flex ratios 5:1:3:2:1.
                            EmptyTemplate = "There are no truancy rule violations currently.",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                                    {
                                        FieldConfiguration.TemplateField
                                            (
                                                @"<div>
									<div><b>{{StudentTitle}}</b></div>
									<div>
										<div>Violated <u>{[values.ViolatedRule.Title]}</u> on:</div>
										<ul>
									{{#each ViolatedOn}}
											<li>
												{{#if xindex &gt; parent.ViolatedRule.Count}}<span style=""color: Green"">{{/if}}
												{{#if xindex &lt;= parent.ViolatedRule.Count}}<span style=""color: Red"">{{/if}}
												{{date AttendedOn ""m/d/Y""}} -{{#notEmpty ArrivalStatusTitle}}&nbsp;{{ArrivalStatusTitle}}{{/notEmpty}}&nbsp;{{#notEmpty DepartureStatusTitle}}{{DepartureStatusTitle}}{{/notEmpty}}
												{{#notEmpty ParentParentTitle}}&nbsp;({{ParentParentTitle}}){{/notEmpty}}
												</span>
											</li>
									{{/each}}
										</ul>
									</div>"
                                            ).Flex(5),
                                            FieldConfiguration.Button("ViewStudent").Flex(1),
                                            FieldConfiguration.PicklistNoFinder("PunishmentTypeID").Flex(3),
                                            FieldConfiguration.Button("CreatePunishmentAll").Flex(2),
                                            FieldConfiguration.Button("ViewTruancies").Flex(1)
                                    }
                                    ).WithLabelWidth(120)
                            }
                        }
                    }
                };
            }
        }

        
        
        /// <summary>
        /// Opens StudentView in its EDIT command, in a new window, for the selected row.
        /// </summary>
        public ViewLinkConfiguration ViewStudent
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(StudentView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequired(),
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.IconAndQtip("tw-icon-editperson", "View/Edit this Student")
                };
            }
        }

        /// <summary>
        /// Maps the row's StudentID to AttendeeID, so AttendanceView's TRUANCYFORATTENDEE command
        /// opens filtered to that student.
        /// </summary>
        public ViewLinkConfiguration ViewTruancies
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AttendanceView),
                    Command = "TRUANCYFORATTENDEE",
                    Selection = SelectionConfiguration.IsRequired(),
                    ParameterMapping = new ParameterMap("StudentID", "AttendeeID"),
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.IconAndQtip("tw-icon-edit-relation", "View All Truancies for this Student")
                };
            }
        }

        #region Grid

        /// <summary>
        /// Places the Copy action just after Edit in the grid's top toolbar. This assumes the base
        /// toolbar contains Edit.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAfter("Edit", ToolbarItemConfiguration.Action("Copy"));

            return layout;
        }

        /// <summary>
        /// Arranges the rule's fields in three rows of two. The getter shown never returns null, so
        /// EditFormFields takes this list rather than falling back to
        /// AdjustNewFormItems(NewFormFields).
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                // Each read builds a new list. EditFormFields can therefore add its tab to the
                // list without changing the new form.
                return new List<LayoutFieldConfiguration>
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("PunishmentTypeID")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Count"),
                        FieldConfiguration.Auto("Order")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("CountOn"),
                        FieldConfiguration.Auto("AutoCreatePunishment")
                    })
                };
            }
        }

        #endregion

        #region Resolving fields

        /// <summary>
        /// A derived field: the Alerts subview maps it to ParentSystemClassID, and the new and edit
        /// forms request it as extra data.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                // Takes the class id from a fresh TruancyRule, so the value does not depend on
                // which record is loaded.
                return new TruancyRule().GetSystemClassId();
            }
            // Any value that arrives for this field is discarded; the getter always recomputes it.
            set { }
        }

        #endregion

        //------------------------------------------------------------------
        [PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Truancy Rule")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Hidden]
		[Disabled]
		virtual public System.Guid TruancyRuleID { get; set; }

		//------------------------------------------------------------------
		[ForeignKey(typeof(PunishmentType), nameof(PunishmentType.Title), nameof(PunishmentTypeTitle), "Punishment Type")]
		[PicklistField(PicklistName = typeof(PunishmentType.PunishmentTypePickList), Mode = PicklistMode.NoFinder)]
		[IsRequired]
		[NiceName("Punishment Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		virtual public System.Guid PunishmentTypeID { get; set; }

		//------------------------------------------------------------------
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Punishment Type")]
		public string PunishmentTypeTitle { get; set; }

        //------------------------------------------------------------------
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		virtual public string Title { get; set; }

		//------------------------------------------------------------------
		[IsRequired]
		[NiceName("Count")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		virtual public System.Int32 Count { get; set; }

		//------------------------------------------------------------------
		[IsRequired]
		[NiceName("Importance")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		virtual public System.Int32 Order { get; set; }

		//------------------------------------------------------------------
		[IsRequired]
		[NiceName("Count On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("Any")]
		[TruancyRuleCountOnPickList]
		virtual public string CountOn { get; set; }

		//------------------------------------------------------------------
		[IsRequired]
		[NiceName("Auto Create Punishment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		virtual public System.Boolean AutoCreatePunishment { get; set; }

        #region Audit Fields

        //------------------------------------------------------------------
        [NewValue(NewValue.SpecialValue.Now)]
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeCurrentTime)]
        virtual public System.DateTime Created { get; set; }

        //------------------------------------------------------------------
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        virtual public System.Guid? CreatedBy { get; set; }

        //------------------------------------------------------------------
        [NewValue(NewValue.SpecialValue.Now)]
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeCurrentTime)]
        virtual public System.DateTime Modified { get; set; }

        //------------------------------------------------------------------
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        virtual public System.Guid? ModifiedBy { get; set; }
        #endregion

        #region State: ForPunishmentType

        /// <summary>
        /// Starts from the grid state as adjusted by RunAdjustment, then redirects it so the rules
        /// are loaded for one punishment type.
        /// </summary>
        public virtual StateConfiguration ForPunishmentType
		{
			get
			{
				// RunAdjustment is used before changing anything, so the commands below are set on
				// the adjusted configuration.
				StateConfiguration stateConfiguration = base.RunAdjustment(Grid);
				stateConfiguration.Command = "FORPUNISHMENTTYPE";
				stateConfiguration.LayoutCommand = "FORPUNISHMENTTYPEFORM";
				// Like the other invokes here, this resolves GetByPunishmentTypeID on
				// TruancyRule.App by its name.
				stateConfiguration.Method = MethodConfiguration.MethodInvoke(typeof(TruancyRule.App), "GetByPunishmentTypeID");
				// Names the property used to match rows against the punishment type this state
				// operates on.
				stateConfiguration.OperatingOnTypeMatchPropertyName = "PunishmentTypeID";

				return stateConfiguration;
			}
		}
		#endregion
		#region LayoutForm: ForPunishmentType

		/// <summary>
		/// Rebuilds the grid form for use inside a punishment type. It routes new, edit and delete
		/// through the ForPunishmentType states and hides the punishment type column.
		/// </summary>
		public virtual LayoutConfiguration ForPunishmentTypeForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(GridForm);

				// set the layout command
				layoutConfiguration.LayoutCommand = "FORPUNISHMENTTYPEFORM";

				// Apply adjustments by type (grid) and propertyname within the items
				layoutConfiguration.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					// ChangeBy calls this only for items that are GridConfiguration, so the cast
					// cannot yield null here.
					GridConfiguration grid = a as GridConfiguration;
					// Drops the punishment type column from this grid; the state loads rules by
					// PunishmentTypeID.
					grid.ColumnSetup.RemoveBy("PunishmentTypeTitle");
					// Sends the context menu's Delete entry to DeleteForPunishmentType and
					// retitles it "Remove", matching that action's label.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = "DeleteForPunishmentType";
						x.Title = "Remove";
						return x;
					});
					// Double-clicking a row opens the punishment-type edit state, not the plain
					// Edit state.
					grid.DoubleClickPropertyName = "EditForPunishmentType";
					// The new entry goes directly after the existing Edit entry. The retitle below
					// matches only PropertyName "Edit", so it leaves this new entry unchanged.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPunishmentType", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					// The returned grid replaces the matched item in Items.
					return grid;
				});

				// Apply adjustments by propertyname within an array (topToolbar)
				layoutConfiguration.TopToolbar.ChangePropertyName("New", "NewForPunishmentType");
				// A default sort is applied only when the base layout has none, so an existing
				// InitialSort is kept.
				if(layoutConfiguration.InitialSort == null) AdjustGridSort(layoutConfiguration);
				// The toolbar's Delete is rerouted the same way as the context menu's, so both
				// lead to the same action.
				layoutConfiguration.TopToolbar.ChangePropertyName("Delete", "DeleteForPunishmentType");

				// Adjust the label.
				layoutConfiguration.Label = LabelConfiguration.TextOnly("Truancy Rules");

				// remove treeview button
				if (layoutConfiguration.BottomToolbar != null) layoutConfiguration.BottomToolbar.RemoveBy("Tree");

				// change the focus property
				layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);

				// The focus field is chosen last, after all item changes, so it reflects the final
				// set of items.
				return layoutConfiguration;
			}
		}

		#endregion
		#region TemplateField: NewForPunishmentType

		/// <summary>
		/// Uses the {{#with __view}} block to show the Title of the punishment type the form is
		/// opened from.
		/// </summary>
		[TemplateField]
		public string NewForPunishmentTypeTemplate
		{
			get { return "<div class='tw-info-header'>Add Truancy Rule to Punishment Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
		}
		#endregion
		#region State: NewForPunishmentType

		/// <summary>
		/// Reuses the base New state under new command names. The label text is null, so the button
		/// shows only its icon.
		/// </summary>
		public virtual StateConfiguration NewForPunishmentType
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(New);
				stateConfiguration.Command = "NEWFORPUNISHMENTTYPE";
				stateConfiguration.LayoutCommand = "NEWFORPUNISHMENTTYPEFORM";
				stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return stateConfiguration;
			}
		}
		#endregion
		#region LayoutForm: NewForPunishmentType

		/// <summary>
		/// Adapts the new form for adding a rule from inside a punishment type.
		/// </summary>
		public virtual LayoutConfiguration NewForPunishmentTypeForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(NewForm);

				ParameterMap part = new ParameterMap("TruancyRuleTitle", "TruancyRuleTitle");

				layoutConfiguration.LayoutCommand = "NEWFORPUNISHMENTTYPEFORM";

				// remove the punishment type picklist
				layoutConfiguration.Items.RemoveBy("PunishmentTypeID");

				// This sets Text on the Label object the base form already has; it does not create
				// a new label.
				layoutConfiguration.Label.Text = "Add Truancy Rule to Punishment Type";

				// Inserting at index 0 puts the header template above every other item.
				layoutConfiguration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPunishmentTypeTemplate"));

				// Wraps the TruancyRuleID field in a labelled fieldset. Any item whose
				// PropertyName is TruancyRuleID is the one replaced.
				layoutConfiguration.Items.ReplaceBy(x => x.PropertyName == "TruancyRuleID", new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Truancy Rule or create a new one..."),
					Layout = FieldSetLayout.Fit,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("TruancyRuleID").WithSize(SizeConfiguration.Anchor95)
					}
				});

				// Renames the save button and makes Enter trigger it under its new name; the order
				// matters because SetEnter uses the new name.
				layoutConfiguration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layoutConfiguration.TopToolbar.SetEnter("SaveNewAndNew");

				// Runs after the insert and replace, so the focus field reflects the final list of
				// items.
				layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}

		#endregion
		#region State: EditForPunishmentType

		/// <summary>
		/// The edit state for use inside a punishment type. ForPunishmentTypeForm routes
		/// double-click and the added context menu entry here.
		/// </summary>
		public virtual StateConfiguration EditForPunishmentType
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(Edit);
				stateConfiguration.Command = "EDITFORPUNISHMENTTYPE";
				stateConfiguration.LayoutCommand = "EDITFORPUNISHMENTTYPEFORM";
				stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return stateConfiguration;
			}
		}
		#endregion
		#region LayoutForm: EditForPunishmentType

		/// <summary>
		/// The edit form inside a punishment type, without the punishment type picklist.
		/// </summary>
		public virtual LayoutConfiguration EditForPunishmentTypeForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(EditForm);

				// Edit command uses layout command
				layoutConfiguration.LayoutCommand = "EDITFORPUNISHMENTTYPEFORM";
                // Removes the PunishmentTypeID picklist from the edit form, as the new form for
                // this context also does.
                layoutConfiguration.Items.RemoveBy("PunishmentTypeID");

                // Marks the first focusable field within the items. The other forms instead assign
                // FocusPropertyName.
                MarkFirstFocusField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}

		#endregion
		#region ActionConfiguration: DeleteForPunishmentType

		/// <summary>
		/// A copy of the base Delete action under its own command. Its "Remove" label matches the
		/// context menu title set in ForPunishmentTypeForm.
		/// </summary>
		public virtual ActionConfiguration DeleteForPunishmentType
		{
			get
			{
				ActionConfiguration actionConfiguration = base.RunAdjustment(this.Delete);
				actionConfiguration.Command = "DELETEFORPUNISHMENTTYPE";
				actionConfiguration.Label.Text = "Remove";
				return actionConfiguration;
			}
		}
		#endregion

		//------------------------------------------------------------------
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns
		{
			get
			{
			    // TruancyRuleID and PunishmentTypeID are added without a width, unlike the other
			    // columns.
			    FastColumnList fcl = new FastColumnList();
                fcl.Add("Title", 240);
				fcl.Add("TruancyRuleID");
                fcl.Add("PunishmentTypeTitle", 120);
                fcl.Add("PunishmentTypeID");
                fcl.Add("Count", 120);
                fcl.Add("Order", 120);
                fcl.Add("CountOn", 120);
                fcl.Add("AutoCreatePunishment", 180);
                return fcl;
            }
		}
		//------------------------------------------------------------------
		public override string GridLabelText
		{
			get
			{
                return "Truancy Rules";
			}
		}
        //------------------------------------------------------------------
        public override SortBy GridInitialSort
        {
            // Sorts the grid by Order ascending; Order is labelled "Importance" in the UI.
            get { return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending }; }
        }
        //------------------------------------------------------------------
        public override string EditFormTitle
		{
			get
			{
				// {{Title}} is filled from the record being edited.
				return "Edit Truancy Rule: {{Title}}";
			}
		}
		//------------------------------------------------------------------
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
                // OverrideNewFormItems is tried first; AdjustNewFormItems(NewFormFields) is used
                // only if it returns null.
                var all = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Adds a tab below the fields with the rule's alerts, its attendance statuses and
                // the modifiable tab. The alerts subview is linked by mapping TruancyRuleID to
                // ParentID and SystemClassID to ParentSystemClassID.
                all.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit
						(
							"Alerts",
							typeof(AlertView),
							"FORPARENT"
						).WithMap("TruancyRuleID", "ParentID", "SystemClassID", "ParentSystemClassID"),

						SubviewConfiguration.SimpleAsFit
						(
							"Attendance Statuses in this Truancy Rule",
							typeof(TruancyRuleJoinAttendanceStatusView),
							"FORTRUANCYRULE"
						),

						GetModifiableTab("TruancyRuleID")
					}
				});

                // Returns the field list with the tab appended as its last item.
                return all;
			}
		}


		//------------------------------------------------------------------
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields, so the edit form requests everything
				// the new form does.
				string[] returnArray = NewFormAdditionalDataFields;

				List<String> newFields = returnArray.ToList();

				// Each Contains check stops a field from being added twice. With the three
				// new-form fields, the result has eight entries: the original three, then the four
				// audit fields and PunishmentTypeTitle, in that order.
				if (!newFields.Contains("Created")) { newFields.Add("Created"); }
				if (!newFields.Contains("CreatedBy")) { newFields.Add("CreatedBy"); }
				if (!newFields.Contains("Modified")) { newFields.Add("Modified"); }
				if (!newFields.Contains("ModifiedBy")) { newFields.Add("ModifiedBy"); }
				if (!newFields.Contains("PunishmentTypeTitle")) { newFields.Add("PunishmentTypeTitle"); }

				// Converts back to an array, because the property's type is string[].
				returnArray = newFields.ToArray();

				return returnArray;
			}
		}

		#region NewForm Fields

		public override string NewFormTitle
		{
			get
			{
				return "Add Truancy Rule";
			}
		}

		/// <summary>
		/// EditFormFields does not use this list, because OverrideNewFormItems returns a value.
		/// Both list the same six fields.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("PunishmentTypeID"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Count"),
					FieldConfiguration.Auto("Order"),
					FieldConfiguration.Auto("CountOn"),
					FieldConfiguration.Auto("AutoCreatePunishment")
				};
			}
		}
		/// <summary>
		/// Sends the key, ParentView and the derived SystemClassID with the new form's data.
		/// EditFormAdditionalDataFields builds on this list.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]
				{
					"TruancyRuleID",
					"ParentView",
					"SystemClassID"
				};
			}
		}

		#endregion
	}
}
