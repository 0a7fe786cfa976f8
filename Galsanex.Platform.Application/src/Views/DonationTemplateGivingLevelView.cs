/*
 * Defines the admin view for donation template giving levels on top of a generic CRUD view base.
 * It declares the record's fields through attributes, builds the new and edit form layouts, and
 * sets up the grid columns, initial sort and toolbar. It also defines a family of "for donation
 * template" states, layouts and actions, each copied from a base configuration with RunAdjustment
 * and then retargeted. They are linked by command strings: each state's LayoutCommand must equal
 * the LayoutCommand set on its form, and grid menu and toolbar items refer to them by property
 * name. The edit form is built from the new-form layout, so changes to the new layout also reach
 * editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Platform.Application.Data;
using FastHorizontal = Galsanex.Common.Admin.Views.Fast.Horizontal;
using HorizontalFields = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;

namespace Galsanex.Platform.Application.Views
{

	/// <summary>
	/// The generic arguments name the model, its Full and App types, the
	/// tw_DonationTemplateGivingLevel type and Guid as the key type; the attributed properties
	/// below are the fields the base class lays out and binds.
	/// </summary>
	public class DonationTemplateGivingLevelView : CrudViewBaseSimple<DonationTemplateGivingLevel, DonationTemplateGivingLevel.Full, DonationTemplateGivingLevel.App, tw_DonationTemplateGivingLevel, Guid>
	{

		#region For Override 

		/// <summary>
		/// Strips every TabConfiguration from the incoming edit layout and appends the modifiable
		/// fieldset keyed on the record ID; RemoveBy and AddTo return the list, which lets the
		/// calls chain.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
		{
			return Fields
				.RemoveBy(x => x is TabConfiguration)
				.AddTo(GetModifiableFieldset(nameof(DonationTemplateGivingLevelID)));
		}

		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// The incoming Fields list is not used, and the layout is rebuilt from scratch.
			// DonationTemplateID is placed first, on its own.
			var F = new List<LayoutFieldConfiguration>();

			F.Add(FieldConfiguration.Auto(nameof(DonationTemplateID)));

			// First row: a full-width container stacks Title above Reward, with Description beside
			// that stack.
			F.Add(new FastHorizontal(new HorizontalFields
			{
				ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(Title)),
					FieldConfiguration.Auto(nameof(Reward))
				}),
				FieldConfiguration.Auto(nameof(Description))
			}));

			// Second row puts Amount and Order side by side.
			F.Add(new FastHorizontal(new HorizontalFields
			{
				FieldConfiguration.Auto(nameof(Amount)),
				FieldConfiguration.Auto(nameof(Order))
			}));

			// Third row pairs the Active and Default checkboxes.
			F.Add(new FastHorizontal(new HorizontalFields
			{
				FieldConfiguration.Auto(nameof(Active)),
				FieldConfiguration.Auto(nameof(Default))
			}));

			return F;
		}

        #endregion

        #region New View(s) (Custom) a

        /// <summary>
        /// Replaces any existing IgnoreParameters list on the given state with just Title and
        /// Description, rather than appending to it, and returns the same state object it was
        /// given.
        /// </summary>
        public StateConfiguration ChangeNewForDonationTemplate(StateConfiguration state)
        {
            state.IgnoreParameters = new List<string>
            {
                nameof(Title),
                nameof(Description)
            };
            return state;
        }

        /// <summary>
        /// Key of the record: a new Guid is generated for each new item, and the field is hidden
        /// and disabled, so users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Donation Template Giving Level")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid DonationTemplateGivingLevelID { get; set; }

        /// <summary>
        /// Chosen from the DonationTemplate picklist; the ForeignKey attribute points at
        /// DonationTemplate.Title and at DonationTemplateTitle as the property that carries that
        /// title.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonationTemplate.DonationTemplatePickList), Mode = PicklistMode.PickList)]
        [ForeignKey(typeof(DonationTemplate), nameof(DonationTemplate.Title), nameof(DonationTemplateTitle), "Donation Template")]
        [IsRequired]
        [NiceName("Donation Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid DonationTemplateID { get; set; }

        /// <summary>
        /// Display-only companion of DonationTemplateID. It is added to the edit data fields and
        /// dropped from the grid inside ForDonationTemplateForm, where every row shares one
        /// template.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Donation Template")]
        public string DonationTemplateTitle { get; set; }

        /// <summary>
        /// Required, searchable, and limited to 100 characters; EditFormTitle and the grid's first
        /// column both show it.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        public virtual string Description { get; set; }

        /// <summary>
        /// Optional text, limited to 100 characters like Title.
        /// </summary>
        [NiceName("Reward")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string Reward { get; set; }

        /// <summary>
        /// Required; GridInitialSort orders rows by this value in ascending order.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// New records start as false; the grid shows Yes or No.
        /// </summary>
        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        [IsRequired]
        [NiceName("Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal Amount { get; set; }

        /// <summary>
        /// New records start as active; the grid renders the value as styled HTML spans, and
        /// GridTopToolbar adds a filter on this field.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Audit fields are disabled for input; Created and Modified are set to the current time on
        /// new records, and EditFormAdditionalDataFields adds all four to the edit data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region For Donation Template (Custom)

        /// <summary>
        /// Grid state for a template's levels. The rows come from App.GetByDonationTemplateID, and
        /// OperatingOnTypeMatchPropertyName ties them to DonationTemplateID. The LayoutCommand must
        /// match the one set in ForDonationTemplateForm, or the state will not find its layout.
        /// </summary>
        public virtual StateConfiguration ForDonationTemplate
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORDONATIONTEMPLATE";
                state.LayoutCommand = "FORDONATIONTEMPLATEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(DonationTemplateGivingLevel.App), nameof(DonationTemplateGivingLevel.App.GetByDonationTemplateID));
                state.OperatingOnTypeMatchPropertyName = "DonationTemplateID";
                return state;
            }
        }

        /// <summary>
        /// Builds the grid layout shown inside a donation template by copying GridForm and rewiring
        /// its commands to the for-template variants below.
        /// </summary>
        public virtual LayoutConfiguration ForDonationTemplateForm
        {
            get
            {
                var L = RunAdjustment(GridForm);
                L.LayoutCommand = "FORDONATIONTEMPLATEFORM";
                // Runs on each grid in the layout. The steps are: drop the title column; turn
                // Delete into DeleteForDonationTemplate, titled "Remove"; point double-click at
                // EditForDonationTemplate; insert that edit item after Edit; then retitle the
                // original Edit. The last step matches by PropertyName, so it leaves the newly
                // inserted item alone.
                L.Items.ChangeBy(x => x is GridConfiguration, a =>
                {
                    var G = a as GridConfiguration;

                    G.ColumnSetup.RemoveBy("DonationTemplateTitle");

                    G.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete),
                        x =>
                        {
                            x.PropertyName = nameof(DeleteForDonationTemplate);
                            x.Title = "Remove";
                            return x;
                        });
                    G.DoubleClickPropertyName = nameof(EditForDonationTemplate);
                    G.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit),
                    new ContextMenuConfiguration
                    {
                        PropertyName = nameof(EditForDonationTemplate),
                        Title = "Edit "
                    });

                    G.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit),
                        x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });

                    return G;
                });
                // New and Delete on the top toolbar are swapped for their for-template versions,
                // so add and remove run in the parent template's context.
                L.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForDonationTemplate));
                // Falls back to AdjustGridSort only when GridForm supplied no initial sort.
                if (L.InitialSort == null) AdjustGridSort(L);
                L.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForDonationTemplate));
                L.Label = LabelConfiguration.TextOnly("Donation Template Giving Levels");
                // Not every layout has a bottom toolbar, so the null check guards the removal of
                // the Tree item.
                if (L.BottomToolbar != null) L.BottomToolbar.RemoveBy("Tree");
                L.FocusPropertyName = FirstFocusableField(L.Items);

                return L;
            }
        }

        /// <summary>
        /// Header markup shown at the top of the new-for-template form; the placeholder takes Title
        /// from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForDonationTemplateTemplate
        {
            get
            {
                var S = "<div class='tw-info-header'>Add Donation Template Giving Level to Donation Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
                return S;
            }
        }
         
        /// <summary>
        /// Copy of the New state under its own command, bound by LayoutCommand to
        /// NewForDonationTemplateForm and given the add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForDonationTemplate
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORDONATIONTEMPLATE";
                state.LayoutCommand = "NEWFORDONATIONTEMPLATEFORM";
                state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Builds the add form used inside a template. The DonationTemplateID field is removed, the
        /// header template goes first, and the ID field is wrapped in a labelled horizontal
        /// fieldset at 95% width.
        /// </summary>
        public virtual LayoutConfiguration NewForDonationTemplateForm
        {
            get
            {
                var L = RunAdjustment(NewForm);
                var PM = new ParameterMap("DonationTemplateGivingLevelTitle", "DonationTemplateGivingLevelTitle");
                L.LayoutCommand = "NEWFORDONATIONTEMPLATEFORM";
                L.Items.RemoveBy(nameof(DonationTemplateID));
                L.Label.Text = "Add Donation Template Giving Level to Donation Template";
                L.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForDonationTemplateTemplate)));
                L.Items.ReplaceBy(x => x.PropertyName == nameof(DonationTemplateGivingLevelID),
                   new FieldSetConfiguration
                   {
                       Label = LabelConfiguration.TextOnly("Find an existing Donation Template Giving Level or create a new one..."),
                       Layout = FieldSetLayout.Horizontal,
                       Items = new List<LayoutFieldConfiguration>
                       {
                            FieldConfiguration.Auto(nameof(DonationTemplateGivingLevelID)).WithSize(SizeConfiguration.Anchor95)
                       }
                   });
                // Replaces SaveNewAndContinue with SaveNewAndNew and binds the Enter key to it.
                L.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                L.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                
                L.FocusPropertyName = FirstFocusableField(L.Items);
                return L;

            }
        }

        /// <summary>
        /// Copy of the Edit state under its own command, bound to EditForDonationTemplateForm and
        /// given the edit icon; the for-template grid's double-click and context menu open it.
        /// </summary>
        public virtual StateConfiguration EditForDonationTemplate
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORDONATIONTEMPLATE";
                state.LayoutCommand = "EDITFORDONATIONTEMPLATEFORM";
                state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Same as the edit form but without the DonationTemplateID field, because the parent
        /// template is fixed in this context.
        /// </summary>
        public virtual LayoutConfiguration EditForDonationTemplateForm
        {
            get
            {
                var L = RunAdjustment(EditForm);
                L.LayoutCommand = "EDITFORDONATIONTEMPLATEFORM";
                L.Items.RemoveBy(nameof(DonationTemplateID));
                MarkFirstFocusField(L.Items);
                return L;
            }
        }

        /// <summary>
        /// Copy of the Delete action with its own command and the label "Remove";
        /// ForDonationTemplateForm puts it in both the context menu and the toolbar.
        /// </summary>
        public virtual ActionConfiguration DeleteForDonationTemplate
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORDONATIONTEMPLATE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion  

        /// <summary>
        /// The ID columns are listed with width 0, so they stay in the column set without taking up
        /// visible space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var FC = new FastColumnList();
                FC.Add(nameof(Title), 240);
                FC.Add(nameof(DonationTemplateGivingLevelID), 0);
                FC.Add(nameof(DonationTemplateTitle), 120);
                FC.Add(nameof(DonationTemplateID), 0);
                FC.Add(nameof(Description), 120);
                FC.Add(nameof(Reward), 120);
                FC.Add(nameof(Order), 120);
                FC.Add(nameof(Default), 63);
                FC.Add(nameof(Amount), 120);
                FC.Add(nameof(Active), 54);
                return FC;
            }
        }

        public override string GridLabelText { get { return "Donation Template Giving Levels"; } }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = nameof(Order),
                    Direction = SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// Adds an "By Active Status" picklist after the separator item matched in the base
        /// toolbar. It filters on Active as a bool string, and the final argument is "true".
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var L = base.GridTopToolbar();
            L.InsertAfter(t => t.Type == ToolbarItemType.Separator,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.BoolStringTrueIsChecked,
                "By Active Status", 120, false, false, false, true, "true"
                )
            );
            return L;
        }

        /// <summary>
        /// The {{Title}} placeholder is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Donation Template Giving Level: {{Title}}"; } }

        /// <summary>
        /// Starts from the override list when there is one, otherwise from the adjusted new-form
        /// fields, then appends a 400-high tab. The tab holds the Donations subview, loaded from
        /// DonationView with the FORDONATIONTEMPLATEGIVINGLEVEL command, and the modifiable tab for
        /// this record.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var Fields = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));

                Fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration> 
					{ 
						SubviewConfiguration.SimpleAsFit("Donations",typeof(DonationView),"FORDONATIONTEMPLATEGIVINGLEVEL"),
						GetModifiableTab(nameof(DonationTemplateGivingLevelID))
					}
                });

                return Fields;
            }
        }

        /// <summary>
        /// Copies the new-form fields into a list and appends the audit fields and
        /// DonationTemplateTitle, each only if it is absent, so no name appears twice. For example,
        /// the single-entry new-form array ends up with six names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var F = NewFormAdditionalDataFields;
                var L = F.ToList();
                if (!L.Contains(nameof(Created))) L.Add(nameof(Created));
                if (!L.Contains(nameof(CreatedBy))) L.Add(nameof(CreatedBy));
                if (!L.Contains(nameof(Modified))) L.Add(nameof(Modified));
                if (!L.Contains(nameof(ModifiedBy))) L.Add(nameof(ModifiedBy));
                if (!L.Contains(nameof(DonationTemplateTitle))) L.Add(nameof(DonationTemplateTitle));
                F = L.ToArray();
                return F;
            }
        }

        public override string NewFormTitle { get { return "Add Donation Template Giving Level"; } }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
				{
                    FieldConfiguration.Auto(nameof(DonationTemplateID)),
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(Description)),
                    FieldConfiguration.Auto(nameof(Reward)),
                    FieldConfiguration.Auto(nameof(Order)),
                    FieldConfiguration.Auto(nameof(Default)),
                    FieldConfiguration.Auto(nameof(Amount)),
                    FieldConfiguration.Auto(nameof(Active))
                };
            }
        }

        /// <summary>
        /// The record ID is the only extra data field carried on the new form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { nameof(DonationTemplateGivingLevelID) }; } }

	}
 
}
