/*
 * Configures the admin create, read, update and delete screens for reference request templates.
 * The attributed properties describe each data field, and the overrides reshape the grid, new form
 * and edit form built by the base view. A second family of states and layouts (ForMetaDataGroup,
 * NewForMetaDataGroup, EditForMetaDataGroup, DeleteForMetaDataGroup) each starts from
 * RunAdjustment on the matching standard Grid, New, Edit or Delete configuration. Each then
 * renames its Command and LayoutCommand so that the grid inside a meta data group calls these
 * variants. The command strings must match: a state's LayoutCommand equals the LayoutCommand set
 * on its layout, and the grid's menu and toolbar refer to the variants by property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Extension;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using APP = Galsanex.Platform.Application;
using DATA = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments give the entity type, its Full and App forms, the data table type and
    /// Guid as the key type.
    /// </summary>
    public class ReferenceRequestTemplateView : CrudViewBaseSimple<ReferenceRequestTemplate, ReferenceRequestTemplate.Full, ReferenceRequestTemplate.App, DATA.tw_ReferenceRequestTemplate, Guid>
    {
        #region Additional Properties
        /// <summary>
        /// Removes tab 1 before tab 0 so that index 0 still points at the first tab; in the other
        /// order the second removal would hit the original third tab. It then drops any remaining
        /// tab items and appends the modifiable fieldset keyed on the template ID.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Items.RemoveTab(1);
            layout.Items.RemoveTab(0);
            // A throwaway TabConfiguration is created only to read its Type for the comparison.
            layout.Items.RemoveBy((LayoutFieldConfiguration x) => x.Type == (new TabConfiguration()).Type);
            layout.Items.Add(GetModifiableFieldset(nameof(ReferenceRequestTemplateID)));

            return layout;
        }

        /// <summary>
        /// The plain new form loses Save and Continue; NewForMetaDataGroupForm puts it back and
        /// renames it.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("SaveNewAndContinue");
            return layout;
        }
        #endregion

        #region Field Definitions

        /// <summary>
        /// Primary key, filled with a new Guid when a record is created. Its foreign key to
        /// ReferenceRequest names ReferenceRequestTemplateTitle as the display property, and the
        /// picklist uses the fast mode.
        /// </summary>
        [DataField, DoNotEncode, Hidden, Disabled, Sortable, PrimaryKey, NiceName("Reference Request Template"), IsRequired, NewValue(NewValue.SpecialValue.NewGuid), PicklistField(PicklistName = typeof(ReferenceRequest.ReferenceRequestPickList), Mode = PicklistMode.Fast), ForeignKey(typeof(ReferenceRequest), "TextEntry", nameof(ReferenceRequestTemplateTitle), "Reference Request Template")]
        public virtual Guid ReferenceRequestTemplateID { get; set; }

        /// <summary>
        /// Display text paired with the ID through the ForeignKey attribute above;
        /// EditFormAdditionalDataFields always requests it.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Reference Request Template")]
        public string ReferenceRequestTemplateTitle { get; set; }

        /// <summary>
        /// Required and capped at 50 characters; new records start with an empty string.
        /// </summary>
        [DataField, DoNotEncode, Sortable, Searchable, StringLength(50), NewValue(""), IsRequired, NiceName("Title")]
        public virtual string Title { get; set; }

        [DataField, DoNotEncode, Searchable, NewValue(""), IsRequired, IsTextArea, NiceName("Instructions", "Use this field to provide instructions for the person filling out the reference request. (e.g., if you send a request for a letter of recommendation to a former teacher of a prospective student, then the instructions you provide here will also be sent to the teacher when they receive the request.")]
        public virtual string Instructions { get; set; }

        /// <summary>
        /// This flag and ShowDocumentEntry both default to true, so a new template offers both ways
        /// of submitting.
        /// </summary>
        [DataField, DoNotEncode, Sortable, NewValue(true), IsRequired, BoolDisplay("Yes", "No", "unknown"), NiceName("Show Text Entry", "If this option is chekced, the person filling out this reference request will be given the option of submitting their reference inside a big text box.")]
        public virtual bool ShowTextEntry { get; set; }

        [DataField, DoNotEncode, Sortable, NewValue(true), IsRequired, BoolDisplay("Yes", "No", "unknown"), NiceName("Show Document Entry", "If this option is chekced, the person filling out this reference request will be given the option of submitting their reference by uploading a text file such as a word document.")]
        public virtual bool ShowDocumentEntry { get; set; }

        /// <summary>
        /// The Yes/No labels here are HTML spans carrying the tw-active and tw-inactive classes;
        /// GridTopToolbar filters the grid on this field.
        /// </summary>
        [DataField, DoNotEncode, Sortable, NewValue(true), IsRequired, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NiceName("Active", "If this option is unchecked, then this template will not be available to be selected for future reference requests.")]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Nullable, so a template need not belong to a group. The MetaDataGroup form variants
        /// remove this picker, and ForMetaDataGroup names it as the property to match.
        /// </summary>
        [DataField, DoNotEncode, Sortable, PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Fast), ForeignKey(typeof(MetaDataGroup), nameof(MetaDataGroup.Title), nameof(MetaDataGroupTitle), "Meta Data Group"), NiceName("Custom Fields", "Use this field to add additional questions/fields on the request you send to the reference. By default, reference requests will only ask the reference to submit their name, institution, and position. If you would like to ask additional questions, create some custom fields and attach them here.")]
        public virtual Guid? MetaDataGroupID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Meta Data Group")]
        public string MetaDataGroupTitle { get; set; }

        /// <summary>
        /// Created and Modified are required and default to the current date on new records; the
        /// Created By and Modified By Guids are nullable, and all four are disabled in forms.
        /// </summary>
        [DataField, DoNotEncode, Disabled, Sortable, NiceName("Created"), IsRequired, NewValue(NewValue.SpecialValue.NewDate)]
        public virtual DateTime Created { get; set; }

        [DataField, DoNotEncode, Disabled, Sortable, NiceName("Created By")]
        public virtual Guid? CreatedBy { get; set; }

        [DataField, DoNotEncode, Disabled, Sortable, NiceName("Modified"), IsRequired, NewValue(NewValue.SpecialValue.NewDate)]
        public virtual DateTime Modified { get; set; }

        [DataField, DoNotEncode, Disabled, Sortable, NiceName("Modified By")]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion
        
        #region Extra State/View Code



		/// <summary>
		/// Grid state used inside a meta data group; rows are loaded through
		/// ReferenceRequestTemplate.App.GetByMetaDataGroupID.
		/// </summary>
		public virtual StateConfiguration ForMetaDataGroup
		{
			get
			{
				var state = RunAdjustment(Grid);

				// Evaluates to "FORMETADATAGROUP".
				state.Command = nameof(ForMetaDataGroup).ToUpper();
				// Must equal the LayoutCommand set in ForMetaDataGroupForm so that this state
				// picks up that layout.
				state.LayoutCommand = "FORMETADATAGROUPFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ReferenceRequestTemplate.App), nameof(ReferenceRequestTemplate.App.GetByMetaDataGroupID));
				state.OperatingOnTypeMatchPropertyName = nameof(MetaDataGroupID);
				return state;
			}
		}

		/// <summary>
		/// Grid layout for the meta data group context; it reroutes New, Edit and Delete to their
		/// ForMetaDataGroup variants.
		/// </summary>
		public virtual LayoutConfiguration ForMetaDataGroupForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);

				//change the context menu and grid command
				layout.LayoutCommand = "FORMETADATAGROUPFORM";
				// Only items that are GridConfiguration are rewritten; other layout items pass
				// through unchanged.
				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;

					//change the context menu, turn Delete into DeleteForMetaDataGroup and add EditForMetaDataGroup
					grid.ColumnSetup.RemoveBy("MetaDataGroupTitle");
					// The renamed entry targets the DeleteForMetaDataGroup action, which also
					// shows the label Remove.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = "DeleteForMetaDataGroup";
						x.Title = "Remove";
						return x;
					});

					// Double-clicking a row opens EditForMetaDataGroup rather than the standard
					// edit.
					grid.DoubleClickPropertyName = "EditForMetaDataGroup";
					// The insert runs before the retitle below; both still match on PropertyName
					// "Edit", because the retitle changes only Title.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForMetaDataGroup", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});

				//New toolbar item
				layout.TopToolbar.ChangePropertyName("New", "NewForMetaDataGroup");
				// Applies the grid sort only when the copied layout has none.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup");
				layout.Label = LabelConfiguration.TextOnly("Reference Request Templates");

				//remove tree view
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

				// Focus is recomputed after the toolbar and items have been changed.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Handlebars-style template that reads Title from the __view object, showing the name of
		/// the group being added to.
		/// </summary>
		[TemplateField]
		public string NewForMetaDataGroupTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Reference Request Template to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// The label has no text, so the toolbar button shows only the add-new icon.
		/// </summary>
		public virtual StateConfiguration NewForMetaDataGroup
		{
			get
			{
				var state = RunAdjustment(New);

				state.Command = "NEWFORMETADATAGROUP";
				state.LayoutCommand = "NEWFORMETADATAGROUPFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		/// <summary>
		/// New form shown from inside a meta data group.
		/// </summary>
		public virtual LayoutConfiguration NewForMetaDataGroupForm
		{
			get
			{
				var layout = RunAdjustment(NewForm);
				var parms = new ParameterMap(nameof(ReferenceRequest.TextEntry), nameof(ReferenceRequestTemplateTitle));

				//get rid of existing Meta Data Group picker field
				layout.LayoutCommand = "NEWFORMETADATAGROUPFORM";
				// The group picker is removed from this form.
				layout.Items.RemoveBy(nameof(MetaDataGroupID));

				//change the New Title and grid command
				layout.Label.Text = "Add Reference Request Template to Meta Data Group";

				//put in the title template
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForMetaDataGroupTemplate)));

				//put the Reference Request Template finder field in its place
				layout.Items.ReplaceBy(x => x.PropertyName == nameof(ReferenceRequestTemplateID), new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Reference Request Template or create a new one..."),
					Layout = FieldSetLayout.Vertical,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto(nameof(ReferenceRequestTemplateID)).WithSize(SizeConfiguration.Anchor95) 
					}
				});

				//AdjustNewForm took Save and Continue off the new form: put it back after Save and Close for the change below
				layout.TopToolbar.InsertAfter(nameof(SaveNewAndClose), ToolbarItemConfiguration.Action(nameof(SaveNewAndContinue)).WithCtrlKey("S"));

				//change the Save and Continue button to Save and New
				layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), "SaveNewAndNew");
				// Pressing Enter triggers the renamed SaveNewAndNew, so several templates can be
				// added in a row.
				layout.TopToolbar.SetEnter("SaveNewAndNew");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Edit state reached by double-click or the context menu in ForMetaDataGroupForm; its
		/// label shows only the edit icon.
		/// </summary>
		public virtual StateConfiguration EditForMetaDataGroup
		{
			get
			{
				var state = RunAdjustment(Edit);

				//change the command
				state.Command = "EDITFORMETADATAGROUP";
				state.LayoutCommand = "EDITFORMETADATAGROUPFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		}

		/// <summary>
		/// Same as the standard edit form except that the group picker is removed.
		/// </summary>
		public virtual LayoutConfiguration EditForMetaDataGroupForm
		{
			get
			{
				var layout = RunAdjustment(EditForm);

				layout.LayoutCommand = "EDITFORMETADATAGROUPFORM";
				layout.Items.RemoveBy(nameof(MetaDataGroupID));
				// Uses MarkFirstFocusField on the items, whereas the other variants assign
				// FocusPropertyName.
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Delete action whose command the meta data group grid's toolbar and context menu point
		/// at.
		/// </summary>
		public virtual ActionConfiguration DeleteForMetaDataGroup
		{
			get
			{
				var state = RunAdjustment(Delete);

				state.Command = "DELETEFORMETADATAGROUP";
				state.Label.Text = "Remove";
				return state;
			}
		}
		#endregion

        #region View Code

        /// <summary>
        /// Default grid columns; ForMetaDataGroupForm removes MetaDataGroupTitle from this set
        /// because the group is already known there.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var list = new FastColumnList();

				list.Add(nameof(Title), 240);
				list.Add(nameof(ReferenceRequestTemplateID), 0);
				list.Add(nameof(Instructions), 120);
				list.Add(nameof(ShowTextEntry), 117);
				list.Add(nameof(ShowDocumentEntry), 153);
				list.Add(nameof(Active), 54);
				list.Add(nameof(MetaDataGroupTitle), 120);
				list.Add(nameof(MetaDataGroupID), 0);
				return list;
			}
		}

		public override string GridLabelText
		{
			get { return "Reference Request Templates"; }
		}

		/// <summary>
		/// Default ordering is by Title, A to Z.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get { return new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending }; }
		}

		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var toolbar = base.GridTopToolbar();

			// Adds an Active filter picklist, backed by ActiveColumnFilter, directly after the
			// toolbar item whose type is ContextMenu.
			toolbar.InsertAfter(t => t.Type == ToolbarItemType.ContextMenu, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));

			return toolbar;
		}

		public override string EditFormTitle
		{
			// {{Title}} is filled from the record being edited.
			get { return "Edit Reference Request Template: {{Title}}"; }
		}

		/// <summary>
		/// Reuses the new-form items, either the override or NewFormFields after
		/// AdjustNewFormItems. It then appends a 400-high tab holding the template's reference
		/// requests, shown through ReferenceRequestView under FORREFERENCEREQUESTTEMPLATE, plus the
		/// modifiable tab.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				list.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Reference Requests", typeof(ReferenceRequestView), "FORREFERENCEREQUESTTEMPLATE"),
						GetModifiableTab(nameof(ReferenceRequestTemplateID))
					}
				});
				return list;
			}
		}

		/// <summary>
		/// Extends NewFormAdditionalDataFields, adding each name only when it is absent so none is
		/// duplicated. For example, ["ReferenceRequestTemplateID"] becomes seven names: the key,
		/// the four audit fields and the two titles.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var fields = NewFormAdditionalDataFields;

				//always get the MetaDataGroup Title
				var list = fields.ToList();
				if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
				if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
				if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
				if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
				if (!list.Contains(nameof(ReferenceRequestTemplateTitle))) list.Add(nameof(ReferenceRequestTemplateTitle));
				if (!list.Contains(nameof(MetaDataGroupTitle))) list.Add(nameof(MetaDataGroupTitle));
				fields = list.ToArray();
				return fields;
			}
		}

		public override string NewFormTitle
		{
			get { return "Add Reference Request Template"; }
		}

		/// <summary>
		/// The key is not one of these visible fields; it is sent through
		/// NewFormAdditionalDataFields.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(Title)),
					FieldConfiguration.Auto(nameof(Instructions)),
					FieldConfiguration.Auto(nameof(ShowTextEntry)),
					FieldConfiguration.Auto(nameof(ShowDocumentEntry)),
					FieldConfiguration.Auto(nameof(Active)),
					FieldConfiguration.Auto(nameof(MetaDataGroupID))
				};
			}
		}

		/// <summary>
		/// The key is the only extra field loaded with the new form, and
		/// EditFormAdditionalDataFields builds on this list.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] { nameof(ReferenceRequestTemplateID) };
			}
		}
		#endregion
    }


}
