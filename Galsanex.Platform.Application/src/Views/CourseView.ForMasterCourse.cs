/*
 * Builds course views that are limited to one master course, term or program group, by reworking
 * this view's general grid, new, edit and delete configurations. Each property passes a base
 * configuration through RunAdjustment and then changes it. It sets Command and LayoutCommand
 * strings so that a state finds its form by name; for example, NewForTerm's LayoutCommand
 * "NEWFORTERMFORM" equals the LayoutCommand set in NewForTermForm. The grid forms rename their
 * toolbar buttons, context-menu entries and double-click target to these scoped property names.
 * The scoped forms and grids also drop the field or column that links a course to its parent
 * record.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class CourseView: CrudViewBaseSimple<Course, Course.Full, Course.App, tw_Course, Guid>
    {
        #region ForMasterCourse

        /// <summary>
        /// Grid layout for the master-course view, built from GridForm. It keeps GridForm's columns
        /// and toolbars but sends New, Edit, Delete and double-click to the ForMasterCourse
        /// variants.
        /// </summary>
        public virtual LayoutConfiguration ForMasterCourseForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORMASTERCOURSEFORM";
                // ChangeBy replaces each item matching the predicate with the lambda's result, so
                // the lambda must return the grid it changed.
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    // Drops the MasterCourseTitle column from this grid's column setup.
                    g.ColumnSetup.RemoveBy("MasterCourseTitle");
                    // The Delete entry now calls DeleteForMasterCourse, whose action label is also
                    // "Remove", so the menu and the toolbar match.
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                       x => { x.PropertyName = "DeleteForMasterCourse"; x.Title = "Remove"; return x; });
                    // Double-clicking a row opens EditForMasterCourse, not the plain Edit state.
                    g.DoubleClickPropertyName = "EditForMasterCourse";
                    // Adds an "Edit " entry for EditForMasterCourse right after the existing Edit
                    // entry. The next ChangeBy matches only PropertyName "Edit", so it retitles
                    // the old entry and leaves this new one alone.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                       new ContextMenuConfiguration() { PropertyName = "EditForMasterCourse", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                       x => { x.Title = "Edit Relationship to "; return x; });
                    return g;
                });
                // The toolbar's New button now points at NewForMasterCourse, which opens the form
                // without the MasterCourseID field.
                form.TopToolbar.ChangePropertyName("New", "NewForMasterCourse");
                // The default sort is applied only when the base form has no initial sort, so an
                // existing sort is kept.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForMasterCourse");
                form.Label = LabelConfiguration.TextOnly("Courses");

                // BottomToolbar can be null, so it is checked before the Tree button is removed.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");

                // Focus is worked out again here because the grid and toolbars changed above.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Handlebars-style header that shows the Title of the __view object's context inside the
        /// bold tag. NewForMasterCourseForm puts it first on the form by this property's name.
        /// </summary>
        [TemplateField]
        public string NewForMasterCourseTemplate { get { return "<div class='tw-info-header'>Add Course to Master Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

        /// <summary>
        /// New state for the master-course view. Its LayoutCommand must match the string set in
        /// NewForMasterCourseForm for the state to find that form.
        /// </summary>
        public virtual StateConfiguration NewForMasterCourse
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORMASTERCOURSE";
                state.LayoutCommand = "NEWFORMASTERCOURSEFORM";
                // Passing null as the text leaves only the add-new icon on the label.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New form for a course under a master course. It starts from NewForm and hides the parent
        /// link.
        /// </summary>
        public virtual LayoutConfiguration NewForMasterCourseForm
        {
            get
            {
                var form = RunAdjustment(NewForm);
                ParameterMap pMap = new ParameterMap("Title", "CourseTitle");

                form.LayoutCommand = "NEWFORMASTERCOURSEFORM";
                // MasterCourseID is removed from the fields, so the user cannot choose the master
                // course on this form.
                form.Items.RemoveBy("MasterCourseID");
                form.Label.Text = "Add Course to Master Course";
                // The header goes in at index 0, ahead of every other field.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMasterCourseTemplate"));
                // The CourseID field is replaced by a field set with its own label. Inside the
                // set, CourseID is rebuilt with FieldConfiguration.Auto at Anchor95 size.
                form.Items.ReplaceBy(x => x.PropertyName == "CourseID"
                  , new FieldSetConfiguration()
                  {
                      Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                      Layout = FieldSetLayout.FormLayout,
                      Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95) }
                  });
                // The rename comes before SetEnter, so that the Enter key is bound to the button's
                // new name, SaveNewAndNew.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is worked out after the header and field set go in, so it reflects the
                // final order of the fields.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Edit state for the master-course view, pointing at EDITFORMASTERCOURSEFORM with only the
        /// edit icon as its label.
        /// </summary>
        public virtual StateConfiguration EditForMasterCourse
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORMASTERCOURSE";
                state.LayoutCommand = "EDITFORMASTERCOURSEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        public virtual LayoutConfiguration EditForMasterCourseForm
        {
            get
            {
                // Based on EditForm with MasterCourseID removed. The focus field is marked with
                // MarkFirstFocusField here, while the new form sets FocusPropertyName instead.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORMASTERCOURSEFORM";
                form.Items.RemoveBy("MasterCourseID");
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Delete action behind the grid's "Remove" entry and toolbar button. Only its command and
        /// label text differ from Delete.
        /// </summary>
        public virtual ActionConfiguration DeleteForMasterCourse
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORMASTERCOURSE";
                action.Label.Text = "Remove";

                return action;
            }
        }

        #endregion

        #region ForTerm

        /// <summary>
        /// Grid state listing courses for one term. It calls Course.App's GetByTermID and uses
        /// TermID to match the record the view is working on.
        /// </summary>
        public virtual StateConfiguration ForTerm
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORTERM";
                state.LayoutCommand = "FORTERMFORM";
                // This method replaces the one inherited from Grid, so the rows come from the term
                // lookup.
                state.Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetByTermID");
                state.OperatingOnTypeMatchPropertyName = "TermID";

                return state;
            }
        }

        /// <summary>
        /// Grid layout for the term view. It works like ForMasterCourseForm, but the TermTitle
        /// column is removed and the entries point at the ForTerm states.
        /// </summary>
        public virtual LayoutConfiguration ForTermForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORTERMFORM";
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy("TermTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                       x => { x.PropertyName = "DeleteForTerm"; x.Title = "Remove"; return x; });
                    // Double-clicking a row opens EditForTerm.
                    g.DoubleClickPropertyName = "EditForTerm";
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                       new ContextMenuConfiguration() { PropertyName = "EditForTerm", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                       x => { x.Title = "Edit Relationship to "; return x; });
                    return g;
                });
                form.TopToolbar.ChangePropertyName("New", "NewForTerm");
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForTerm");
                form.Label = LabelConfiguration.TextOnly("Courses");

                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        /// <summary>
        /// Header for NewForTermForm, showing the Title of the __view object's context.
        /// </summary>
        [TemplateField]
        public string NewForTermTemplate { get { return "<div class='tw-info-header'>Add Course to Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

        /// <summary>
        /// New state for the term view, linked to NEWFORTERMFORM by its LayoutCommand.
        /// </summary>
        public virtual StateConfiguration NewForTerm
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORTERM";
                state.LayoutCommand = "NEWFORTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New form for a course in a term. It hides TermID, puts the header first and wraps
        /// CourseID in a field set.
        /// </summary>
        public virtual LayoutConfiguration NewForTermForm
        {
            get
            {
                var form = RunAdjustment(NewForm);
                ParameterMap pMap = new ParameterMap("Title", "CourseTitle");

                form.LayoutCommand = "NEWFORTERMFORM";
                form.Items.RemoveBy("TermID");
                form.Label.Text = "Add Course to Term";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTermTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "CourseID"
                  , new FieldSetConfiguration()
                  {
                      Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                      Layout = FieldSetLayout.FormLayout,
                      Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95) }
                  });
                // The rename must come before SetEnter so that Enter runs SaveNewAndNew.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Edit state for the term view, linked to EDITFORTERMFORM.
        /// </summary>
        public virtual StateConfiguration EditForTerm
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORTERM";
                state.LayoutCommand = "EDITFORTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        /// <summary>
        /// Edit form based on EditForm with TermID removed, so the link to the term stays fixed.
        /// </summary>
        public virtual LayoutConfiguration EditForTermForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORTERMFORM";
                form.Items.RemoveBy("TermID");
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Delete action with command DELETEFORTERM, labelled "Remove" to match the grid's menu
        /// entry.
        /// </summary>
        public virtual ActionConfiguration DeleteForTerm
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORTERM";
                action.Label.Text = "Remove";

                return action;
            }
        }
        #endregion

        #region ForProgramGroup

        /// <summary>
        /// Grid state listing courses for one program group. Rows come from Course.App's
        /// GetByProgramGroupID, matched by ProgramGroupID.
        /// </summary>
        public virtual StateConfiguration ForProgramGroup
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORPROGRAMGROUP";
                state.LayoutCommand = "FORPROGRAMGROUPFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetByProgramGroupID");
                state.OperatingOnTypeMatchPropertyName = "ProgramGroupID";

                return state;
            }
        }

        /// <summary>
        /// Grid layout for the program-group view. It removes the ProgramGroupTitle column and
        /// sends New, Edit, Delete and double-click to the ForProgramGroup variants.
        /// </summary>
        public virtual LayoutConfiguration ForProgramGroupForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORPROGRAMGROUPFORM";
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy("ProgramGroupTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                       x => { x.PropertyName = "DeleteForProgramGroup"; x.Title = "Remove"; return x; });
                    g.DoubleClickPropertyName = "EditForProgramGroup";
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                       new ContextMenuConfiguration() { PropertyName = "EditForProgramGroup", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                       x => { x.Title = "Edit Relationship to "; return x; });
                    return g;
                });
                form.TopToolbar.ChangePropertyName("New", "NewForProgramGroup");
                // As in the other grid forms, the default sort is applied only when there is no
                // initial sort.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForProgramGroup");
                form.Label = LabelConfiguration.TextOnly("Courses");

                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        /// <summary>
        /// Header for NewForProgramGroupForm, showing the Title of the __view object's context.
        /// </summary>
        [TemplateField]
        public string NewForProgramGroupTemplate { get { return "<div class='tw-info-header'>Add Course to Program Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

        /// <summary>
        /// New state for the program-group view, linked to NEWFORPROGRAMGROUPFORM.
        /// </summary>
        public virtual StateConfiguration NewForProgramGroup
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORPROGRAMGROUP";
                state.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New form for a course in a program group. It removes ProgramGroupID, inserts the header
        /// at index 0 and wraps CourseID in a field set.
        /// </summary>
        public virtual LayoutConfiguration NewForProgramGroupForm
        {
            get
            {
                var form = RunAdjustment(NewForm);
                ParameterMap pMap = new ParameterMap("Title", "CourseTitle");

                form.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
                form.Items.RemoveBy("ProgramGroupID");
                form.Label.Text = "Add Course to Program Group";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramGroupTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "CourseID"
                  , new FieldSetConfiguration()
                  {
                      Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                      Layout = FieldSetLayout.FormLayout,
                      Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95) }
                  });
                // Renamed before SetEnter, so Enter saves and opens a fresh form.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Edit state for the program-group view. Its LayoutCommand is EDITFORPROGRAMGROUPFORM and
        /// its label is only the edit icon.
        /// </summary>
        public virtual StateConfiguration EditForProgramGroup
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORPROGRAMGROUP";
                state.LayoutCommand = "EDITFORPROGRAMGROUPFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }
        #endregion
    }
}
