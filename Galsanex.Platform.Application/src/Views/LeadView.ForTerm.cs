/*
 * Builds the screen configurations for lists of leads shown under a super term and under a term,
 * plus the lead grid columns, edit form tabs and extra data fields. Each scoped member starts from
 * a base configuration passed through RunAdjustment, gives it its own Command and LayoutCommand,
 * and removes the field that identifies the parent. It then points toolbar and context menu
 * entries at the scoped members by property name. Those names and the uppercase command strings
 * must stay in step: a state's LayoutCommand has to equal the LayoutCommand its form sets, for
 * example NEWFORTERM pairs with NEWFORTERMFORM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.MailChimp.Lib;




namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, tw_Lead, Guid>
    {
        #region FOR SUPER TERM

        /// <summary>
        /// Grid layout for leads listed under a super term, built from the adjusted base GridForm
        /// and tagged FORSUPERTERMFORM. Only items that are GridConfiguration are reshaped; the
        /// lambda edits the grid and returns it as the replacement item.
        /// </summary>
        public virtual LayoutConfiguration ForSuperTermForm
        {
            get
            {
                LayoutConfiguration responseLayout = base.RunAdjustment(base.GridForm);
                responseLayout.LayoutCommand = "FORSUPERTERMFORM";
                responseLayout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid = a as GridConfiguration;
                    // The super term column is taken out of this grid, while the base GridColumns
                    // list still includes it for other grids.
                    grid.ColumnSetup.RemoveBy("SuperTermTitle");
                    // The Delete entry keeps its place in the menu but now calls
                    // DeleteForSuperTerm, and its title becomes Remove; the new name must match
                    // the action property defined further down.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForSuperTerm"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditForSuperTerm";
                    // The new EditForSuperTerm entry is inserted before the Edit entry is
                    // retitled. The predicate on the next line still matches only the original
                    // Edit item, because the inserted one has a different property name.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForSuperTerm", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return grid;
                });
                // Toolbar New and Delete are redirected to the scoped members, so the base New and
                // Delete states are not reachable from this toolbar.
                responseLayout.TopToolbar.ChangePropertyName("New", "NewForSuperTerm");
                // The base sort is only adjusted when the layout arrives without an initial sort,
                // so an existing sort is kept.
                if (responseLayout.InitialSort == null) AdjustGridSort(responseLayout);
                responseLayout.TopToolbar.ChangePropertyName("Delete", "DeleteForSuperTerm");
                responseLayout.Label = LabelConfiguration.TextOnly("Leads");
                // BottomToolbar may be null here, so the Tree entry is only removed when a bottom
                // toolbar exists.
                if (responseLayout.BottomToolbar != null) responseLayout.BottomToolbar.RemoveBy("Tree");
                // Focus is chosen last, after every item change, so it points at a field that is
                // still present in the final layout.
                responseLayout.FocusPropertyName = FirstFocusableField(responseLayout.Items);
                return responseLayout;
            }
        }

        #region NEW FOR SUPER TERM
        /// <summary>
        /// Header template inserted at the top of NewForSuperTermForm by its property name. The
        /// placeholder inside the block reads Title from __view, which fills in the parent's title.
        /// </summary>
        [TemplateField]
        public string NewForSuperTermTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Lead to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New-record state for the super term list; its LayoutCommand must equal the value set in
        /// NewForSuperTermForm. The label has null text and an icon only.
        /// </summary>
        public virtual StateConfiguration NewForSuperTerm
        {
            get
            {
                var newForSuperTerm = base.RunAdjustment(base.New);
                newForSuperTerm.Command = "NEWFORSUPERTERM";
                newForSuperTerm.LayoutCommand = "NEWFORSUPERTERMFORM";
                newForSuperTerm.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newForSuperTerm;
            }
        }

        public virtual LayoutConfiguration NewForSuperTermForm
        {
            get
            {
                // Form for adding a lead under a super term. SuperTermID is removed from the
                // items, and the template header goes in at index 0 so it sits above every field.
                LayoutConfiguration newLayout = base.RunAdjustment(base.NewForm);
                var parameterMap = new ParameterMap("LeadTitle", "LeadTitle");
                newLayout.LayoutCommand = "NEWFORSUPERTERMFORM";
                newLayout.Items.RemoveBy("SuperTermID");
                newLayout.Label.Text = "Add Lead to Super Term";
                // Adding template and replacing layout for the SaveNewAndContinue Command
                newLayout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForSuperTermTemplate)));
                // The LeadID field is replaced by a column field set that holds an auto field for
                // LeadID at Anchor95 width. If no item has the property name LeadID, the predicate
                // matches nothing.
                newLayout.Items.ReplaceBy(
                    x => x.PropertyName == "LeadID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly(
                                    "Find an existing Lead or create a new one..."
                                ),
                        Layout = FieldSetLayout.Column,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(LeadID))
                            .WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                // Replacing SaveNewAndContinue with SaveNewAndNew for proper Focus
                newLayout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Fixing Enter issue. The Enter is coming as part of the Toolbar and we need to move if it to the Command/Action to work in this Command/Window.
                newLayout.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is computed after the template insert and the LeadID replacement, so the
                // header template and the removed SuperTermID are not considered.
                newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
                return newLayout;
            }
        }

        #endregion NEW FOR SUPER TERM

        #region EDIT FOR SUPER TERM

        /// <summary>
        /// Edit state for the super term list, tagged EDITFORSUPERTERM and linked to
        /// EDITFORSUPERTERMFORM; the grid's double-click and its EditForSuperTerm menu entry use
        /// it.
        /// </summary>
        public virtual StateConfiguration EditForSuperTerm
        {
            get
            {
                var editForSuperTerm = base.RunAdjustment(base.Edit);
                editForSuperTerm.Command = "EDITFORSUPERTERM";
                editForSuperTerm.LayoutCommand = "EDITFORSUPERTERMFORM";
                editForSuperTerm.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return editForSuperTerm;
            }
        }

        public virtual LayoutConfiguration EditForSuperTermForm
        {
            get
            {
                // Edit form without the SuperTermID field. Unlike the grid and new forms, it marks
                // the focus field through MarkFirstFocusField instead of assigning
                // FocusPropertyName.
                var editLayout = base.RunAdjustment(base.EditForm);
                editLayout.LayoutCommand = "EDITFORSUPERTERMFORM";

                editLayout.Items.RemoveBy("SuperTermID");
                MarkFirstFocusField(editLayout.Items);
                return editLayout;
            }
        }

        #endregion EDIT FOR SUPER TERM

        #region DELETE FOR SUPER TERM

        /// <summary>
        /// Remove action for the super term grid. Only the Label text is changed, so the adjusted
        /// Delete action must already carry a Label object.
        /// </summary>
        public virtual ActionConfiguration DeleteForSuperTerm
        {
            get
            {
                var delete = base.RunAdjustment(base.Delete);
                delete.Command = "DELETEFORSUPERTERM";
                delete.Label.Text = "Remove";
                return delete;
            }
        }

        #endregion DELETE FOR SUPER TERM

        #endregion FOR SUPER TERM

        #region FOR TERM

        /// <summary>
        /// Grid state for leads of one term. It loads rows through Lead.App.GetByStartingTermID and
        /// matches the operating item on StartingTermID, and its LayoutCommand links it to
        /// ForTermForm.
        /// </summary>
        public virtual StateConfiguration ForTerm
        {
            get
            {
                var forTerm = base.RunAdjustment(base.Grid);
                forTerm.Command = "FORTERM";
                forTerm.LayoutCommand = "FORTERMFORM";
                forTerm.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetByStartingTermID");
                forTerm.OperatingOnTypeMatchPropertyName = "StartingTermID";

                return forTerm;
            }
        }

        /// <summary>
        /// Follows the same steps as ForSuperTermForm, keyed to the term: it drops the
        /// StartingTermTitle column and routes New, Edit, double-click and Delete to the ForTerm
        /// members.
        /// </summary>
        public virtual LayoutConfiguration ForTermForm
        {
            get
            {
                LayoutConfiguration responseLayout = base.RunAdjustment(base.GridForm);
                responseLayout.LayoutCommand = "FORTERMFORM";
                responseLayout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("StartingTermTitle");
                    // Renamed menu entry; DeleteForTerm must match the property name of the action
                    // defined below, or the entry points at nothing.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForTerm"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditForTerm";
                    // Inserted before the Edit retitle for the same reason as in the super term
                    // grid: the predicate then still finds only the original Edit entry.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTerm", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return grid;
                });
                responseLayout.TopToolbar.ChangePropertyName("New", "NewForTerm");
                if (responseLayout.InitialSort == null) AdjustGridSort(responseLayout);
                responseLayout.TopToolbar.ChangePropertyName("Delete", "DeleteForTerm");
                responseLayout.Label = LabelConfiguration.TextOnly("Leads");
                if (responseLayout.BottomToolbar != null) responseLayout.BottomToolbar.RemoveBy("Tree");
                responseLayout.FocusPropertyName = FirstFocusableField(responseLayout.Items);
                return responseLayout;
            }
        }

        #region NEW FOR TERM
        /// <summary>
        /// Header template for NewForTermForm, added by nameof so that renaming this property keeps
        /// the reference in step.
        /// </summary>
        [TemplateField]
        public string NewForTermTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Lead to Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New-record state for the term list; the NEWFORTERMFORM value must equal the
        /// LayoutCommand that NewForTermForm sets.
        /// </summary>
        public virtual StateConfiguration NewForTerm
        {
            get
            {
                var newForTerm = base.RunAdjustment(base.New);
                newForTerm.Command = "NEWFORTERM";
                newForTerm.LayoutCommand = "NEWFORTERMFORM";
                newForTerm.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newForTerm;
            }
        }

        public virtual LayoutConfiguration NewForTermForm
        {
            get
            {
                // Add form for the term list. StartingTermID is removed instead of SuperTermID,
                // and the LeadID field set and toolbar changes match the super term form.
                LayoutConfiguration newLayout = base.RunAdjustment(base.NewForm);
                var parameterMap = new ParameterMap("LeadTitle", "LeadTitle");
                newLayout.LayoutCommand = "NEWFORTERMFORM";
                newLayout.Items.RemoveBy("StartingTermID");
                newLayout.Label.Text = "Add Lead to Term";
                // Adding template and replacing layout for the SaveNewAndContinue Command
                newLayout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForTermTemplate)));
                newLayout.Items.ReplaceBy(
                    x => x.PropertyName == "LeadID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly(
                                    "Find an existing Lead or create a new one..."
                                ),
                        Layout = FieldSetLayout.Column,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(LeadID))
                            .WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                // Replacing SaveNewAndContinue with SaveNewAndNew for proper Focus
                newLayout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Fixing Enter issue. The Enter is coming as part of the Toolbar and we need to move if it to the Command/Action to work in this Command/Window.
                newLayout.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is computed only after all item and toolbar edits, as in the super term
                // form.
                newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
                return newLayout;
            }
        }

        #endregion NEW FOR TERM

        #region EDIT FOR TERM

        /// <summary>
        /// Edit state opened from the term grid by double-click and by the EditForTerm context menu
        /// entry.
        /// </summary>
        public virtual StateConfiguration EditForTerm
        {
            get
            {
                var editForTerm = base.RunAdjustment(base.Edit);
                editForTerm.Command = "EDITFORTERM";
                editForTerm.LayoutCommand = "EDITFORTERMFORM";
                editForTerm.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return editForTerm;
            }
        }

        public virtual LayoutConfiguration EditForTermForm
        {
            get
            {
                // Term edit form: it drops StartingTermID and marks the first focusable field in
                // place.
                var editLayout = base.RunAdjustment(base.EditForm);
                editLayout.LayoutCommand = "EDITFORTERMFORM";

                editLayout.Items.RemoveBy("StartingTermID");
                MarkFirstFocusField(editLayout.Items);
                return editLayout;
            }
        }

        #endregion EDIT FOR TERM

        #region DELETE FOR TERM

        /// <summary>
        /// Remove action for the term grid; like DeleteForSuperTerm, it relies on the adjusted
        /// Delete already having a Label.
        /// </summary>
        public virtual ActionConfiguration DeleteForTerm
        {
            get
            {
                var delete = base.RunAdjustment(base.Delete);
                delete.Command = "DELETEFORTERM";
                delete.Label.Text = "Remove";
                return delete;
            }
        }

        #endregion DELETE FOR TERM

        #endregion FOR TERM


        /// <summary>
        /// Grid columns as name and width pairs in display order. Most ID columns get width 0 while
        /// their titles get 120. ReenrollmentFromLeadTitle is a plain string rather than nameof, so
        /// the compiler will not catch a rename of that property.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns =>
            new FastColumnList
            {
                { nameof(LeadID), 0 },
                { nameof(SuperTermTitle), 120 },
                { nameof(SuperTermID), 0 },
                { nameof(ProgramTitle), 120 },
                { nameof(ProgramID), 0 },
                { nameof(DateOfLead), 120 },
                { nameof(Firstname), 120 },
                { nameof(Lastname), 120 },
                { nameof(HtmlNote), 120 },
                { nameof(NameNotKnown), 108 },
                { nameof(Gender), 120 },
                { nameof(DateOfBirth), 120 },
                { nameof(FamilyType), 120 },
                { nameof(StartingTermTitle), 120 },
                { nameof(StartingTermID), 0 },
                { nameof(IsSEVIS), 63 },
                { nameof(IsReenrollment), 126 },
                { "ReenrollmentFromLeadTitle", 120 },
                { nameof(ReenrollmentFromLeadID), 0 },
                { nameof(LeadSource), 120 },
                { nameof(LeadSourceID), 120 },
                { nameof(HeardAboutTitle), 120 },
                { nameof(HeardAboutID), 0 },
                { nameof(HeardAboutOther), 120 },
                { nameof(HeardAboutDate), 120 },
                { nameof(ClassOfTitle), 120 },
                { nameof(ClassOfID), 0 },
                { nameof(StudentTitle), 120 },
                { nameof(StudentID), 0 },
                { nameof(AdmissionTitle), 120 },
                { nameof(AdmissionID), 0 },
                { nameof(IsSelfApplicant), 135 },
                { nameof(MiddleName), 120 },
                { nameof(StudentIdentification), 120 },
                { nameof(GovernmentIdentification), 120 },
                { nameof(TrackingData), 120 }
            };

        public override string GridLabelText => "Leads";

        /// <summary>
        /// Base grid sort is ascending by super term title; the scoped grid forms call
        /// AdjustGridSort only when their adjusted layout has no initial sort.
        /// </summary>
        public override SortBy GridInitialSort =>
            new SortBy { PropertyName = nameof(SuperTermTitle), Direction = SortDirection.Ascending };

        public override string EditFormTitle => "Edit Lead";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when it is not null, otherwise from the
                // adjusted NewFormFields, so the edit form shows the new form's fields followed by
                // the tab block.
                var newItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // A single tab control 400 high holds the related-record subviews. Each one opens
                // its view's FORLEAD command, except Tasks, which opens FORPARENT and maps LeadID
                // to ParentID and SystemClassID to ParentSystemClassID. The last tab comes from
                // GetModifiableTab keyed on LeadID.
                newItems.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Tasks", typeof(TaskView), "FORPARENT").WithMap(
                                "LeadID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Lead Status Logs", typeof(LeadStatusLogView), "FORLEAD"),
                            SubviewConfiguration.SimpleAsFit("Lead Inquiries", typeof(LeadInquiryView), "FORLEAD"),
                            SubviewConfiguration.SimpleAsFit("People in this Lead", typeof(LeadJoinPersonView), "FORLEAD"),
                            SubviewConfiguration.SimpleAsFit("Lead Applications", typeof(LeadApplicationView), "FORLEAD"),
                            SubviewConfiguration.SimpleAsFit("Lead Contracts", typeof(LeadContractView), "FORLEAD"),
                            SubviewConfiguration.SimpleAsFit("Enrollments", typeof(EnrollmentView), "FORLEAD"),
                            SubviewConfiguration.SimpleAsFit("Reference Requests", typeof(ReferenceRequestView), "FORLEAD"),
                            GetModifiableTab(nameof(LeadID))
                        }
                    });
                return newItems;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies the new form's extra fields and appends audit and title fields only when
                // they are missing, so nothing is duplicated and the original order is kept. For
                // example, the input [Created, Firstname] becomes [Created, Firstname, CreatedBy,
                // Modified, ModifiedBy, SuperTermTitle, …]. NewFormAdditionalDataFields must not
                // be null, since ToList is called on it directly.
                var fields = this.NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(SuperTermTitle))) list.Add(nameof(SuperTermTitle));
                if (!list.Contains(nameof(ProgramTitle))) list.Add(nameof(ProgramTitle));
                if (!list.Contains(nameof(StartingTermTitle))) list.Add(nameof(StartingTermTitle));
                if (!list.Contains(nameof(HeardAboutTitle))) list.Add(nameof(HeardAboutTitle));
                if (!list.Contains(nameof(ClassOfTitle))) list.Add(nameof(ClassOfTitle));
                if (!list.Contains(nameof(StudentTitle))) list.Add(nameof(StudentTitle));
                if (!list.Contains(nameof(AdmissionTitle))) list.Add(nameof(AdmissionTitle));
                fields = list.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle => "Add Lead";

    }
}
