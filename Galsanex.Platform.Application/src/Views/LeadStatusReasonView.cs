/*
 * Configures the screens for lead status reasons: a grid, new and edit forms, and a second set of
 * states that list and edit reasons under one lead status. Each state or form property starts from
 * a base configuration run through RunAdjustment, then renames its command, layout command and
 * toolbar or menu entries so they point at the lead-status variants. The save-and-new action wraps
 * the base save so that a successful save carries the submitted LeadStatusID in its result data,
 * and the NEW command it switches to is backed by NewWithLeadStatusID. Attributes on the backing
 * properties declare data fields, required values, defaults and display rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class LeadStatusReasonView : CrudViewBaseSimple<LeadStatusReason, LeadStatusReason.Full, LeadStatusReason.App, Data.tw_LeadStatusReason, Guid>
    {
        /// <summary>
        /// Starts from the base save-and-new action, turns off refresh, switches to the NEW command
        /// on success and keeps selection data, then wraps its method.
        /// </summary>
        public override ActionConfiguration SaveNewAndNew { get {
            var save = base.SaveNewAndNew;
            save.Refresh = false;
            save.OnSuccessChangeToCommand = "NEW";
            save.IncludeSelectionDataOnRefresh = true;
            // The base method is captured before save.Method is replaced, so the lambda calls the
            // base save rather than itself.
            var method = save.Method;
            save.Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Read before the save runs; when the parameter is absent this is null and the
                // result is returned without data.
                var LSI = p.GetValueOr<Guid?>("LeadStatusID", null);
                var result = method.Invoke( p ) as ValidationResultCollection;
                if ( result.WasSuccessful && LSI.HasValue )
                        {
                            // Example: saving with LeadStatusID X succeeds, so Data becomes a
                            // dictionary with LeadStatusID = X; a failed save returns its
                            // validation result unchanged.
                            result.Data = new ParameterDictionary("LeadStatusID", LSI.Value);
                        } 
                        return result;
            });
            return save;
            }}

        public override MethodConfiguration NewMethodConfiguration { get {
                    return MethodConfiguration.MethodInvoke(typeof( LeadStatusReason.App ), "NewWithLeadStatusID" );
                } }

        /// <summary>
        /// Renames the save-and-continue button to save-and-new and binds it to Enter, focuses
        /// ReasonText, drops Order from the data fields and shows only the lead status and reason
        /// text fields.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            layout.TopToolbar.ChangeBy( "SaveNewAndNew", x => x.WithENTER() );
            layout.FocusPropertyName = "ReasonText";
            layout.DataFields.Remove( "Order");
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto( "LeadStatusID" ),
                FieldConfiguration.Auto( "ReasonText" )
            };
            return layout;
            
        }
        
        #region General View backing properties

        /// <summary>
        /// A new GUID is generated for each new record; the key is hidden and disabled, so users
        /// never enter it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Lead Status Reason"), Sortable, DataField, DoNotEncode, Hidden, Disabled ]
        public virtual Guid LeadStatusReasonID { get; set; }
        
        /// <summary>
        /// Chosen through a progressive picklist; the foreign key maps the lead status Title into
        /// LeadStatusTitle for display.
        /// </summary>
        [PicklistField( PicklistName = typeof(LeadStatus.LeadStatusPickList),Mode=PicklistMode.Progressive),ForeignKey( typeof(Galsanex.Platform.Application.LeadStatus), "Title", "LeadStatusTitle", "Lead Status" ), IsRequired, NiceName("Lead Status"), Sortable, DataField, DoNotEncode ]
        public virtual Guid LeadStatusID { get; set; }
    
        /// <summary>
        /// Not virtual and not required; it is a display column that the edit form asks for as
        /// extra data.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Lead Status")]
        public string LeadStatusTitle { get; set; }
        
        [IsRequired, NiceName("Reason Text"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255), NewValue("")]
        public virtual string ReasonText { get; set; }
        
        [IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
        public virtual int Order { get; set; }
        
        /// <summary>
        /// New records start active; the grid renders the value as one of the two span markups, or
        /// "unknown".
        /// </summary>
        [IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public virtual bool Active { get; set; }
        
        /// <summary>
        /// Created and Modified default to the current time on new records and are read-only on
        /// forms.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.CurrentTime)]
        public virtual DateTime Created { get; set; }
        
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }
        
        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.CurrentTime)]
        public virtual DateTime Modified { get; set; }
        
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region For LeadStatus

        /// <summary>
        /// Grid state for reasons under one lead status: loads rows through GetByLeadStatusID and
        /// names LeadStatusID as the property matched against the type being operated on.
        /// </summary>
        public virtual StateConfiguration ForLeadStatus { get
            {
                var state = RunAdjustment(Grid);

                state.Command = "FORLEADSTATUS";
                state.LayoutCommand = "FORLEADSTATUSFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(LeadStatusReason.App), "GetByLeadStatusID");
                state.OperatingOnTypeMatchPropertyName = "LeadStatusID";

                return state;
            }}

        public virtual LayoutConfiguration ForLeadStatusForm { get
            {            
                var form = RunAdjustment(GridForm);
        
                form.LayoutCommand = "FORLEADSTATUSFORM";
                // Only items that are grids are changed; other form items pass through untouched.
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("LeadStatusTitle");
                    // The Delete menu entry is redirected to DeleteForLeadStatus and shown as
                    // Remove.
                    grid.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => { x.PropertyName ="DeleteForLeadStatus"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditForLeadStatus";
                    // The insert locates the entry still named Edit, so it must run before that
                    // entry is retitled on the next line.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                         new ContextMenuConfiguration { PropertyName = "EditForLeadStatus", Title = "Edit " } );
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return grid;
                });
                form.TopToolbar.ChangePropertyName("New", "NewForLeadStatus");
                // The default grid sort is applied only when the base form did not already set
                // one.
                if ( form.InitialSort == null )
                    AdjustGridSort( form );
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForLeadStatus");
                form.Label = LabelConfiguration.TextOnly("Lead Status Reasons");
                // BottomToolbar can be null here, so the Tree entry is removed only when a bottom
                // toolbar exists.
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");                
                // Focus is chosen after all item changes, so it reflects the final layout.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }}

        /// <summary>
        /// Mustache-style markup: the with block renders the Title of the __view object in bold.
        /// </summary>
        [TemplateField]
        public string NewForLeadStatusTemplate { get {
            return "<div class='tw-info-header'>Add Lead Status Reason to Lead Status <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
                }}

        public virtual StateConfiguration NewForLeadStatus
        {
            get
            {
                // Same as the base new state, but its command and layout route to the lead-status
                // form and its label is an icon with no text.
                var state = RunAdjustment( New );

                state.Command ="NEWFORLEADSTATUS";
                state.LayoutCommand = "NEWFORLEADSTATUSFORM";
                state.Label = LabelConfiguration.TextAndIcon( null, "tw-icon-addnew" );

                return state;
            }
        }

        public virtual LayoutConfiguration NewForLeadStatusForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                var pMap =  new ParameterMap( "LeadStatusReasonTitle", "LeadStatusReasonTitle" );

                form.LayoutCommand = "NEWFORLEADSTATUSFORM";
                // The lead status field is removed because this form works inside one lead status.
                form.Items.RemoveBy("LeadStatusID");

                form.Label.Text = "Add Lead Status Reason to Lead Status";

                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadStatusTemplate"));
                // Any item named LeadStatusReasonID is wrapped in a fill-layout fieldset with a
                // find-or-create label; if none exists the list is left as is.
                form.Items.ReplaceBy(x => x.PropertyName == "LeadStatusReasonID", new FieldSetConfiguration { 
                    Label = LabelConfiguration.TextOnly( "Find an existing Lead Status Reason or create a new one..." ), Layout = FieldSetLayout.Fill, Items = new List<LayoutFieldConfiguration>(){
                        FieldConfiguration.Auto("LeadStatusReasonID")
                        .WithSize( SizeConfiguration.Anchor95)                    
                }});
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter( "SaveNewAndNew" );
                // Computed after the template is inserted at index 0 and the fieldset replaced, so
                // focus follows the final item order.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual StateConfiguration EditForLeadStatus
        {
            get
            {
                // Edit state that routes to the edit form without the lead status field.
                var state = RunAdjustment( Edit );

                state.Command = "EDITFORLEADSTATUS";
                state.LayoutCommand = "EDITFORLEADSTATUSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }
        
        public virtual LayoutConfiguration EditForLeadStatusForm { get {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORLEADSTATUSFORM";
                form.Items.RemoveBy( "LeadStatusID" );
                // Marks the first focusable remaining item, which now cannot be the removed lead
                // status field.
                MarkFirstFocusField(form.Items);
                return form;
            } }

        public virtual ActionConfiguration DeleteForLeadStatus
        {
            get
            {
            // Base delete action with its own command and its label changed to Remove.
            var act = RunAdjustment( Delete );

            act.Command = "DELETEFORLEADSTATUS";
            act.Label.Text = "Remove";

            return act;

            }
        }
        #endregion

        #region Grid View
        // Lead Status Reason | Lead Status  | Reason Text | Order | Active
        public override List<GridColumnConfiguration> GridColumns { get
            {
                // The two ID columns are given width 0; the visible ones are title, reason text,
                // order and active.
                return new FastColumnList
                {
                    { "LeadStatusReasonID", 0 },
                    { "LeadStatusTitle", 120 },
                    { "LeadStatusID", 0 },
                    { "ReasonText", 120 },
                    { "Order", 120 },
                    { "Active", 54 }
                };
            }}

        public override string GridLabelText { get
            {
                return "Lead Status Reasons";
            }}
        
        /// <summary>
        /// Rows are first shown in ascending Order.
        /// </summary>
        public override SortBy GridInitialSort { get{ return new SortBy { PropertyName ="Order", Direction = SortDirection.Ascending };}}

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();

            // Adds an Active-status filter picklist right after the item matched as a spacer.
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Spacer, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true" ));

            return toolbar;
        }
        #endregion

        #region Edit View        

        public override string EditFormTitle { get { return "Edit Lead Status Reason"; } }
        
        /// <summary>
        /// Reuses the new form items, either the override list or the adjusted NewFormFields, and
        /// appends the modifiable fieldset keyed on LeadStatusReasonID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get
            {
                var list = OverrideNewFormItems ?? AdjustNewFormItems( NewFormFields );
                
                list.Add(GetModifiableFieldset( "LeadStatusReasonID" ));
                return list;
            }}

        /// <summary>
        /// Adds the audit fields and LeadStatusTitle only when they are not already listed, so none
        /// appears twice. Example: from { "LeadStatusReasonID" } the result has six entries.
        /// </summary>
        public override string[] EditFormAdditionalDataFields { get
            {
                var fields = NewFormAdditionalDataFields;
                var fieldlist = fields.ToList();
                if (!fieldlist.Contains("Created"))
                    fieldlist.Add("Created");
                if (!fieldlist.Contains("CreatedBy"))
                    fieldlist.Add("CreatedBy");
                if (!fieldlist.Contains("Modified"))
                    fieldlist.Add("Modified");
                if (!fieldlist.Contains("ModifiedBy"))
                    fieldlist.Add("ModifiedBy");
                if (!fieldlist.Contains("LeadStatusTitle"))
                    fieldlist.Add("LeadStatusTitle");
                fields = fieldlist.ToArray();
                return fields;
            }}

        #endregion

        #region New View

        public override string NewFormTitle { get { return "Add Lead Status Reason"; } }

        public override List<LayoutFieldConfiguration> NewFormFields { get
            {
                // Lead status, reason text, order and active, in that order; EditFormFields builds
                // on this list.
                return new List<LayoutFieldConfiguration> 
                {
                FieldConfiguration.Auto("LeadStatusID"),
                FieldConfiguration.Auto("ReasonText"),
                FieldConfiguration.Auto("Order"),
                FieldConfiguration.Auto("Active"),
                };
            }}

        public override string[] NewFormAdditionalDataFields
        {
            // Only the key is requested beyond the visible fields; the edit form adds audit fields
            // to this.
            get { return new string[] { "LeadStatusReasonID" }; }
        }

        #endregion
    }
}
