/*
 * Adds LeadContract properties and view scenarios that show lead contracts under a parent record:
 * a multi part form instance, a person, or a lead. Each scenario property starts from the
 * configuration RunAdjustment returns for a base scenario (Grid, GridForm, New, NewForm, Edit,
 * EditForm or Delete) and overrides its command strings, label and items. A state's LayoutCommand
 * matches the LayoutCommand set by its paired form property, such as FORPERSONFORM in ForPerson
 * and ForPersonForm, and that shared string links the two. The grid forms point their toolbar
 * buttons, context menu and double-click at the scenario-specific New, Edit and Delete siblings,
 * so actions started from a filtered grid stay in that scenario.
 */
using System;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Default View configuration for the LeadContract model
    /// </summary>
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, Data.tw_LeadContract, Guid>
    {
        #region Properties
        /// <summary>
        /// Stored as a string rather than a DateTime, limited to 50 characters, and set to an empty
        /// string on new records.
        /// </summary>
        [NiceName("Tuition Insurance Due Date Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public virtual string TuitionInsuranceDueDateOverride { get; set; }

        /// <summary>
        /// Nullable key to Person, shown as "Claimed By". The ForeignKey attribute names
        /// ResponsiblePersonTitle as its display companion, and the ForPerson scenario filters rows
        /// on this property.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadContractResponsiblePersonsPickList), Mode = PicklistMode.Content)]
        [ForeignKey(typeof(Person), null, "ResponsiblePersonTitle", "Responsible Person")]
        [NiceName("Claimed By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ResponsiblePersonID { get; set; }

        /// <summary>
        /// Display text paired with ResponsiblePersonID; ForPersonForm removes this column from its
        /// grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Responsible Person")]
        public string ResponsiblePersonTitle { get; set; }
        
        /// <summary>
        /// Required flag that starts as false on new records and shows as Yes or No, with "unknown"
        /// as the third display text.
        /// </summary>
        [IsRequired]
        [NiceName("Release To Parents")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool ReleaseToParents { get; set; }
        
        /// <summary>
        /// Nullable key to a payment schedule; the schedule's Title is shown through
        /// LeadContractPaymentScheduleTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadContractPaymentSchedule.LeadContractPaymentSchedulePickList), Mode = PicklistMode.Content)]
        [ForeignKey(typeof(LeadContractPaymentSchedule), "Title", "LeadContractPaymentScheduleTitle", "Lead Contract Payment Schedule")]
        [NiceName("Payment Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? LeadContractPaymentScheduleID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead Contract Payment Schedule")]
        public string LeadContractPaymentScheduleTitle { get; set; }
        
        /// <summary>
        /// The Created, CreatedBy, Modified and ModifiedBy fields are all disabled in forms. The
        /// two dates are required and start at the current time on new records.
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
        public virtual Guid? CreatedBy { get; set; }
        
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
        public virtual Guid? ModifiedBy { get; set; }
        #endregion
    
        #region Scenarios
        // ****************************************************************
        public virtual StateConfiguration ForMultiPartFormInstance
        {
            get
            {
                // The grid state is reused, and only its command, layout link and data source are
                // replaced.
                var s = RunAdjustment(Grid);
                
                s.Command = "FORMULTIPARTFORMINSTANCE";
                // Must equal the LayoutCommand set in ForMultiPartFormInstanceForm, or this state
                // will not find its layout.
                s.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
                // Rows come from LeadContract.App.GetByMultiPartFormInstanceID instead of the base
                // grid method.
                s.Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "GetByMultiPartFormInstanceID");
                // Names the LeadContract property that is matched against the parent record this
                // grid operates on.
                s.OperatingOnTypeMatchPropertyName = "MultiPartFormInstanceID";

                return s;
            }
        }
        
        public virtual LayoutConfiguration ForMultiPartFormInstanceForm
        {
            get
            {
                var f = RunAdjustment(GridForm);
                f.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";

                
                // Only grid items are changed. The grid drops the parent title column, its Delete
                // entry becomes DeleteForMultiPartFormInstance titled "Remove", and double-click
                // opens EditForMultiPartFormInstance. The scenario edit entry is inserted after
                // the generic Edit entry before that entry is retitled. The retitle changes only
                // Title, so its PropertyName == "Edit" test still matches the generic entry and
                // not the new one.
                f.Items.ChangeBy(a => a is GridConfiguration, a=> {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("MultiPartFormInstanceTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForMultiPartFormInstance";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForMultiPartFormInstance";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForMultiPartFormInstance", Title = "Edit "});
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
            
                
                // Points the New button at the scenario state, so records created here go through
                // NewForMultiPartFormInstanceForm.
                f.TopToolbar.ChangePropertyName("New", "NewForMultiPartFormInstance");
                // A sort already set on the base form is kept; AdjustGridSort runs only when none
                // exists.
                if (f.InitialSort == null) AdjustGridSort(f);
          
                f.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartFormInstance");
                

                f.Label = LabelConfiguration.TextOnly("Lead Contracts");
                // BottomToolbar can be null here, so it is checked before the Tree entry is
                // removed.
                if (f.BottomToolbar != null) f.BottomToolbar.RemoveBy("Tree");
                
                // Computed after all item changes, so focus reflects the final layout.
                f.FocusPropertyName = FirstFocusableField(f.Items);
           
               return f;
                
            }
        }

        /// <summary>
        /// The header reads Description from the __view context through the {{#with}} block.
        /// </summary>
        [TemplateField]
        public string NewForMultiPartFormInstanceTemplate => "<div class='tw-info-header'>Add Lead Contract to Multi Part Form Instance <b>{{#with __view}}{{Description}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForMultiPartFormInstance
        {
            get
            {
                // Reuses the base New state; its label is icon-only because the text is null.
                var s = RunAdjustment(New);
                
                s.Command = "NEWFORMULTIPARTFORMINSTANCE";
                s.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return s;
            }
        }
        
        public virtual LayoutConfiguration NewForMultiPartFormInstanceForm
        {
            get 
            {
                var f = RunAdjustment(NewForm);
                var p = new ParameterMap("LeadContractTitle", "LeadContractTitle"); // when transmitting to a replace operation, the grid control must have a property LeadContractTitle
                f.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                
                 
                // Removes the parent key field from the items of the new form.
                f.Items.RemoveBy("MultiPartFormInstanceID");
                f.Label.Text = "Add Lead Contract to Multi Part Form Instance";
            
                  // Inserted at index 0, so the header template comes before every other item.
                  f.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormInstanceTemplate"));
                                          
                // Replaces the plain LeadContractID field with a horizontal field set that holds
                // the same field at Anchor95 size, under a search-or-create label.
                f.Items.ReplaceBy(x => x.PropertyName == "LeadContractID", new FieldSetConfiguration { 
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Contract or create a new one..."), 
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("LeadContractID").WithSize(SizeConfiguration.Anchor95) 
                    }
                });
            
                
                // SaveNewAndContinue is swapped for SaveNewAndNew, and Enter triggers it, so
                // several records can be added in a row.
                f.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                f.TopToolbar.SetEnter("SaveNewAndNew");
                // Evaluated after the template insert and the field-set replacement, so the
                // reordered items decide focus.
                f.FocusPropertyName = FirstFocusableField(f.Items);
                
                return f;
            }
        }
        
        public virtual StateConfiguration EditForMultiPartFormInstance
        {
            get 
            {
                // Only the command strings and the icon-only label differ from the base Edit
                // state.
                var s = RunAdjustment(Edit);
                    
                s.Command = "EDITFORMULTIPARTFORMINSTANCE";
                s.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                
                return s;
            }
        }
        
        public virtual LayoutConfiguration EditForMultiPartFormInstanceForm
        {
            get 
            {
                var f = RunAdjustment(EditForm);
                f.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
                    
                // The parent key is removed from the edit form as well, matching the new form.
                f.Items.RemoveBy("MultiPartFormInstanceID");
                
                // Focus is marked on the items here, unlike the grid and new forms, which assign
                // FocusPropertyName.
                MarkFirstFocusField(f.Items);
                
                return f;
            }
        }
        
        public virtual ActionConfiguration DeleteForMultiPartFormInstance
        {
            get 
            {
                // Reuses the base Delete action under its own command and relabels it "Remove", as
                // the grid menu does. This assumes the base action's Label is not null.
                var a = RunAdjustment(Delete);
                
                a.Command = "DELETEFORMULTIPARTFORMINSTANCE";
                a.Label.Text = "Remove";
                
                return a;
            }
        }
        
        // ****************************************************************
        public virtual StateConfiguration ForPerson
        {
            get
            {
                // Same pattern as ForMultiPartFormInstance, but rows are keyed on
                // ResponsiblePersonID and loaded through GetByResponsiblePersonID.
                var s = RunAdjustment(Grid);
                
                s.Command = "FORPERSON";
                // Must equal the LayoutCommand set in ForPersonForm.
                s.LayoutCommand = "FORPERSONFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "GetByResponsiblePersonID");
                s.OperatingOnTypeMatchPropertyName = "ResponsiblePersonID";

                return s;
            }
        }
        
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                // Mirrors ForMultiPartFormInstanceForm with the person-specific names: the
                // ResponsiblePersonTitle column is removed, and Delete, Edit and double-click are
                // redirected to the ForPerson siblings.
                var f = RunAdjustment(GridForm);
                f.LayoutCommand = "FORPERSONFORM";

                
                f.Items.ChangeBy(a => a is GridConfiguration, a=> {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ResponsiblePersonTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForPerson";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForPerson";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPerson", Title = "Edit "});
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
            
                
                f.TopToolbar.ChangePropertyName("New", "NewForPerson");
                // As with the other grid form, an existing initial sort is left in place.
                if (f.InitialSort == null) AdjustGridSort(f);
          
                f.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                

                f.Label = LabelConfiguration.TextOnly("Lead Contracts");
                if (f.BottomToolbar != null) f.BottomToolbar.RemoveBy("Tree");
                
                f.FocusPropertyName = FirstFocusableField(f.Items);
           
               return f;
                
            }
        }

        /// <summary>
        /// Header template inserted at the top of NewForPersonForm.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate => "<div class='tw-info-header'>Add Lead Contract to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForPerson
        {
            get
            {
                // Base New state relabelled with the add-new icon and linked to NEWFORPERSONFORM.
                var s = RunAdjustment(New);
                
                s.Command = "NEWFORPERSON";
                s.LayoutCommand = "NEWFORPERSONFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return s;
            }
        }
        
        public virtual LayoutConfiguration NewForPersonForm
        {
            get 
            {
                var f = RunAdjustment(NewForm);
                var p = new ParameterMap("LeadContractTitle", "LeadContractTitle"); // when transmitting to a replace operation, the grid control must have a property LeadContractTitle
                f.LayoutCommand = "NEWFORPERSONFORM";
                
                 
                // Removes ResponsiblePersonID from the new form's items.
                f.Items.RemoveBy("ResponsiblePersonID");
                f.Label.Text = "Add Lead Contract to Person";
            
                  f.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                                          
                // Same field-set replacement as the multi part form scenario, which keeps the two
                // new forms consistent.
                f.Items.ReplaceBy(x => x.PropertyName == "LeadContractID", new FieldSetConfiguration { 
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Contract or create a new one..."), 
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("LeadContractID").WithSize(SizeConfiguration.Anchor95) 
                    }
                });
            
                
                // Enter is bound to SaveNewAndNew after that button replaces SaveNewAndContinue.
                f.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                f.TopToolbar.SetEnter("SaveNewAndNew");
                f.FocusPropertyName = FirstFocusableField(f.Items);
                
                return f;
            }
        }
        
        public virtual StateConfiguration EditForPerson
        {
            get 
            {
                // Base Edit state under the person-specific command strings.
                var s = RunAdjustment(Edit);
                    
                s.Command = "EDITFORPERSON";
                s.LayoutCommand = "EDITFORPERSONFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                
                return s;
            }
        }
        
        public virtual LayoutConfiguration EditForPersonForm
        {
            get 
            {
                var f = RunAdjustment(EditForm);
                f.LayoutCommand = "EDITFORPERSONFORM";
                    
                // Removes ResponsiblePersonID before focus is marked, so that field is never
                // chosen for focus.
                f.Items.RemoveBy("ResponsiblePersonID");
                
                MarkFirstFocusField(f.Items);
                
                return f;
            }
        }
        
        public virtual ActionConfiguration DeleteForPerson
        {
            get 
            {
                // Delete action for the person grid, relabelled "Remove" to match its context menu
                // entry.
                var a = RunAdjustment(Delete);
                
                a.Command = "DELETEFORPERSON";
                a.Label.Text = "Remove";
                
                return a;
            }
        }
        
        // ****************************************************************
        public virtual StateConfiguration ForLead
        {
            get
            {
                // Grid state for a lead: rows come from GetByLeadID and are matched on LeadID,
                // with FORLEADFORM as the linked layout command.
                var s = RunAdjustment(Grid);
                
                s.Command = "FORLEAD";
                s.LayoutCommand = "FORLEADFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "GetByLeadID");
                s.OperatingOnTypeMatchPropertyName = "LeadID";

                return s;
            }
        }
        #endregion
    }
}
