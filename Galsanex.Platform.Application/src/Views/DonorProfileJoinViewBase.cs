/*
 * Defines the CRUD view for a join record that ties a donor profile to a parent of any system
 * class, identified by ParentID plus ParentSystemClassID. It sets the join's fields, grid columns
 * and new/edit forms. It then derives three scoped families of state, form, new, delete and link
 * configurations: by application role type, by donor profile and by parent. Each family takes the
 * base Grid, GridForm, New, NewForm, Edit or Delete, changes its commands and layout commands, and
 * removes whatever the scope already fixes. Rows carry EditorViewType, MapParentIDToOnEdit and
 * EditParentCommand, so that EditParentDynamic can open the right editor for each row's parent. A
 * nested ParentFinderView, together with SaveParentFinderNew, creates joins from a chosen or newly
 * created parent.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection; //	Provides type information and dynamic programming capabilities.

using Galsanex.Common.Lib;             //	Provides common Galsanex types and interfaces.
using Galsanex.Common.Lib.Linq;        //	Plays with Expressions and other cool stuff.
using Galsanex.Common.Lib.Application; //	Provides interfaces for Views and Controllers as well as the Galsanex Xml-Object Layer (XOL).
using Galsanex.Common.Lib.Validation;
using Data = Galsanex.Platform.Application.Data;	//	Provides access to the Context.

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public partial class DonorProfileJoinView
		: Galsanex.Common.Admin.Views.CrudViewBaseSimple<DonorProfileJoin, DonorProfileJoin.Full, DonorProfileJoin.App, Galsanex.Platform.Application.Data.tw_DonorProfileJoin, System.Guid>
	{
		/// <summary>
		/// The three Donated* columns go through the money template helper, and ChangeForParentForm
		/// inserts them into a parent's grid. CanSolicit shows No in red markup.
		/// </summary>
		[DataField]
		[NiceName("Donated YTD")]
		[Sortable]
		[TemplateColumnDisplay(TemplateText = "{{money DonatedYearToDate}}")]
		public decimal? DonatedYearToDate { get; set; }
		[DataField]
		[NiceName("Donated Last Year")]
		[Sortable]
		[TemplateColumnDisplay(TemplateText = "{{money DonatedLastYear}}")]
		public decimal? DonatedLastYear { get; set; }
		[DataField]
		[NiceName("Donated Prev. 3 Yrs")]
		[Sortable]
		[TemplateColumnDisplay(TemplateText = "{{money DonatedPreviousThreeYears}}")]
		public decimal? DonatedPreviousThreeYears { get; set; }
		[DataField]
		[NiceName("Can Solicit")]
		[Sortable]
		[BoolDisplay("Yes", "<span style='color: red'>No<span>", "unknown")]
		public bool CanSolicit { get; set; }

		/// <summary>
		/// Loads rows with GetByDonorProfileID and requires a selection, picking the first row
		/// automatically.
		/// </summary>
		public StateConfiguration QuickView
		{
			get
			{
				return new StateConfiguration
				{
					Command = "QUICKVIEW",
					LayoutCommand = "QUICKVIEWFORM",
					Label = LabelConfiguration.TextAndIcon("Quick View Donors", "tw-icon-quick-view"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Method = MethodConfiguration.MethodInvoke(typeof(DonorProfileJoin.App), "GetByDonorProfileID")
				};
			}
		}
		/// <summary>
		/// QuickViewForm builds a new FormConfiguration on every read, so the changes made here
		/// never leak into the plain quick view form.
		/// </summary>
		public LayoutConfiguration QuickViewEmbedForm
		{
			get
			{
				LayoutConfiguration config = this.QuickViewForm;

				config.LayoutCommand = "QUICKVIEWEMBEDFORM";
				// Sorting Default in descending order puts the row whose Default is true ahead of
				// the others.
				config.InitialSort = new SortBy { PropertyName = "Default", Direction = SortDirection.Descending };
				config.TopToolbar = null;
				config.Label = null;
				config.DataFields = new System.Collections.Generic.List<string> { "ParentTitle", "ParentSystemClassTitle", "Default" };
				// This replaces QuickViewForm's items outright, so the embedded PersonView subview
				// is dropped and each row becomes one template line. The row with Default set is
				// shown in bold and marked as the default donor.
				config.Items = new System.Collections.Generic.List<LayoutFieldConfiguration> {
					new InlineListConfiguration
					{
						EmptyTemplate = "The Donor Profile has no Donors tied to it.",
						Items = new System.Collections.Generic.List<LayoutFieldConfiguration> {
							FieldConfiguration.TemplateField(@"{{#unless Default}}{{ParentTitle}}{{/unless}}
                                                                {{#if Default}}<b>{{ParentTitle}} (Default Donor)</b>{{/if}}")
						}
					}
				};

				return config;
			}
		}
		/// <summary>
		/// Each row renders PersonView in its QUICKVIEWFOREMBED command. The row's ParentID is
		/// paired with PersonView's PersonID parameter.
		/// </summary>
		public LayoutConfiguration QuickViewForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "QUICKVIEWFORM",
					DataFields = new System.Collections.Generic.List<string> { "ParentID" },
					Label = LabelConfiguration.TextOnly("Donor Profile Donors"),
					TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration> {
						new InlineListConfiguration
						{
							EmptyTemplate = "The donor profile has no Donors.",
							Items = new System.Collections.Generic.List<LayoutFieldConfiguration> {
								SubviewConfiguration.Simple("", typeof(PersonView), "QUICKVIEWFOREMBED").WithMap(new ParameterMap("ParentID", "PersonID"))
							}
						}
					}
				};
			}
		}

		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> AdjustGridColumns(System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> Columns)
		{
			// AddTo appends the CanSolicit column, 60 wide, after every column the base produced.
			return Columns.AddTo(GridColumnConfiguration.Simple("CanSolicit", width: 60, title: "Can Solicit"));
		}

		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
            // Relabels the existing Edit toolbar item as "Edit Bridge" with a wrench icon.
            layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
			GridConfiguration grid = layout.Items.GetFirstGrid();

			// Column titles are changed only when the layout actually contains a grid, so a layout
			// without one passes through with just the toolbar change.
			if (grid != null)
			{
				grid.ColumnSetup.ChangeTitle("ParentTitle", "Donor Profile Member");
				grid.ColumnSetup.ChangeTitle("ParentSystemClassTitle", "Member Type");
			}

			return layout;
		}

		/// <summary>
		/// Adds the three giving totals to a parent's form. The data fields make the values come
		/// back with each row, and the columns display them.
		/// </summary>
		public LayoutConfiguration ChangeForParentForm(LayoutConfiguration form)
		{
			form.DataFields.Add("DonatedPreviousThreeYears");
			form.DataFields.Add("DonatedLastYear");
			form.DataFields.Add("DonatedYearToDate");

			GridConfiguration grid = form.Items.GetFirstGrid();

			// The three inserts all use index 3, so each one pushes the previous insert right. The
			// final order at positions 3, 4 and 5 is DonatedYearToDate, DonatedLastYear,
			// DonatedPreviousThreeYears.
			grid.ColumnSetup.InsertAt(3, GridColumnConfiguration.Simple("DonatedPreviousThreeYears", width: 120));
			grid.ColumnSetup.InsertAt(3, GridColumnConfiguration.Simple("DonatedLastYear", width: 120));
			grid.ColumnSetup.InsertAt(3, GridColumnConfiguration.Simple("DonatedYearToDate", width: 120));

			return form;
		}

		public StateConfiguration ChangeEditParentDynamic(StateConfiguration state)
		{
			state.Label = LabelConfiguration.TextAndIcon("Edit Donor", "tw-icon-edit");

			return state;
		}

		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[NiceName("Item Title")]
		public string ParentTitle { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Item Type")]
		public string ParentSystemClassTitle { get; set; }

		/// <summary>
		/// Looks up the editor view for the row's parent. It reads ParentSystemClassID from the
		/// transform object rather than from the property. The setter is empty, so the value is
		/// always recomputed.
		/// </summary>
		[DataField]
		public Type EditorViewType
		{
			get
			{
				return TraitHelper.GetEditorViewType(this.GetFromTransformObject<int?>("ParentSystemClassID"));
			}
			set { }
		}

		/// <summary>
		/// EditParentDynamic reads this property's name through GetCommandFromPropertyName, so
		/// every dynamic parent edit opens with the EDIT command.
		/// </summary>
		[DataField]
		public string EditParentCommand
		{
			get
			{
				return "EDIT";
			}
		}

		/// <summary>
		/// Returns the name of the parent type's first primary key, found by creating an instance
		/// of the type behind the row's ParentSystemClassID. It is null when the class ID is
		/// missing, the type is unknown, the instance is not an IGalsanexLinqObject, or it has no
		/// key names.
		/// </summary>
		[DataField]
		public string MapParentIDToOnEdit
		{
			get
			{
				int? parentSystemClassID = this.GetFromTransformObject<int?>("ParentSystemClassID");

				if (parentSystemClassID.HasValue)
				{
					Type type = SystemClass.App.GetType(parentSystemClassID.Value);
					if (type != null)
					{
						// Activator.CreateInstance needs a public parameterless constructor on the
						// parent type, or it throws. The instance exists only to read its key
						// names.
						IGalsanexLinqObject linqObject = Activator.CreateInstance(type) as IGalsanexLinqObject;

						if (linqObject != null)
						{
							string[] names = linqObject.PrimaryKeyNames;
							// Only the first key name is used. For a parent type whose keys are {
							// "PersonID" }, the result is "PersonID".
							if (names.Length > 0) return names[0];
						}
					}
				}
				return null;
			}
			set { }
		}

		/// <summary>
		/// UniqueIdentifier corresponding to the primary key of this DonorProfileJoin.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.UniqueIdentifier)]
		[IsRequired]
		[NiceName("Donor Profile Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid DonorProfileJoinID { get; set; }


		/// <summary>
		///	The ID corresponding to the DonorProfile of this DonorProfileJoin.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonorProfile.DonorProfilePickList), Mode = PicklistMode.Selectable)]
		[ForeignKey(typeof(DonorProfile), "CalculatedGivingName", "DonorProfileTitle", "Donor Profile")]
		[IsRequired]
		[NiceName("Donor Profile")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid DonorProfileID { get; set; }
		/// <summary>
		///	The title of the DonorProfile of this DonorProfileJoin.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Donor Profile")]
		public string DonorProfileTitle { get; set; }


		/// <summary>
		///	The ID corresponding to the Parent of this DonorProfileJoin.
		/// </summary>
		/// <remarks>
		///	<para>
		///	We do not include a Foreign Key attribute here because the corresponding
		///	foreign key is determined dynamically.
		///	</para>
		/// </remarks>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[UniqueValue(UniqueOnPropertyName = "DonorProfileID")]
		public virtual System.Guid ParentID { get; set; }


		/// <summary>
		///	The ID corresponding to the type of Parent of this DonorProfileJoin.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Selectable)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int ParentSystemClassID { get; set; }


		/// <summary>
		///	The ID corresponding to the ApplicationRoleType of this DonorProfileJoin.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonorApplicationRoleTypePicklist), Mode = PicklistMode.Selectable)]
		[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
		[IsRequired]
		[NiceName("Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid ApplicationRoleTypeID { get; set; }
		/// <summary>
		///	The title of the ApplicationRoleType of this DonorProfileJoin.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Application Role Type")]
		public string ApplicationRoleTypeTitle { get; set; }


		/// <summary>
		/// Repeated here with the same attributes as in NiceView, so both views describe the field
		/// the same way. New joins default to true.
		/// </summary>
		[NiceName("Receive Communication")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool ReceiveCommunication { get; set; }


		/// <summary>
		/// Defaults to false on new joins. QuickViewEmbedForm sorts and bolds rows on this flag.
		/// </summary>
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool Default { get; set; }


		/// <summary>
		///	DateTime corresponding to the date this DonorProfileJoin was created.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.TimestampLocal)]
		public virtual System.DateTime Created { get; set; }
		/// <summary>
		///	UniqueIdentifier corresponding to the user who created this DonorProfileJoin.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
		/// <summary>
		///	DateTime corresponding to the date this DonorProfileJoin was last modified.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.TimestampLocal)]
		public virtual System.DateTime Modified { get; set; }
		/// <summary>
		///	UniqueIdentifier corresponding to the user who last modified this DonorProfileJoin.
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }



		/// <summary>
		/// Starts a new list that holds DonorProfileJoin and adds whatever TraitHelper reports for
		/// the type. It then replaces the state's OperatingOnTypes outright, so any types the
		/// incoming state already had are dropped. A null result from TraitHelper simply adds
		/// nothing.
		/// </summary>
		public StateConfiguration ChangeForDonorProfile(StateConfiguration state)
		{
			System.Collections.Generic.List<Type> operatingOnTypes = new System.Collections.Generic.List<Type> { typeof(DonorProfileJoin) };
			System.Collections.Generic.List<Type> moreTypes = TraitHelper.GetOperatingOnTypesFor<DonorProfileJoin>();

			if (moreTypes != null)
			{
				foreach (Type item in moreTypes)
					operatingOnTypes.AddTo(item);
			}

			state.OperatingOnTypes = operatingOnTypes;

			return state;
		}
		/// <summary>
		/// Puts ParentFinder first in the toolbar and removes New. It then renames the
		/// EditForDonorProfileForm item so that it triggers EditParentDynamic.
		/// </summary>
		public LayoutConfiguration ChangeForDonorProfileForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForDonorProfileForm", "EditParentDynamic");

			return layout;
		}

		/// <summary>
		/// A finder that lists candidate parents for a donor profile. OnSelect turns the chosen
		/// parent into a new join row.
		/// </summary>
		public class ParentFinderView
			: ParentFinderView<DonorProfileJoin, DonorProfile>
		{
			public override ValidationResultCollection OnSelect(System.Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
			{
				// New(Parameters) builds the join from the incoming parameters, then the parent
				// fields and DonorProfileID are set explicitly. Update returns the validation
				// result to the caller.
				DonorProfileJoin join = DonorProfileJoin.App.New(Parameters);

				join.ParentID = ParentID;
				join.ParentSystemClassID = ParentSystemClassID;
				// If PrimaryKeyID is absent, the join is sent to Update with Guid.Empty as its
				// DonorProfileID.
				join.DonorProfileID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);

				return DonorProfileJoin.App.Update(join);
			}

			/// <summary>
			/// Every read returns a new one-element list, so callers that change it do not affect
			/// later reads.
			/// </summary>
			public override System.Collections.Generic.List<Type> OperatingOnTypes
			{
				get
				{
					System.Collections.Generic.List<Type> operatingOnTypes = new System.Collections.Generic.List<Type> { typeof(DonorProfileJoin) };

					return operatingOnTypes;
				}
			}

			public class CreateByPickList
				: CreateByPickListBase
			{
				public override Type TargetType
				{
					get { return typeof(DonorProfileJoin); }
				}
			}
		}

		/// <summary>
		/// The view to open comes from each row's ViewName property. When the opened window
		/// returns, all of its parameters ("*") are passed to the SaveParentFinderNew action.
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew
		{
			get
			{
				return new ViewLinkConfiguration
				{
					Command = "NEW",
					GetViewNameFromPropertyName = "ViewName",
					Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration
					{
						ActionPropertyName = "SaveParentFinderNew",
						ReturnParameters = new System.Collections.Generic.List<string> { "*" }
					})
				};
			}
		}
		public ActionConfiguration SaveParentFinderNew
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// Accepts either spelling of the class ID key and tries SystemClassID
						// first. For example, a payload with only "SystemClassId" = 5 still gives
						// sysId 5.
						int? sysId = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
						Guid? primaryKey = p.GetValueOr<Guid?>("PrimaryKeyID", null);

						// When either value is missing, the action reports success without
						// creating a join, so a window that returns without a saved record
						// produces no row and no error.
						if (sysId.HasValue == false) return ValidationResult.Successful;
						if (primaryKey.HasValue == false) return ValidationResult.Successful;

						DonorProfileJoin item = DonorProfileJoin.App.New(p);

						// The newly created record's key becomes the join's parent, and its class
						// ID becomes ParentSystemClassID.
						item.ParentID = primaryKey.Value;
						item.ParentSystemClassID = sysId.Value;

						return DonorProfileJoin.App.Update(item);
					})
				};
			}
		}

        /// <summary>
        /// Opens ParentFinderView in a window with the FIND command. The parameter map pairs
        /// DonorProfileID with ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("DonorProfileID", "ParentID")
                };
            }
        }

        	/// <summary>
        	/// The application-role-type scope. It reuses the adjusted Grid, loads rows through
        	/// GetByApplicationRoleTypeID and matches on ApplicationRoleTypeID.
        	/// </summary>
        	public virtual StateConfiguration ForApplicationRoleType
		{
			get
			{
				StateConfiguration config = RunAdjustment(Grid);

				config.Command = "FORAPPLICATIONROLETYPE";
				config.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(DonorProfileJoin.App), "GetByApplicationRoleTypeID");
				config.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
				System.Collections.Generic.List<System.Type> operatingOnTypes = config.OperatingOnTypes ?? new System.Collections.Generic.List<System.Type>();
				// The Contains check keeps ApplicationRoleType from being added twice.
				if (!operatingOnTypes.Contains(typeof(ApplicationRoleType)))
					operatingOnTypes.Add(typeof(ApplicationRoleType));

				return config;
			}
		}
		public virtual LayoutConfiguration ForApplicationRoleTypeForm
		{
			get
			{
				LayoutConfiguration form = RunAdjustment(GridForm);

				form.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				// Every grid item is reworked: the role type title column goes, since all rows
				// share that role type. Delete in the context menu becomes
				// DeleteForApplicationRoleType, titled Remove, and a double-click opens the row's
				// parent through EditParentDynamic.
				form.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						GridConfiguration grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForApplicationRoleType"; x.Title = "Remove"; return x; });
						grid.DoubleClickPropertyName = "EditParentDynamic";
						return grid;
					}
				);
				// A sort is applied only when the adjusted form does not already have an initial
				// sort.
				if (form.InitialSort == null) AdjustGridSort(form);
				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
				form.Label = LabelConfiguration.TextOnly("Donor Profile Joins");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				// Focus goes to whatever field FirstFocusableField picks from the final item list,
				// so it runs after all the item changes above.
				form.FocusPropertyName = FirstFocusableField(form.Items);

				return form;
			}
		}
		[TemplateField]
		public string NewForApplicationRoleTypeTemplate
		{
			get
			{
				// The header shows the Title of the current view object, exposed to the template
				// as __view.
				return "<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		public virtual StateConfiguration NewForApplicationRoleType
		{
			get
			{
				StateConfiguration config = RunAdjustment(this.New);

				config.Command = "NEWFORAPPLICATIONROLETYPE";
				config.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return config;
			}
		}
		public virtual LayoutConfiguration NewForApplicationRoleTypeForm
		{
			get
			{
				LayoutConfiguration form = RunAdjustment(NewForm);

				form.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
				// ApplicationRoleTypeID is removed because the scope already fixes it. The label
				// uses two placeholders, {0} and {1}, and the template header is put at the very
				// top.
				form.Items.RemoveBy("ApplicationRoleTypeID");
				form.Label.Text = "Add {0} to {1}";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
				form.Items.ReplaceBy(
					x => x.PropertyName == "DonorProfileJoinID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donor Profile Join or create a new one..."),
						Layout = FieldSetLayout.Vertical,
						Items = new System.Collections.Generic.List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto("DonorProfileJoinID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);

				// The continue-style save is renamed to SaveNewAndNew, and Enter is bound to it,
				// so pressing Enter saves and opens a fresh new form.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");

				form.FocusPropertyName = FirstFocusableField(form.Items);

				return form;
			}
		}
		public virtual ActionConfiguration DeleteForApplicationRoleType
		{
			get
			{
				// Built from this.Delete, so it keeps the "Removing..." mask that the Delete
				// override adds and only changes the command and label text.
				ActionConfiguration config = RunAdjustment(this.Delete);

				config.Command = "DELETEFORAPPLICATIONROLETYPE";
				config.Label.Text = "Remove";

				return config;
			}
		}
		public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(ApplicationRoleTypeView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Application Role Type", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}
		public virtual ViewLinkConfiguration NewApplicationRoleTypeForApplicationRoleType
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(ApplicationRoleTypeView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Application Role Type", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new System.Collections.Generic.List<string> { "*" }
				};
			}
		}


		/// <summary>
		/// The donor-profile scope follows the same pattern as the role type scope: rows come from
		/// GetByDonorProfileID and are matched on DonorProfileID, and DonorProfile is added to the
		/// operating types once.
		/// </summary>
		public virtual StateConfiguration ForDonorProfile
		{
			get
			{
				StateConfiguration config = RunAdjustment(Grid);

				config.Command = "FORDONORPROFILE";
				config.LayoutCommand = "FORDONORPROFILEFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(DonorProfileJoin.App), "GetByDonorProfileID");
				config.OperatingOnTypeMatchPropertyName = "DonorProfileID";
				System.Collections.Generic.List<System.Type> operatingOnTypes = config.OperatingOnTypes ?? new System.Collections.Generic.List<System.Type>();
				if (!operatingOnTypes.Contains(typeof(DonorProfile)))
					operatingOnTypes.Add(typeof(DonorProfile));

				return config;
			}
		}
		public virtual LayoutConfiguration ForDonorProfileForm
		{
			get
			{
				LayoutConfiguration form = RunAdjustment(GridForm);

				form.LayoutCommand = "FORDONORPROFILEFORM";
				// The DonorProfileTitle column is removed because every row belongs to the same
				// profile. Delete becomes DeleteForDonorProfile, and a double-click opens the
				// row's parent editor.
				form.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						GridConfiguration grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("DonorProfileTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForDonorProfile"; x.Title = "Remove"; return x; });
						grid.DoubleClickPropertyName = "EditParentDynamic";
						return grid;
					}
				);
				if (form.InitialSort == null) AdjustGridSort(form);
				// EditForDonorProfileForm goes in just before Edit. ChangeForDonorProfileForm
				// later renames this item to EditParentDynamic.
				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForDonorProfileForm"));
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForDonorProfile");
				form.Label = LabelConfiguration.TextOnly("Using this Donor Profile");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);

				return form;
			}
		}
		[TemplateField]
		public string NewForDonorProfileTemplate
		{
			get
			{
				// The header shows the CalculatedGivingName of the current view object, which here
				// is the donor profile.
				return "<div class='tw-info-header'> <b>{{#with __view}}{{CalculatedGivingName}}{{/with}}</b></div>";
			}
		}
		public virtual StateConfiguration NewForDonorProfile
		{
			get
			{
				StateConfiguration config = RunAdjustment(this.New);

				config.Command = "NEWFORDONORPROFILE";
				config.LayoutCommand = "NEWFORDONORPROFILEFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return config;
			}
		}
		public virtual LayoutConfiguration NewForDonorProfileForm
		{
			get
			{
				LayoutConfiguration form = RunAdjustment(NewForm);

				form.LayoutCommand = "NEWFORDONORPROFILEFORM";
				// DonorProfileID is removed because the scope already supplies the profile. The
				// focus is then recomputed over the remaining items.
				form.Items.RemoveBy("DonorProfileID");
				form.Label.Text = "Add {0} to {1}";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonorProfileTemplate"));
				form.Items.ReplaceBy(
					x => x.PropertyName == "DonorProfileJoinID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donor Profile Join or create a new one..."),
						Layout = FieldSetLayout.Vertical,
						Items = new System.Collections.Generic.List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto("DonorProfileJoinID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);

				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");

				form.FocusPropertyName = FirstFocusableField(form.Items);

				return form;
			}
		}
		public virtual ActionConfiguration DeleteForDonorProfile
		{
			get
			{
				ActionConfiguration config = RunAdjustment(this.Delete);

				config.Command = "DELETEFORDONORPROFILE";
				config.Label.Text = "Remove";

				return config;
			}
		}
		/// <summary>
		/// Opens DonorProfileView with the EDIT command in a window. It needs a selected row and is
		/// enabled only when one exists.
		/// </summary>
		public virtual ViewLinkConfiguration EditForDonorProfileForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(DonorProfileView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Donor Profile", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}
		/// <summary>
		/// IgnoreParameters with "*" drops every incoming parameter, so the new profile form opens
		/// without values carried over from the grid.
		/// </summary>
		public virtual ViewLinkConfiguration NewDonorProfileForDonorProfile
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(DonorProfileView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Donor Profile", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new System.Collections.Generic.List<string> { "*" }
				};
			}
		}


		/// <summary>
		/// The parent scope starts from Grid as returned and loads rows through GetByParentID.
		/// Unlike the other two scopes, it sets no match property.
		/// </summary>
		public virtual StateConfiguration ForParent
		{
			get
			{
				StateConfiguration config = Grid;

				config.Command = "FORPARENT";
				config.LayoutCommand = "FORPARENTFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(DonorProfileJoin.App), "GetByParentID");

				return config;
			}
		}
		public virtual LayoutConfiguration ForParentForm
		{
			get
			{
				LayoutConfiguration form = GridForm;

				form.LayoutCommand = "FORPARENTFORM";
				// ParentID, ParentTitle and ParentSystemClassTitle columns are removed because the
				// parent is fixed. A double-click goes to EditDonorProfile, and the context menu's
				// Edit is retitled as editing the relationship.
				form.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						GridConfiguration grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("ParentID");
						grid.ColumnSetup.RemoveBy("ParentTitle");
						grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
						grid.DoubleClickPropertyName = "EditDonorProfile";
						// The new menu entry is inserted after Edit while Edit still has that
						// name; the retitle below changes only Title, so the order here only
						// affects where the entry lands.
						grid.ContextMenu.InsertAfter(
							x => x.PropertyName == "Edit",
							new ContextMenuConfiguration
							{
								PropertyName = "EditDonorProfile",
								Title = "Edit Donor Profile"
							}
						);
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
						{
							x.Title = "Edit Relationship to Donor Profile";
							return x;
						});

						return grid;
					}
				);
				AdjustGridSort(form);
				// DataFields is changed in place, so removing the parent fields here stops them
				// being requested for each row.
				System.Collections.Generic.List<string> fieldNames = form.DataFields;
				fieldNames.Remove("ParentID");
				fieldNames.Remove("ParentTitle");
				fieldNames.Remove("ParentSystemClassTitle");
				// EditDonorProfile has to be inserted while the item is still named Edit, because
				// the next line renames Edit to EditForParent and the predicate would then match
				// nothing.
				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditDonorProfile"));
				form.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				// Removes the dynamic parent edit, since the user is already inside the parent.
				// CleanupToolbarList is then applied to the final list.
				form.TopToolbar.RemoveBy("EditParentDynamic");
				form.Label = LabelConfiguration.TextOnly("Donor Profile Joins");
				form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");

				return form;
			}
		}
		public virtual StateConfiguration NewForParent
		{
			get
			{
				StateConfiguration config = this.New;

				config.Command = "NEWFORPARENT";
				config.LayoutCommand = "NEWFORPARENTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return config;
			}
		}
		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
				LayoutConfiguration form = NewForm;

				form.LayoutCommand = "NEWFORPARENTFORM";
				// Both parent fields are removed because the parent is known. DonorProfileID is
				// wrapped in a labelled fieldset, and focus is set on it directly.
				form.Items.RemoveBy("ParentID");
				form.Items.RemoveBy("ParentSystemClassID");
				form.Items.ReplaceBy(
					x => x.PropertyName == "DonorProfileID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donor Profile or create a new one..."),
						Layout = FieldSetLayout.Vertical,
						Items = new System.Collections.Generic.List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto("DonorProfileID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);

				form.FocusPropertyName = "DonorProfileID";

				return form;
			}
		}
		public virtual StateConfiguration EditForParent
		{
			get
			{
				StateConfiguration config = this.Edit;

				config.Command = "EDITFORPARENT";
				config.LayoutCommand = "EDITFORPARENTFORM";
				// Icon-only label, matching EditButtonLabel, so the relationship edit shows the
				// same edit-relation icon everywhere.
				config.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
				
				return config;
			}
		}
		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
				LayoutConfiguration form = EditForm;

				form.LayoutCommand = "EDITFORPARENTFORM";
				form.Items.RemoveBy("ParentID");
				form.Items.RemoveBy("ParentSystemClassID");
				// MarkFirstFocusField runs after the parent fields are removed, so it cannot land
				// on a removed field.
				MarkFirstFocusField(form.Items);

				return form;
			}
		}
		public override LabelConfiguration EditButtonLabel
		{
			get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); }
		}
		public virtual ViewLinkConfiguration EditDonorProfile
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(DonorProfileView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Donor Profile", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}
		public virtual ViewLinkConfiguration NewDonorProfile
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(DonorProfileView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New DonorProfile", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new System.Collections.Generic.List<string> { "*" }
				};
			}
		}
		public ActionConfiguration DeleteForParent
		{
			get
			{
				ActionConfiguration config = this.Delete;

				config.Command = "DELETEFORPARENT";
				// Also built from this.Delete, so it keeps the "Removing..." mask with the label
				// text changed to Remove.
				config.Label.Text = "Remove";
				
				return config;
			}
		}

		/// <summary>
		/// Zero-width entries still bring the IDs into each row. EditorViewType,
		/// MapParentIDToOnEdit and EditParentCommand are listed because EditParentDynamic reads
		/// those property names.
		/// </summary>
		public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList list = new FastColumnList();

				list.Add("DonorProfileJoinID", 0);
				list.Add("DonorProfileTitle", 200);
				list.Add("DonorProfileID", 0);
				list.Add("ParentID", 0);
				list.Add("ParentTitle", 200);
				list.Add("EditorViewType", 0);
				list.Add("MapParentIDToOnEdit", 0);
				list.Add("EditParentCommand", 0);
				list.Add("ParentSystemClassID", 0);
				list.Add("ParentSystemClassTitle", 100);
				list.Add("ApplicationRoleTypeTitle", 120);
				list.Add("ApplicationRoleTypeID", 0);
				list.Add("ReceiveCommunication", 180);
				list.Add("Default", 63);

				return list;
			}
		}
		public override string GridLabelText
		{
			get
			{
				return "Donor Profile Joins";
			}
		}
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy { PropertyName = "DonorProfileTitle", Direction = SortDirection.Ascending };
			}
		}
		public override System.Collections.Generic.List<ToolbarItemConfiguration> GridTopToolbar()
		{
			System.Collections.Generic.List<ToolbarItemConfiguration> toolbar = base.GridTopToolbar();

			// New is removed from the base toolbar, and Cleanup is then called on the list that
			// RemoveBy returns.
			toolbar.RemoveBy("New").Cleanup();
            
			return toolbar;
		}
		/// <summary>
		/// Builds a per-row edit. The view type comes from the row's EditorViewType, and the
		/// command from EditParentCommand ("EDIT"). The parameter map pairs ParentID with
		/// MapParentIDToOnEdit, the row value that holds the parent type's first key name. For a
		/// person parent, that is ParentID paired with "PersonID".
		/// </summary>
		public StateConfiguration EditParentDynamic
		{
			get
			{
				StateConfiguration state = this.Edit;

				state.Command = "EDITPARENTDYNAMIC";
				state.GetViewNameFromPropertyName = "EditorViewType";
				state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
				state.GetCommandFromPropertyName = "EditParentCommand";
				state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

				return state;
			}
		}
		public override string EditFormTitle
		{
			get
			{
				return "Edit relationship with Donor Profile ";
			}
		}
		[TemplateField]
		public string HeaderForEdit
		{
			get
			{
				return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Donor Profile:&nbsp;&nbsp;<b>{{DonorProfileTitle}}</b></div>";
			}
		}
		public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// The edit form starts from the new-form items, either the override or the
				// adjusted NewFormFields, and then changes that list.
				System.Collections.Generic.List<LayoutFieldConfiguration> items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// The button container is inserted at index 0 first, and the header after it at
				// index 0, so the header ends up first and the button second.
				items.InsertAt(
					0,
					ContainerConfiguration.Horizontal(
						SizeConfiguration.Anchor95AndHeight(70),
						new System.Collections.Generic.List<LayoutFieldConfiguration> {
							FieldConfiguration.Button("EditForDonorProfileForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
						}
					)
				);
				items.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
				// The profile and parent fields are removed, so only the role type,
				// ReceiveCommunication and Default stay editable. DonorProfileJoinID is then added
				// at the end inside a modifiable fieldset.
				items.RemoveBy("DonorProfileID");
				items.RemoveBy("ParentID");
				items.RemoveBy("ParentSystemClassID");
				items.Add(GetModifiableFieldset("DonorProfileJoinID"));

				return items;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from NewFormAdditionalDataFields and appends each missing name, so
				// nothing is listed twice. With the default of just DonorProfileJoinID, the result
				// has 11 entries.
				string[] fields = NewFormAdditionalDataFields;
				System.Collections.Generic.List<string> list = fields.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("ParentID")) list.Add("ParentID");
				if (!list.Contains("ParentSystemClassID")) list.Add("ParentSystemClassID");
				if (!list.Contains("ParentTitle")) list.Add("ParentTitle");
				if (!list.Contains("ParentSystemClassTitle")) list.Add("ParentSystemClassTitle");
				if (!list.Contains("DonorProfileTitle")) list.Add("DonorProfileTitle");
				if (!list.Contains("ApplicationRoleTypeTitle")) list.Add("ApplicationRoleTypeTitle");
				fields = list.ToArray();

				return fields;
			}
		}
		public override string NewFormTitle
		{
			get
			{
				return "Add relationship with Donor Profile ";
			}
		}
		public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// These six fields make up the new form. ParentID and ParentSystemClassID stay
				// here because the unscoped new form has to let the user choose a parent.
				return new System.Collections.Generic.List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("DonorProfileID"),
						FieldConfiguration.Auto("ParentID"),
						FieldConfiguration.Auto("ParentSystemClassID"),
						FieldConfiguration.Auto("ApplicationRoleTypeID"),
						FieldConfiguration.Auto("ReceiveCommunication"),
						FieldConfiguration.Auto("Default")
					};
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] {
						"DonorProfileJoinID"
					};
			}
		}
		public override LabelConfiguration DeleteLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
			}
		}
		public override ActionConfiguration Delete
		{
			get
			{
				// Adds the "Removing..." mask to the base delete action. The scoped delete actions
				// inherit it because they all start from this property.
				ActionConfiguration config = base.Delete;

				config.Mask = "Removing...";

				return config;
			}
		}
	}
}
