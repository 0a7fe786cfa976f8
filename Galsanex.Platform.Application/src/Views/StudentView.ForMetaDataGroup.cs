/*
 * Builds the screens that list, add, edit and remove students in the context of a parent record:
 * an application role type, a meta data group or a person. Each property getter starts from an
 * inherited configuration, passes it through RunAdjustment, and then rewrites its command strings,
 * fields and toolbars. The configurations refer to each other by string. A state's LayoutCommand
 * must equal the LayoutCommand of its form, and menu and toolbar entries name other properties of
 * this class, such as "DeleteForMetaDataGroup". Renaming a property or a command string on one
 * side breaks the link without any compiler error.
 */
using System;
using System.Collections.Generic;
using Lib = Galsanex.Common.Lib;
using System.Configuration;
using System.Security.Principal;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using a = Galsanex.Platform.Application;
using d = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, d.tw_Student, Guid>
    {
        #region CrudView

        #region GridforApplicationRoleType

        #region State Configuration

        /// <summary>
        /// Grid layout for students under an application role type, built from the inherited grid
        /// form. Grid entries, toolbar buttons and double-click are pointed at the
        /// ForApplicationRoleType variants defined below.
        /// </summary>
        public virtual LayoutConfiguration ForApplicationRoleTypeForm
        {
            get
            {
                // Set Initial Layout
                var b = RunAdjustment(base.GridForm);

                // A state selects this layout only when its LayoutCommand holds exactly this
                // string.
                b.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";

                // Modify the Grid
                b.Items.ChangeBy(
                    a => a as GridConfiguration is GridConfiguration,
                    a =>
                    {
                        // The selector above matches only items that are grids, because the `as`
                        // cast gives null for any other item and null fails the `is` test, so this
                        // cast is never null here.
                        var grid = a as GridConfiguration;

                        // Drops the column that shows the parent's title from the grid's columns.
                        grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");

                        // Change the Remove Action and put the Edit Action in the Context Menu
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                // Points the menu entry at the DeleteForApplicationRoleType action
                                // property. The entry is matched and renamed in place, so it keeps
                                // its position in the menu.
                                x.PropertyName = "DeleteForApplicationRoleType";
                                x.Title = "Remove";
                                return x;
                            }
                        );

                        // Double-clicking a row opens the scoped edit state instead of the
                        // inherited edit.
                        grid.DoubleClickPropertyName = "EditForApplicationRoleType";

                        // Adds the scoped edit right after the inherited one. Its PropertyName is
                        // not "Edit", so the title change just below skips it and it keeps the
                        // title "Edit ".
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration
                            {
                                PropertyName = "EditForApplicationRoleType",
                                Title = "Edit "
                            }
                        );

                        // Only the original entry, whose PropertyName is still "Edit", is
                        // retitled. The result is two edit entries: one for the relationship and
                        // one for the record itself.
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            }
                        );

                        return grid;
                    }
                );

                // Sends the toolbar's New button to NewForApplicationRoleType, so new records are
                // created through the scoped form.
                b.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");

                // Set a sort if one isn't present
                if (b.InitialSort == null) AdjustGridSort(b);

                // The toolbar Delete goes through the same scoped action as the context menu, so
                // both show "Remove".
                b.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");

                // Label
                b.Label = LabelConfiguration.TextOnly("Students");

                // Remove Tree
                if (b.BottomToolbar != null) b.BottomToolbar.RemoveBy("Tree");

                // Focus
                b.FocusPropertyName = FirstFocusableField(b.Items);

                // Done
                return b;
            }
        }

        #endregion

        #region New

        /// <summary>
        /// The [TemplateField] attribute on this property lets the form insert it by name through
        /// FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"). The name string
        /// must match the property name.
        /// </summary>
        [TemplateField]
        public string NewForApplicationRoleTypeTemplate
        {
            get
            {
                // Inside the __view context the template prints its Title in bold, after the fixed
                // heading text.
                return @"<div class='tw-info-header'>Add Student to Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for this scope. Its LayoutCommand matches NewForApplicationRoleTypeForm, which
        /// ties the state to that form.
        /// </summary>
        public virtual StateConfiguration NewForApplicationRoleType
        {
            get
            {
                var b = RunAdjustment(base.New);

                b.Command = "NEWFORAPPLICATIONROLETYPE";
                b.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                // The label text is null and only the add icon is given.
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                // Done
                return b;
            }
        }

        /// <summary>
        /// Add form for this scope. It removes the parent key field, puts a header first and wraps
        /// the student lookup in a titled field set.
        /// </summary>
        public virtual LayoutConfiguration NewForApplicationRoleTypeForm
        {
            get
            {
                var b = RunAdjustment(base.NewForm);

                Lib.ParameterMap p1 = new Lib.ParameterMap("StudentTitle", "StudentTitle");

                b.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";

                // The user is not offered the ApplicationRoleTypeID field on this form.
                b.Items.RemoveBy("ApplicationRoleTypeID");
                // Set the Label
                b.Label.Text = "Add Student to Application Role Type";

                // Index 0 puts the header template above every other field.
                b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));

                // The single StudentID field is swapped for a field set that holds an automatic
                // StudentID field at Anchor95 width, under the "Find an existing Student..."
                // label.
                b.Items.ReplaceBy(
                    x => x.PropertyName == "StudentID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Student or create a new one..."),
                        Layout = FieldSetLayout.FieldSet,
                        Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("StudentID").WithSize(SizeConfiguration.Anchor95) }
                    }
                );

                // Renames the save-and-continue button to save-and-new. SetEnter on the next line
                // then makes that same button answer the Enter key.
                b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                b.TopToolbar.SetEnter("SaveNewAndNew");

                // This runs after the removal, insertion and replacement above, so focus is
                // computed from the final item list, not the inherited one.
                b.FocusPropertyName = FirstFocusableField(b.Items);

                // Done
                return b;
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Scoped edit state. The grid's double-click and the inserted context menu entry name this
        /// property.
        /// </summary>
        public virtual StateConfiguration EditForApplicationRoleType
        {
            get
            {
                var b = RunAdjustment(base.Edit);

                b.Command = "EDITFORAPPLICATIONROLETYPE";
                b.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
                // As with the add state, the label has no text and shows only the edit icon.
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                // Done
                return b;
            }
        }

        /// <summary>
        /// Edit form for this scope: the inherited edit form without the ApplicationRoleTypeID
        /// field.
        /// </summary>
        public virtual LayoutConfiguration EditForApplicationRoleTypeForm
        {
            get
            {
                // Set Initial Layout
                var b = RunAdjustment(base.EditForm);

                // Change Layout
                b.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";

                // This removal comes before MarkFirstFocusField, so focus is chosen from the
                // fields that remain.
                b.Items.RemoveBy("ApplicationRoleTypeID");

                // Focus
                MarkFirstFocusField(b.Items);

                // Done
                return b;

            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Scoped delete action. Both the context menu entry and the toolbar Delete were renamed to
        /// reach it.
        /// </summary>
        public virtual ActionConfiguration DeleteForApplicationRoleType
        {
            get
            {
                var b = RunAdjustment(base.Delete);

                b.Command = "DELETEFORAPPLICATIONROLETYPE";
                // Changes only the label text of the inherited label object and keeps its other
                // settings.
                b.Label.Text = "Remove";

                return b;
            }
        }

        #endregion
        #endregion

        #region GridforMetaDataGroup

        #region State Configuration

        /// <summary>
        /// Grid state for students under a meta data group. It pairs with ForMetaDataGroupForm
        /// through the FORMETADATAGROUPFORM layout command.
        /// </summary>
        public virtual StateConfiguration ForMetaDataGroup
        {
            get
            {
                var b = RunAdjustment(base.Grid);

                b.Command = "FORMETADATAGROUP";
                b.LayoutCommand = "FORMETADATAGROUPFORM";
                // The data method is found by type and name string. If GetByMetaDataGroupID on
                // Student.App is renamed, this line still compiles but the link breaks.
                b.Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetByMetaDataGroupID");
                // Names MetaDataGroupID as the property used to match records to the type this
                // grid operates on.
                b.OperatingOnTypeMatchPropertyName = "MetaDataGroupID";

                // Done
                return b;
            }
        }

        /// <summary>
        /// Grid layout for the meta data group scope. It follows the same steps as the application
        /// role type grid, with MetaDataGroup names in every command string.
        /// </summary>
        public virtual LayoutConfiguration ForMetaDataGroupForm
        {
            get
            {
                // Set Initial Layout
                var b = RunAdjustment(base.GridForm);

                b.LayoutCommand = "FORMETADATAGROUPFORM";

                // Modify the Grid
                b.Items.ChangeBy(
                    a => a as GridConfiguration is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;

                        // Removes the MetaDataGroupTitle column from the grid's column setup.
                        grid.ColumnSetup.RemoveBy("MetaDataGroupTitle");

                        // Change the Remove Action and put the Edit Action in the Context Menu
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForMetaDataGroup";
                                x.Title = "Remove";
                                return x;
                            }
                        );

                        // Double-click and the inserted menu entry both lead to
                        // EditForMetaDataGroup.
                        grid.DoubleClickPropertyName = "EditForMetaDataGroup";

                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration
                            {
                                PropertyName = "EditForMetaDataGroup",
                                Title = "Edit "
                            }
                        );

                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            }
                        );

                        return grid;
                    }
                );

                // The New and Delete toolbar buttons are redirected to the MetaDataGroup add state
                // and delete action.
                b.TopToolbar.ChangePropertyName("New", "NewForMetaDataGroup");

                // Set a sort if one isn't present
                if (b.InitialSort == null) AdjustGridSort(b);

                b.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup");

                // Label
                b.Label = LabelConfiguration.TextOnly("Students");

                // Remove Tree
                if (b.BottomToolbar != null) b.BottomToolbar.RemoveBy("Tree");

                // Focus
                b.FocusPropertyName = FirstFocusableField(b.Items);

                // Done
                return b;
            }
        }

        #endregion

        #region New

        /// <summary>
        /// Header for the meta data group add form. The form inserts it by this exact property
        /// name.
        /// </summary>
        [TemplateField]
        public string NewForMetaDataGroupTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Student to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state whose LayoutCommand selects NewForMetaDataGroupForm.
        /// </summary>
        public virtual StateConfiguration NewForMetaDataGroup
        {
            get
            {
                var b = RunAdjustment(base.New);

                b.Command = "NEWFORMETADATAGROUP";
                b.LayoutCommand = "NEWFORMETADATAGROUPFORM";
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                // Done
                return b;
            }
        }

        /// <summary>
        /// Add form for a student under a meta data group. It changes the inherited form in the
        /// same order as the application role type version.
        /// </summary>
        public virtual LayoutConfiguration NewForMetaDataGroupForm
        {
            get
            {
                var b = RunAdjustment(base.NewForm);

                Lib.ParameterMap p1 = new Lib.ParameterMap("StudentTitle", "StudentTitle");

                b.LayoutCommand = "NEWFORMETADATAGROUPFORM";

                // Removes the MetaDataGroupID field from the add form.
                b.Items.RemoveBy("MetaDataGroupID");
                // Set the Label
                b.Label.Text = "Add Student to Meta Data Group";

                b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate"));

                // The StudentID field is replaced in place, so the field set takes its position
                // after the header inserted above.
                b.Items.ReplaceBy(
                    x => x.PropertyName == "StudentID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Student or create a new one..."),
                        Layout = FieldSetLayout.FieldSet,
                        Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("StudentID").WithSize(SizeConfiguration.Anchor95) }
                    }
                );

                // Enter and the renamed button both run SaveNewAndNew.
                b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                b.TopToolbar.SetEnter("SaveNewAndNew");

                b.FocusPropertyName = FirstFocusableField(b.Items);

                // Done
                return b;
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Edit state whose LayoutCommand selects EditForMetaDataGroupForm.
        /// </summary>
        public virtual StateConfiguration EditForMetaDataGroup
        {
            get
            {
                var b = RunAdjustment(base.Edit);

                b.Command = "EDITFORMETADATAGROUP";
                b.LayoutCommand = "EDITFORMETADATAGROUPFORM";
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                // Done
                return b;
            }
        }

        /// <summary>
        /// Edit form without the MetaDataGroupID field. Focus is marked after the removal.
        /// </summary>
        public virtual LayoutConfiguration EditForMetaDataGroupForm
        {
            get
            {
                // Set Initial Layout
                var b = RunAdjustment(base.EditForm);

                // Change Layout
                b.LayoutCommand = "EDITFORMETADATAGROUPFORM";

                // Removed before MarkFirstFocusField runs, so focus is chosen from the remaining
                // fields.
                b.Items.RemoveBy("MetaDataGroupID");

                // Focus
                MarkFirstFocusField(b.Items);

                // Done
                return b;

            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete action for this scope, shown as "Remove". The renamed context menu and toolbar
        /// entries name this property.
        /// </summary>
        public virtual ActionConfiguration DeleteForMetaDataGroup
        {
            get
            {
                var b = RunAdjustment(base.Delete);

                b.Command = "DELETEFORMETADATAGROUP";
                b.Label.Text = "Remove";

                return b;
            }
        }

        #endregion
        #endregion

        #region GridforPerson

        #region State Configuration

        /// <summary>
        /// Grid state for students under a person. The rows come from GetByPersonID on Student.App,
        /// and PersonID is the property used for matching.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var b = RunAdjustment(base.Grid);

                b.Command = "FORPERSON";
                b.LayoutCommand = "FORPERSONFORM";
                // As with the other scopes, the method is resolved from its name string, so that
                // name has to stay in step with Student.App.
                b.Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetByPersonID");
                b.OperatingOnTypeMatchPropertyName = "PersonID";

                // Done
                return b;
            }
        }

        /// <summary>
        /// Grid layout for the person scope. It uses the same sequence of changes, with Person
        /// names in every command string.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                // Set Initial Layout
                var b = RunAdjustment(base.GridForm);

                b.LayoutCommand = "FORPERSONFORM";

                // Modify the Grid
                b.Items.ChangeBy(
                    a => a as GridConfiguration is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;

                        // Removes the PersonTitle column from the grid's column setup.
                        grid.ColumnSetup.RemoveBy("PersonTitle");

                        // Change the Remove Action and put the Edit Action in the Context Menu
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForPerson";
                                x.Title = "Remove";
                                return x;
                            }
                        );

                        // Double-clicking a row opens the EditForPerson state defined below.
                        grid.DoubleClickPropertyName = "EditForPerson";

                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration
                            {
                                PropertyName = "EditForPerson",
                                Title = "Edit "
                            }
                        );

                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            }
                        );

                        return grid;
                    }
                );

                // New and Delete on the toolbar are pointed at NewForPerson and DeleteForPerson.
                b.TopToolbar.ChangePropertyName("New", "NewForPerson");

                // Set a sort if one isn't present
                if (b.InitialSort == null) AdjustGridSort(b);

                b.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");

                // Label
                b.Label = LabelConfiguration.TextOnly("Students");

                // Remove Tree
                if (b.BottomToolbar != null) b.BottomToolbar.RemoveBy("Tree");

                // Focus
                b.FocusPropertyName = FirstFocusableField(b.Items);

                // Done
                return b;
            }
        }

        #endregion

        #region New

        /// <summary>
        /// Header template for the person add form. NewForPersonForm inserts it by this name.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Student to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for the person scope. It is linked to NewForPersonForm by the NEWFORPERSONFORM
        /// command.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var b = RunAdjustment(base.New);

                b.Command = "NEWFORPERSON";
                b.LayoutCommand = "NEWFORPERSONFORM";
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                // Done
                return b;
            }
        }

        /// <summary>
        /// Add form for a student under a person. It removes PersonID, adds the header and wraps
        /// the StudentID lookup, following the other add forms.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var b = RunAdjustment(base.NewForm);

                Lib.ParameterMap p1 = new Lib.ParameterMap("StudentTitle", "StudentTitle");

                b.LayoutCommand = "NEWFORPERSONFORM";

                // Removes the PersonID field from the add form.
                b.Items.RemoveBy("PersonID");
                // Set the Label
                b.Label.Text = "Add Student to Person";

                b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));

                // Wraps StudentID in the same labelled field set the other scopes use.
                b.Items.ReplaceBy(
                    x => x.PropertyName == "StudentID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Student or create a new one..."),
                        Layout = FieldSetLayout.FieldSet,
                        Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("StudentID").WithSize(SizeConfiguration.Anchor95) }
                    }
                );

                // Same save button rename and Enter binding as the other add forms.
                b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                b.TopToolbar.SetEnter("SaveNewAndNew");

                b.FocusPropertyName = FirstFocusableField(b.Items);

                // Done
                return b;
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Edit state for the person scope. The grid's double-click and its added menu entry name
        /// this property.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var b = RunAdjustment(base.Edit);

                b.Command = "EDITFORPERSON";
                // Selects the EDITFORPERSONFORM layout. A form whose LayoutCommand has this exact
                // string is needed for the state to resolve.
                b.LayoutCommand = "EDITFORPERSONFORM";
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                // Done
                return b;
            }
        }

        #endregion


        #endregion

        #endregion
    }
}
