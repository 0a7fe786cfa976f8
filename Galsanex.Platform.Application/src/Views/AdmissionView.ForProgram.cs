/*
 * Builds alternate screen configurations for admissions shown inside a parent record's context: a
 * student, a program, a credit type or a term. Each getter starts from a base configuration (Edit,
 * EditForm, Delete, Grid, GridForm, New or NewForm) passed through RunAdjustment. It then sets its
 * own Command and LayoutCommand strings and drops the field or column tied to that parent. A state
 * getter names its layout through a LayoutCommand string that the matching form getter sets to the
 * same value. Grid forms rewire their context menu, double click and toolbar to the renamed New,
 * Edit and Delete members of the same context. The student group offers only edit and delete.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, tw_Admission, Guid>
    {
        #region For Students
        /// <summary>
        /// Edit state for the student context. It keeps what RunAdjustment(Edit) returns and
        /// changes only its command, layout command and label.
        /// </summary>
        public virtual StateConfiguration EditForStudent
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORSTUDENT";
                // Must equal the LayoutCommand set in EditForStudentForm, because these two
                // strings pair the state with its form, so rename them together.
                state.LayoutCommand = "EDITFORSTUDENTFORM";
                // Passing null text with an icon class gives an icon-only label.
                state.Label = LabelConfiguration.TextAndIcon(null, iconCss: "tw-icon-edit");
                return state;
            }
        }
        public virtual LayoutConfiguration EditForStudentForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORSTUDENTFORM";
                // StudentID is dropped, so this form no longer offers the field that ties the
                // admission to its student.
                form.Items.RemoveBy("StudentID");
                // Runs after the removal, so the first-focus mark is chosen from the remaining
                // items.
                CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.MarkFirstFocusField(form.Items);
                return form;
            }
        }
        public virtual ActionConfiguration DeleteForStudent
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORSTUDENT";
                // The base delete behaviour is kept. Only the command and visible text change, and
                // "Remove" matches the wording the grid context menus in this class use.
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion

        /// <summary>
        /// Grid state listing the admissions of one program. Rows come from invoking
        /// GetByAdmittedProgramID on Admission.App, and AdmittedProgramID is named as the admission
        /// property to match against the program in context.
        /// </summary>
        public virtual StateConfiguration ForProgram
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORPROGRAM";
                state.LayoutCommand = "FORPROGRAMFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByAdmittedProgramID");
                state.OperatingOnTypeMatchPropertyName = "AdmittedProgramID";
                return state;
            }
        }
        public virtual LayoutConfiguration ForProgramForm
        {
            get
            {
                // The grid form is reshaped for the program context: the lambda given to ChangeBy
                // is applied to items that are GridConfiguration, and its return value is what
                // goes back into the list.
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORPROGRAMFORM";
                form.Items.ChangeBy(
                    a => a is GridConfiguration, a =>
                    {
                        // This is a grid.
                        var grid = a as GridConfiguration;
                        // Remove the gridded relationship title.
                        grid.ColumnSetup.RemoveBy("AdmittedProgramTitle");
                        // Adjust the context menu
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            // The menu's delete entry now points at DeleteForProgram, whose action
                            // carries the DELETEFORPROGRAM command.
                            x.PropertyName = "DeleteForProgram";
                            x.Title = "Remove";
                            return x;
                        });
                        // And the doubleclick.
                        grid.DoubleClickPropertyName = "EditForProgram";
                        // Edit is "Edit"
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForProgram", Title = "Edit " });
                        // Relationship context item is "Edit Relationship"
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            // Only the original Edit entry matches here, because the entry
                            // inserted just above has PropertyName EditForProgram. The menu
                            // therefore ends with two items, one for the record and one for the
                            // relationship.
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    }
                );
                // Rename top new and delete commands.
                form.TopToolbar.ChangePropertyName("New", "NewForProgram");
                // AdjustGridSort runs only when the base form brought no initial sort, so an
                // existing sort is left as it is.
                if (form.InitialSort == null) CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForProgram");
                // The label is replaced outright rather than edited, so any base label text and
                // icon are not carried over.
                form.Label = LabelConfiguration.TextOnly("Admissions");
                // The bottom toolbar may be absent, hence the null check before removing the Tree
                // button.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                // Computed last, after every item and toolbar change, so the focus name refers to
                // the final item list.
                form.FocusPropertyName = CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.FirstFocusableField(form.Items);
                return form;
            }
        }
        /// <summary>
        /// In an interpolated string each doubled brace yields one literal brace, so {{{{Title}}}}
        /// renders as {{Title}}. The output keeps Handlebars-style placeholders that read Title
        /// from __view when the page renders, instead of inserting a C# value.
        /// </summary>
        [TemplateField]
        public string NewForProgramTemplate => $"<div class='tw-info-header'>Add Admission to Program <b>{{{{#with __view}}}}{{{{Title}}}}{{{{/with}}}}</b></div>";
        public virtual StateConfiguration NewForProgram
        {
            get
            {
                // New state for the program context. Its LayoutCommand NEWFORPROGRAMFORM is the
                // one NewForProgramForm sets.
                var state = RunAdjustment(New);
                state.Command = "NEWFORPROGRAM";
                state.LayoutCommand = "NEWFORPROGRAMFORM";
                // Icon-only label again, with the icon class passed by position instead of by
                // name.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        public virtual LayoutConfiguration NewForProgramForm
        {
            get
            {
                var form = RunAdjustment(NewForm);
                var titleAdjustment = new ParameterMap("AdmissionTitle", "AdmissionTitle");
                form.LayoutCommand = "NEWFORPROGRAMFORM";
                // AdmittedProgramID leaves the new form, so this form does not offer the program
                // field.
                form.Items.RemoveBy("AdmittedProgramID");
                form.Label.Text = "Add Admission to Program";
                // Index 0 puts the header above every other item. The name passed must match the
                // NewForProgramTemplate property marked TemplateField.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramTemplate"));
                // Toggle to existing admission
                form.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
                    Layout = FieldSetLayout.FlowForm,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // SetEnter on the next line names SaveNewAndNew, the name given here, so the
                // rename and the Enter binding must keep the same string.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                // Chosen after the header insert and the AdmissionID fieldset swap, so it is taken
                // from the final layout.
                form.FocusPropertyName = CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.FirstFocusableField(form.Items);
                return form;
            }
        }
        /// <summary>
        /// Program counterpart of EditForStudent. Its LayoutCommand links it to EditForProgramForm,
        /// and the grid's double click and inserted menu entry both name this property.
        /// </summary>
        public virtual StateConfiguration EditForProgram
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORPROGRAM";
                state.LayoutCommand = "EDITFORPROGRAMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, iconCss: "tw-icon-edit");
                return state;
            }
        }
        public virtual LayoutConfiguration EditForProgramForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORPROGRAMFORM";
                // Removing AdmittedProgramID before MarkFirstFocusField keeps the removed field
                // out of the focus choice.
                form.Items.RemoveBy("AdmittedProgramID");
                CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.MarkFirstFocusField(form.Items);
                return form;
            }
        }
        /// <summary>
        /// Target of the renamed Delete entries in ForProgramForm's context menu and top toolbar.
        /// </summary>
        public virtual ActionConfiguration DeleteForProgram
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORPROGRAM";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Grid state for one credit type. Rows come from GetByDefaultCreditTypeID on
        /// Admission.App, matched through DefaultCreditTypeID.
        /// </summary>
        public virtual StateConfiguration ForCreditType
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORCREDITTYPE";
                state.LayoutCommand = "FORCREDITTYPEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByDefaultCreditTypeID");
                state.OperatingOnTypeMatchPropertyName = "DefaultCreditTypeID";
                return state;
            }
        }
        /// <summary>
        /// Same reshaping as ForProgramForm with credit type names. The DefaultCreditTypeTitle
        /// column goes, and the menu, double click and toolbar point at the ForCreditType members.
        /// </summary>
        public virtual LayoutConfiguration ForCreditTypeForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORCREDITTYPEFORM";
                form.Items.ChangeBy(
                    a => a is GridConfiguration, a =>
                    {
                        // This is a grid.
                        var grid = a as GridConfiguration;
                        // Remove the gridded relationship title.
                        grid.ColumnSetup.RemoveBy("DefaultCreditTypeTitle");
                        // Adjust the context menu
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForCreditType";
                            x.Title = "Remove";
                            return x;
                        });
                        // And the doubleclick.
                        grid.DoubleClickPropertyName = "EditForCreditType";
                        // Edit is "Edit"
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForCreditType", Title = "Edit " });
                        // Relationship context item is "Edit Relationship"
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            // As in the program form, only the original Edit entry matches, not
                            // the inserted EditForCreditType entry.
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    }
                );
                // Rename top new and delete commands.
                form.TopToolbar.ChangePropertyName("New", "NewForCreditType");
                // The sort is adjusted only when the base form had none.
                if (form.InitialSort == null) CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForCreditType");
                form.Label = LabelConfiguration.TextOnly("Admissions");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.FirstFocusableField(form.Items);
                return form;
            }
        }
        [TemplateField]
        public string NewForCreditTypeTemplate => $"<div class='tw-info-header'>Add Admission to Credit Type <b>{{{{#with __view}}}}{{{{Title}}}}{{{{/with}}}}</b></div>";
        public virtual StateConfiguration NewForCreditType
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORCREDITTYPE";
                state.LayoutCommand = "NEWFORCREDITTYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        /// <summary>
        /// New form for the credit type context. Its LayoutCommand must stay equal to
        /// NewForCreditType's.
        /// </summary>
        public virtual LayoutConfiguration NewForCreditTypeForm
        {
            get
            {
                var form = RunAdjustment(NewForm);
                var titleAdjustment = new ParameterMap("AdmissionTitle", "AdmissionTitle");
                form.LayoutCommand = "NEWFORCREDITTYPEFORM";
                // DefaultCreditTypeID is removed from the new form, so this form does not offer
                // the credit type field.
                form.Items.RemoveBy("DefaultCreditTypeID");
                form.Label.Text = "Add Admission to Credit Type";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCreditTypeTemplate"));
                // Toggle to existing admission
                form.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
                    Layout = FieldSetLayout.FlowForm,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // The Enter key binds to the renamed command name from the previous line.
                form.TopToolbar.SetEnter("SaveNewAndNew");
                // Chosen after the header insert and the fieldset swap, as in NewForProgramForm.
                form.FocusPropertyName = CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.FirstFocusableField(form.Items);
                return form;
            }
        }
        public virtual StateConfiguration EditForCreditType
        {
            get
            {
                // Edit state reached from the credit type grid's double click and its
                // EditForCreditType menu entry.
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORCREDITTYPE";
                state.LayoutCommand = "EDITFORCREDITTYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, iconCss: "tw-icon-edit");
                return state;
            }
        }
        public virtual LayoutConfiguration EditForCreditTypeForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORCREDITTYPEFORM";
                // The credit type field is removed before the first-focus mark is set.
                form.Items.RemoveBy("DefaultCreditTypeID");
                CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.MarkFirstFocusField(form.Items);
                return form;
            }
        }
        public virtual ActionConfiguration DeleteForCreditType
        {
            get
            {
                var action = RunAdjustment(Delete);
                // DELETEFORCREDITTYPE is the command behind the Remove entries that
                // ForCreditTypeForm wires up.
                action.Command = "DELETEFORCREDITTYPE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Grid state for one term. Rows come from GetByAdmittedTermID on Admission.App, matched
        /// through AdmittedTermID.
        /// </summary>
        public virtual StateConfiguration ForTerm
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORTERM";
                state.LayoutCommand = "FORTERMFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByAdmittedTermID");
                state.OperatingOnTypeMatchPropertyName = "AdmittedTermID";
                return state;
            }
        }
        /// <summary>
        /// Same reshaping as the other grid forms with term names: the AdmittedTermTitle column is
        /// removed and the menu, double click and toolbar target the ForTerm members.
        /// </summary>
        public virtual LayoutConfiguration ForTermForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORTERMFORM";
                form.Items.ChangeBy(
                    a => a is GridConfiguration, a =>
                    {
                        // This is a grid.
                        var grid = a as GridConfiguration;
                        // Remove the gridded relationship title.
                        grid.ColumnSetup.RemoveBy("AdmittedTermTitle");
                        // Adjust the context menu
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForTerm";
                            x.Title = "Remove";
                            return x;
                        });
                        // And the doubleclick.
                        grid.DoubleClickPropertyName = "EditForTerm";
                        // Edit is "Edit"
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForTerm", Title = "Edit " });
                        // Relationship context item is "Edit Relationship"
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    }
                );
                // Rename top new and delete commands.
                form.TopToolbar.ChangePropertyName("New", "NewForTerm");
                // Kept between the two toolbar renames as in the other grid forms. The sort is
                // adjusted only when InitialSort is null.
                if (form.InitialSort == null) CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForTerm");
                form.Label = LabelConfiguration.TextOnly("Admissions");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = CrudViewBase<Admission, Admission.Full, Admission.App, tw_Admission>.FirstFocusableField(form.Items);
                return form;
            }
        }
        [TemplateField]
        public string NewForTermTemplate => $"<div class='tw-info-header'>Add Admission to Term <b>{{{{#with __view}}}}{{{{Title}}}}{{{{/with}}}}</b></div>";
        /// <summary>
        /// New state for the term context, the target of the top toolbar entry renamed to
        /// NewForTerm in ForTermForm.
        /// </summary>
        public virtual StateConfiguration NewForTerm
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORTERM";
                // NEWFORTERMFORM names the layout this state opens. A form getter using it must
                // set the same LayoutCommand string.
                state.LayoutCommand = "NEWFORTERMFORM";
                // Icon-only label with the add-new icon, matching the other New states.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
    }
}
