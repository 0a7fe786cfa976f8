/*
 * A CRUD view configuration for lead workflow configurations, covering field metadata, grid, new
 * form and edit form. Editing loads through GetWithStatusesIntact. Saving goes through a lambda
 * that pulls the primary key and the "Phases" list out of the parameters and passes both to
 * SaveWithPhases, while new records go through SaveNewWithFill. The edit form reuses the new-form
 * fields and appends a tab of subviews for phases, statuses and enrollment programs. Its hidden
 * data fields extend the new form's with audit columns. A second grid, limited to reenrollment
 * records, is derived from the standard grid by swapping its commands and search method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using GalsanexApp = Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class LeadWorkflowConfigurationView : CrudViewBaseSimple<LeadWorkflowConfiguration, LeadWorkflowConfiguration.Full, LeadWorkflowConfiguration.App, tw_LeadWorkflowConfiguration, Guid>
    {
         
        /// <summary>
        /// Carries the join rows to the phases. AdjustEditFormDataFields adds "Phases" to the edit
        /// data fields so that the save lambda can read this list back from the parameters.
        /// </summary>
        [DataField]
        public List<LeadWorkflowConfigurationJoinLeadPhase> Phases { get; set; }
        //No Peeks
        //No Linked Action Views.


        //Additional Grids

        public StateConfiguration ReenrollmentGrid 
        {
            get
            {
                // This starts from the adjusted standard grid and replaces its command, layout
                // command and search method with SearchReenrollmentOnly. "REENROLLMENTGRIDFORM"
                // must match the layout command set in ReenrollmentGridForm.
                var Ret = RunAdjustment(Grid);
                Ret.Command = "REENROLLMENTGRID";
                Ret.LayoutCommand = "REENROLLMENTGRIDFORM";
                Ret.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "SearchReenrollmentOnly");
                return Ret;
            }
        }
        public LayoutConfiguration ReenrollmentGridForm
        {
            get
            {
                // Reuses the standard grid form under the layout command that ReenrollmentGrid
                // points to. Renaming either string breaks the link between them.
                var Ret = RunAdjustment(GridForm);
                Ret.LayoutCommand = "REENROLLMENTGRIDFORM";
                return Ret;
            }
        }

        //Additional items on the edit form
        public ViewLinkConfiguration EditJoin
        {
            get
            {
                // Opens the join task-template view in EDIT mode, and the link requires a selected
                // row before it can be used.
                var bridge = new ViewLinkConfiguration();

                bridge.ViewName = typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateView);
                bridge.Command = "EDIT";
                bridge.Selection = SelectionConfiguration.IsRequired();

                return bridge;
            }
        }

      

        //Larger Supporting methods
      

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // Records are loaded for editing through GetWithStatusesIntact rather than the
                // base view's default method.
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "GetWithStatusesIntact");
            }

        }


        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((p) =>
                {
                    // A missing "PrimaryKeyID" becomes Guid.Empty and a missing "Phases" becomes
                    // null. Both are passed as-is to SaveWithPhases along with the full parameter
                    // set.
                    var PrimaryKey = p.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

                    var Phases = p.GetValueOr<List<LeadWorkflowConfigurationJoinLeadPhase.Full>>("Phases", null);

                    return LeadWorkflowConfiguration.App.SaveWithPhases(PrimaryKey, p, Phases);
                });
            }
        }


        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            // "Phases" is appended so the edit form round-trips the join list the save lambda
            // expects.
            return DataFields.AddTo("Phases");
        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // RemoveBy is called with a TabConfiguration predicate, and a field set holding the
            // phases subview is appended to what it returns. The subview uses the same
            // "FORLEADWORKFLOWCONFIGURATION" command as the edit tab.
            var controlFields = Fields.RemoveBy(x => x is TabConfiguration);

            var FieldSet = new FieldSetConfiguration()
            {
                Label = LabelConfiguration.TextOnly("Phase and Status Setup"),
                Items = new List<LayoutFieldConfiguration>() 
                {
                   SubviewConfiguration.Simple("Phases in this Lead Workflow Configuration", typeof(LeadWorkflowConfigurationJoinLeadPhaseView), "FORLEADWORKFLOWCONFIGURATION") 
                }
            };

            return controlFields.AddTo(FieldSet);
        }

        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                // New records are saved through SaveNewWithFill instead of the lambda used for
                // edits.
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "SaveNewWithFill");
            }
        }

        #region  Fields

        /// <summary>
        /// A new Guid is generated for each new record. The key is required, hidden and disabled,
        /// and it travels as a hidden data field on both forms.
        /// </summary>
        [GalsanexApp.PrimaryKey]
        [GalsanexApp.NewValue(NewValue.SpecialValue.NewGuid)]
        [GalsanexApp.IsRequired]
        [NiceName("Lead Workflow Configuration")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Hidden(), Disabled()]
        public virtual Guid LeadWorkflowConfigurationID { get; set; }

        /// <summary>
        /// Required, at most 100 characters, searchable, and it starts as an empty string for new
        /// records.
        /// </summary>
        [GalsanexApp.IsRequired]
        [NiceName("Title"), Sortable(), DataField(), DoNotEncode(), Searchable]
        [GalsanexApp.StringLength(100)]
        [GalsanexApp.NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea()]
        [GalsanexApp.NewValue("")]
        public virtual string Description { get; set; }

        /// <summary>
        /// New records default to false. The value is shown as "Yes", "No" or "unknown".
        /// </summary>
        [GalsanexApp.IsRequired]
        [NiceName("Is Reenrollment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [GalsanexApp.NewValue(false)]
        public virtual bool IsReenrollment { get; set; }

        /// <summary>
        /// New records default to active. The value is shown as markup using the tw-active or
        /// tw-inactive classes, and the grid toolbar filter below filters on this column.
        /// </summary>
        [GalsanexApp.IsRequired]
        [NiceName("Active"), Sortable, DataField(), DoNotEncode()]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [GalsanexApp.NewValue(true)]
        public virtual bool Active { get; set; }



        /// <summary>
        /// Created and Modified default to the current time and are disabled on forms. They, and
        /// their "By" fields, are carried as hidden fields on the edit form.
        /// </summary>
        [GalsanexApp.IsRequired]
        [NiceName("Created"), Sortable, DataField(), DoNotEncode(), Disabled]
		[GalsanexApp.NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }
 
        [NiceName("Created By"), Sortable, DataField(), DoNotEncode(), Disabled]
        public virtual Guid? CreatedBy { get; set; }
		
		[GalsanexApp.IsRequired]
	    [NiceName("Modified"), Sortable, DataField(), DoNotEncode(), Disabled]
			[GalsanexApp.NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField(), DoNotEncode(), Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region Lists
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Each entry pairs a property name with a column width. The key column is listed
                // with width 0.
                return new FastColumnList
                {
                    { "Title", 240 },
                    { "LeadWorkflowConfigurationID", 0 },
                    { "Description", 120 },
                    { "IsReenrollment", 126 },
                    { "Active", 54 }
                    };
            }
        }

        public override string GridLabelText { get { return "Lead Workflow Configurations"; } }

        public override SortBy GridInitialSort
        {
            get
            {
                // The grid initially sorts by Title, A to Z.
                return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var Ret = base.GridTopToolbar();
            // Adds an ActiveColumnFilter picklist on the Boolean "Active" column, placed after the
            // item that InsertAfter matches as a separator. The string "true" is passed as the
            // final argument.
            Ret.InsertAfter(t => t.Type == ToolbarItemType.Separator,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter),
                            "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true")
            );
            return Ret;
        }
        #endregion

        #region Edit

        /// <summary>
        /// "{{Title}}" is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Lead Workflow Configuration: {{Title}}"; } }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems is used when it is set; otherwise the adjusted
                // NewFormFields are used. One tab is then added holding three subviews and the
                // modifiable tab, keyed on LeadWorkflowConfigurationID.
                var Ret = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                Ret.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration> {
                            SubviewConfiguration.SimpleAsFit("Lead Phases in this Lead Workflow Configuration", typeof(LeadWorkflowConfigurationJoinLeadPhaseView), "FORLEADWORKFLOWCONFIGURATION"),
                            SubviewConfiguration.SimpleAsFit("Lead Statuses in this Lead Workflow Configuration", typeof(LeadWorkflowConfigurationJoinLeadStatusView), "FORLEADWORKFLOWCONFIGURATION"),
                            SubviewConfiguration.SimpleAsFit("Lead Enrollment Configuration Join Programs", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORLEADWORKFLOWCONFIGURATION"),
                            GetModifiableTab("LeadWorkflowConfigurationID")
                        }
                    });

                return Ret;
            }
        }

        //List the Fields that have to be included, hidden, in order for this to work.
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Each audit field is added only if it is absent, which avoids duplicates. With
                // the current new-form list, the result is the key followed by Created, CreatedBy,
                // Modified and ModifiedBy.
                var list = NewFormAdditionalDataFields.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");

                return list.ToArray();
            }
        }
        #endregion


        #region New

        public override string NewFormTitle { get { return "Add Lead Workflow Configuration"; } }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Each of the four fields is configured automatically from the attributes on its
                // property.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),

                    FieldConfiguration.Auto("Description"),

                    FieldConfiguration.Auto("IsReenrollment"),

                    FieldConfiguration.Auto("Active")

                };
            }

        }

        //List the Fields that have to be included, hidden, in order for this to work.
        public override string[] NewFormAdditionalDataFields { get { 

            // The key must be carried hidden so that the Guid generated for a new record reaches
            // the save call.
            return new string[] { "LeadWorkflowConfigurationID" }; } }
        #endregion
    }
}
