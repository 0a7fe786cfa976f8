/*
 * Configures how Donation records are listed, created, edited and removed when shown under a
 * related record: a donation recur template, an invoice, or a generic parent. Each section pairs a
 * state, which sets a Command and a LayoutCommand, with a layout whose LayoutCommand holds the
 * same string; NewForInvoice names "NEWFORINVOICEFORM", which NewForInvoiceForm also sets. Each
 * layout starts from a base GridForm, NewForm or EditForm, strips the field or columns for the
 * association key, and renames toolbar and context menu entries to the context-specific actions
 * below. Those renames are plain strings, so they must keep matching the property names declared
 * in this class.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Galsanex.Platform;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public partial class DonationView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Donation, Donation.Full, Donation.App, tw_Donation, System.Guid>
    {
        #region DonationRecurTemplateID Association

        /// <summary>
        /// Grid layout for donations under a recur template, built from GridForm after
        /// RunAdjustment. It drops the DonationRecurTemplateTitle column and sends both the context
        /// menu and top toolbar Delete entries to DeleteForDonationRecurTemplate.
        /// </summary>
        public virtual LayoutConfiguration ForDonationRecurTemplateForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORDONATIONRECURTEMPLATEFORM";
                
                // The lambda runs on items matched by the predicate and returns the grid it
                // changed, so the cast cannot fail for matched items.
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                                    {
                                           var grid = (GridConfiguration)a;
                                           grid.ColumnSetup.RemoveBy("DonationRecurTemplateTitle");
                                           // The "Remove" title here matches the label text that
                                           // DeleteForDonationRecurTemplate sets on its action.
                                           grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x=> 
                                                                                                     { 
                                                                                                           x.PropertyName = "DeleteForDonationRecurTemplate";
                                                                                                           x.Title = "Remove";
                                                                                                           return x;
                                                                                                     });
                                           // Double-click goes to EditParentDynamic rather than
                                           // the plain edit entry.
                                           grid.DoubleClickPropertyName = "EditParentDynamic";
                                           return grid;
                                   });

                // A sort already set by the base layout is kept; AdjustGridSort runs only when
                // InitialSort is null.
                if(form.InitialSort == null) AdjustGridSort(form);
                // The new name is the DeleteForDonationRecurTemplate property declared further
                // down in this section.
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationRecurTemplate");
                form.Label = LabelConfiguration.TextOnly("Donations");
                // BottomToolbar can be null, so the "Tree" removal is guarded.
                if(form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                // Focus is worked out after every item change, so it is picked from the final item
                // list.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Header markup with a Handlebars-style block that reads RecurType from __view.
        /// NewForDonationRecurTemplateForm places it by this property name through
        /// FieldConfiguration.TemplateField.
        /// </summary>
        [TemplateField()]
        public string NewForDonationRecurTemplateTemplate { get { return @"<div class='tw-info-header'>Add Donation to Donation Recur Template <b>{{#with __view}}{{RecurType}}{{/with}}</b></div>"; }}
        /// <summary>
        /// State for adding a donation under a recur template; its LayoutCommand matches the one
        /// NewForDonationRecurTemplateForm sets.
        /// </summary>
        public virtual StateConfiguration NewForDonationRecurTemplate
        {
            get
            {
                var newState = RunAdjustment(New);

                newState.Command = "NEWFORDONATIONRECURTEMPLATE";
                newState.LayoutCommand = "NEWFORDONATIONRECURTEMPLATEFORM";
                // A null text with an icon name gives an icon-only add button.
                newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newState;
            }
        }
        /// <summary>
        /// New form under a recur template: the DonationRecurTemplateID field is removed, the
        /// header template is put first, and DonationID is wrapped in a labelled field set.
        /// </summary>
        public virtual LayoutConfiguration NewForDonationRecurTemplateForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                var titleDistance = new ParameterMap("DonationTitle", "DonationTitle");

                form.LayoutCommand = "NEWFORDONATIONRECURTEMPLATEFORM";
                form.Items.RemoveBy("DonationRecurTemplateID");

                form.Label.Text = "Add Donation to Donation Recur Template";
                // InsertAt(0) puts the header above every other item, including the field set
                // added next.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationRecurTemplateTemplate"));
                // The DonationID item is swapped for a HorizontalRow100 field set that holds a
                // single DonationID auto field at Anchor95 width.
                form.Items.ReplaceBy(x => x.PropertyName == "DonationID", 
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),   
                                        Layout = FieldSetLayout.HorizontalRow100,    
                                        Items = new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                                                }
                                    });
                // Save-and-continue becomes save-and-new, and Enter is bound to that same entry.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                // Run after InsertAt and ReplaceBy so the choice reflects the reordered items.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        /// <summary>
        /// Edit state whose LayoutCommand points at EditForDonationRecurTemplateForm.
        /// </summary>
        public virtual StateConfiguration EditForDonationRecurTemplate
        {
            get
            {
                var editState = RunAdjustment(Edit);

                editState.Command = "EDITFORDONATIONRECURTEMPLATE";
                editState.LayoutCommand = "EDITFORDONATIONRECURTEMPLATEFORM";
                editState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return editState;
            }
        }
        /// <summary>
        /// Edit form without the DonationRecurTemplateID field; focus is set with
        /// MarkFirstFocusField on the items rather than through FocusPropertyName.
        /// </summary>
        public virtual LayoutConfiguration EditForDonationRecurTemplateForm
        {
            get
            {
                var form = RunAdjustment(EditForm);

                form.LayoutCommand = "EDITFORDONATIONRECURTEMPLATEFORM";
                form.Items.RemoveBy("DonationRecurTemplateID");
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Delete action with its own command string and a "Remove" label, reached from the renamed
        /// grid and toolbar entries above.
        /// </summary>
        public virtual ActionConfiguration DeleteForDonationRecurTemplate
        {
            get
            {
                var deleteAction = RunAdjustment(Delete);

                deleteAction.Command = "DELETEFORDONATIONRECURTEMPLATE";
                deleteAction.Label.Text = "Remove";

                return deleteAction;
            }
        }

        #endregion DonationRecurTemplateID Banner

        #region InvoiceID Banner

        /// <summary>
        /// Grid state for donations of one invoice. Its Method calls GetByInvoiceID on
        /// Donation.App, and OperatingOnTypeMatchPropertyName is set to "InvoiceID".
        /// </summary>
        public virtual StateConfiguration ForInvoice
        {
            get
            {
                var forInvoiceState = RunAdjustment(Grid);

                forInvoiceState.Command = "FORINVOICE";
                forInvoiceState.LayoutCommand = "FORINVOICEFORM";
                forInvoiceState.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByInvoiceID");
                forInvoiceState.OperatingOnTypeMatchPropertyName = "InvoiceID";

                return forInvoiceState;
            }
        }
        /// <summary>
        /// Same shape as the recur template grid, but it drops the InvoiceTitle column and routes
        /// Delete to DeleteForInvoice.
        /// </summary>
        public virtual LayoutConfiguration ForInvoiceForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORINVOICEFORM";
                
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                                    {
                                           var grid = (GridConfiguration)a;
                                           grid.ColumnSetup.RemoveBy("InvoiceTitle");
                                           // Context menu Delete is renamed to DeleteForInvoice
                                           // and titled "Remove" to match that action's label.
                                           grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x=> 
                                                                                                     { 
                                                                                                           x.PropertyName = "DeleteForInvoice";
                                                                                                           x.Title = "Remove";
                                                                                                           return x;
                                                                                                     });
                                           grid.DoubleClickPropertyName = "EditParentDynamic";
                                           return grid;
                                   });

                // Sort is only adjusted when the base layout has none.
                if(form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForInvoice");
                form.Label = LabelConfiguration.TextOnly("Donations");
                // Null-guarded because BottomToolbar may be absent.
                if(form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Header markup that shows InvoiceNumber from __view; NewForInvoiceForm inserts it by this
        /// property name.
        /// </summary>
        [TemplateField()]
        public string NewForInvoiceTemplate { get { return @"<div class='tw-info-header'>Add Donation to Invoice <b>{{#with __view}}{{InvoiceNumber}}{{/with}}</b></div>"; }}
        /// <summary>
        /// Add state under an invoice, paired with NewForInvoiceForm through "NEWFORINVOICEFORM".
        /// </summary>
        public virtual StateConfiguration NewForInvoice
        {
            get
            {
                var newState = RunAdjustment(New);

                newState.Command = "NEWFORINVOICE";
                newState.LayoutCommand = "NEWFORINVOICEFORM";
                newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newState;
            }
        }
        /// <summary>
        /// New form under an invoice: the InvoiceID field is removed, the header comes first, and
        /// DonationID sits in a find-or-create field set.
        /// </summary>
        public virtual LayoutConfiguration NewForInvoiceForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                var titleDistance = new ParameterMap("DonationTitle", "DonationTitle");

                form.LayoutCommand = "NEWFORINVOICEFORM";
                form.Items.RemoveBy("InvoiceID");

                form.Label.Text = "Add Donation to Invoice";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForInvoiceTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "DonationID", 
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),   
                                        Layout = FieldSetLayout.HorizontalRow100,    
                                        Items = new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                                                }
                                    });
                // Save-and-continue is replaced by save-and-new, which Enter also triggers.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                // Focus is chosen from the items after all the inserts and replacements.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        /// <summary>
        /// Edit state paired with EditForInvoiceForm.
        /// </summary>
        public virtual StateConfiguration EditForInvoice
        {
            get
            {
                var editState = RunAdjustment(Edit);

                editState.Command = "EDITFORINVOICE";
                editState.LayoutCommand = "EDITFORINVOICEFORM";
                editState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return editState;
            }
        }
        /// <summary>
        /// Edit form with the InvoiceID field removed before the first focus field is marked.
        /// </summary>
        public virtual LayoutConfiguration EditForInvoiceForm
        {
            get
            {
                var form = RunAdjustment(EditForm);

                form.LayoutCommand = "EDITFORINVOICEFORM";
                form.Items.RemoveBy("InvoiceID");
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Invoice-scoped delete with its own command and a "Remove" label.
        /// </summary>
        public virtual ActionConfiguration DeleteForInvoice
        {
            get
            {
                var deleteAction = RunAdjustment(Delete);

                deleteAction.Command = "DELETEFORINVOICE";
                deleteAction.Label.Text = "Remove";

                return deleteAction;
            }
        }

        #endregion InvoiceID Banner


        #region Parent Banner

        /// <summary>
        /// Unlike the two sections above, this starts from Grid itself, not from
        /// RunAdjustment(Grid), and it sets no OperatingOnTypeMatchPropertyName.
        /// </summary>
        public virtual StateConfiguration ForParent
        { 
            get
            { 
                var forParentState = Grid;

                forParentState.Command = "FORPARENT";
                forParentState.LayoutCommand = "FORPARENTFORM";
                forParentState.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByParentID"); //Configure to use GetByParentID...

                return forParentState;
            }
        }
        /// <summary>
        /// Grid layout for donations under a parent, built from GridForm directly. The three parent
        /// columns come out of the grid and out of DataFields. Double-click opens EditDonation, a
        /// new "Edit Donation" menu entry is added, and the existing Edit entry is retitled as
        /// editing the relationship.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            { 
                var form = GridForm;
                form.LayoutCommand = "FORPARENTFORM";

                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                                    {
                                           var grid = (GridConfiguration)a;
                                           grid.ColumnSetup.RemoveBy("ParentID");
                                           grid.ColumnSetup.RemoveBy("ParentTitle");
                                           grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                                           grid.DoubleClickPropertyName = "EditDonation";
                                           // The new entry is found by PropertyName, so retitling
                                           // the "Edit" entry next does not affect where it is
                                           // placed.
                                           grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditDonation", Title = "Edit Donation" });
                                           grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                                                                                    {
                                                                                                        x.Title = "Edit Relationship to Donation";
                                                                                                        return x;
                                                                                                    });
                                           return grid;
                                   });
                
                // Runs unconditionally here, even if the base layout already set InitialSort.
                AdjustGridSort(form);
                // The same three names are removed from DataFields as from the grid columns.
                var fieldList = form.DataFields;
                fieldList.Remove("ParentID");
                fieldList.Remove("ParentTitle");
                fieldList.Remove("ParentSystemClassTitle");

                // Order matters: EditDonation is placed before the entry named "Edit" first,
                // because once "Edit" is renamed to EditForParent that predicate would match
                // nothing.
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditDonation"));
                form.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                // NewForParent is placed first in the toolbar, and the EditParentDynamic entry is
                // dropped.
                form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                form.TopToolbar.RemoveBy("EditParentDynamic");
                form.Label = LabelConfiguration.TextOnly("Donations");
                // The cleaned list is assigned back, so later changes act on what
                // CleanupToolbarList returns.
                form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);
                // BottomToolbar may be null.
                if(form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");

                return form;
            }
        }

        /// <summary>
        /// Add state under a parent, built from New directly, not through RunAdjustment.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var newState = New;

                newState.Command = "NEWFORPARENT";
                newState.LayoutCommand = "NEWFORPARENTFORM";
                newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return newState;
            }
        }
        /// <summary>
        /// New form under a parent: ParentID and ParentSystemClassID are removed, and DonationID is
        /// wrapped in the same find-or-create field set as the other sections, with no header
        /// template.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var form = NewForm;

                var titleDistance = new ParameterMap("DonationTitle", "DonationTitle");

                form.LayoutCommand = "NEWFORPARENTFORM";
                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");

                form.Items.ReplaceBy(x => x.PropertyName == "DonationID", 
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),   
                                        Layout = FieldSetLayout.HorizontalRow100,    
                                        Items = new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                                                }
                                    });
                
                // Focus is set by name to DonationID, the auto field inside the field set, instead
                // of using FirstFocusableField.
                form.FocusPropertyName = "DonationID";


                return form;
            }
        }
        /// <summary>
        /// Edit state for the relationship row, shown with the edit-relation icon only.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var editState = Edit;

                editState.Command = "EDITFORPARENT";
                editState.LayoutCommand = "EDITFORPARENTFORM";
                editState.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");

                return editState;
            }
        }
        /// <summary>
        /// Edit form with both parent key fields removed before the first focus field is marked.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var form = EditForm;

                form.LayoutCommand = "EDITFORPARENTFORM";
                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");
                
                MarkFirstFocusField(form.Items);

                return form;
            }
        }
        /// <summary>
        /// Edit buttons use the same icon-only edit-relation label as EditForParent.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation"); 
            }
        }

        /// <summary>
        /// Link that opens DonationView with the EDIT command in a window, needs a selected row,
        /// and is used by the parent grid's double-click, context menu and toolbar.
        /// </summary>
        public virtual ViewLinkConfiguration EditDonation 
        { 
            get 
            {
                return new ViewLinkConfiguration
                            {
                                ViewName = typeof(DonationView),
                                Command = "EDIT",
                                Label = LabelConfiguration.TextAndIcon("Edit Donation", "tw-icon-edit"),
                                Launch = LaunchConfiguration.Window,
                                Selection = SelectionConfiguration.RequiredAndEnableOn()
                            };
            }
        }

        /// <summary>
        /// Link that opens DonationView with the NEW command in a window; "*" is the only entry in
        /// its IgnoreParameters list.
        /// </summary>
        public virtual ViewLinkConfiguration NewDonation
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Donation", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }


        /// <summary>
        /// Parent-scoped delete built from Delete directly; setting Label.Text to null leaves only
        /// what the base label keeps apart from its text.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var deleteButton = this.Delete;
                
                deleteButton.Command = "DELETEFORPARENT";
                deleteButton.Label.Text = null;

                return deleteButton; 
            }
        }

        #endregion Parent Banner
    }
}
