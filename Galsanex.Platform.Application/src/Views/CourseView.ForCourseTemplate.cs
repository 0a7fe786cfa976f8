/*
 * Configures how courses are listed, added, edited and removed when shown under a parent record: a
 * course program of study, a course template, a department or a master course. Every property is a
 * getter that starts from a base view configuration passed through RunAdjustment, then overwrites
 * its Command and LayoutCommand strings and changes fields, toolbars or menus. Each state's
 * LayoutCommand is the same string that its matching form property assigns, and toolbar,
 * context-menu and double-click entries point at these properties by name. Renaming a property
 * therefore means updating those string references too.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using static Galsanex.Common.Admin.Views.FieldSetLayout;
using static Galsanex.Common.Admin.Views.FieldConfiguration;
using static Galsanex.Common.Admin.Views.LabelConfiguration;
using static Galsanex.Common.Lib.Extension;
using static Galsanex.Common.Admin.Views.SizeConfiguration;

#pragma warning disable


namespace Galsanex.Platform.Application.Views
{
    public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, tw_Course, Guid>
    {
        #region For Course Program Of Study

            /// <summary>
            /// Builds the add form for a course inside a program of study. The steps mirror
            /// NewForCourseTemplateForm, with the program of study's ID field removed and its own
            /// template field inserted at the top.
            /// </summary>
            public virtual LayoutConfiguration NewForCourseProgramOfStudyForm
            {

                get
                {
                    var lc = RunAdjustment(base.NewForm);
                    var cm = new ParameterMap("Title", "CourseTitle");
                    lc.LayoutCommand = "NEWFORCOURSEPROGRAMOFSTUDYFORM";
                    // The parent's ID field is taken off the form, so the user never picks or
                    // edits which program of study the course joins.
                    lc.Items.RemoveBy("CourseProgramOfStudyID");
                    lc.Label.Text = "Add Course to Course Program Of Study";
                    lc.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseProgramOfStudyTemplate"));
                    // The plain CourseID field is swapped for a labelled field set that holds only
                    // an auto field for CourseID at Anchor95 width. The prompt text invites the
                    // user to pick an existing course or create one.
                    lc.Items.ReplaceBy(x => x.PropertyName == "CourseID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."), Layout = FieldSetLayout.Form, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95) } });
                    // The toolbar entry that referred to SaveNewAndContinue now refers to
                    // SaveNewAndNew, and SetEnter then targets that renamed entry. The rename must
                    // come first so SetEnter finds it.
                    lc.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    lc.TopToolbar.SetEnter("SaveNewAndNew");
                    // Focus is worked out only after the template was inserted at index 0 and
                    // CourseID was replaced. Doing this earlier would return a field chosen from
                    // the unmodified item list.
                    lc.FocusPropertyName = FirstFocusableField(lc.Items);
                    return lc;
                }
            }

            /// <summary>
            /// Edit state for a course in a program of study. It keeps the base Edit state but
            /// gives it its own command names and an icon-only label (null text, edit icon).
            /// </summary>
            public virtual StateConfiguration EditForCourseProgramOfStudy
            {
                get
                {

                    var sc = RunAdjustment(Edit);
                    sc.Command = "EDITFORCOURSEPROGRAMOFSTUDY";
                    sc.LayoutCommand = "EDITFORCOURSEPROGRAMOFSTUDYFORM";
                    sc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                    return sc;
                }
            }

            /// <summary>
            /// Edit form for the program-of-study context. Unlike the new forms, it calls
            /// MarkFirstFocusField on the items instead of assigning FocusPropertyName.
            /// </summary>
            public virtual LayoutConfiguration EditForCourseProgramOfStudyForm
            {
                get
                {
                    var lc = RunAdjustment(base.EditForm);
                    lc.LayoutCommand = "EDITFORCOURSEPROGRAMOFSTUDYFORM";
                    lc.Items.RemoveBy("CourseProgramOfStudyID");
                    MarkFirstFocusField(lc.Items);
                    return lc;
                }
            }

            /// <summary>
            /// Delete action reused under its own command. Its label reads "Remove", matching the
            /// context-menu title the grid forms give their delete entries.
            /// </summary>
            public virtual ActionConfiguration DeleteForCourseProgramOfStudy
            {
                get
                {
                    var ac = RunAdjustment(Delete);
                    ac.Command = "DELETEFORCOURSEPROGRAMOFSTUDY";
                    ac.Label.Text = "Remove";
                    return ac;
                }
            }

        #endregion

        #region For Course Template

            /// <summary>
            /// Info header rendered above the add form. The {{#with __view}}{{Title}}{{/with}}
            /// block is Handlebars-style syntax that writes the Title of the __view object in bold.
            /// The property name must match the string passed to FieldConfiguration.TemplateField
            /// in NewForCourseTemplateForm.
            /// </summary>
            [TemplateField]
            public String NewForCourseTemplateTemplate => "<div class='tw-info-header'>Add Course to Course Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

            /// <summary>
            /// Grid state listing the courses of one course template. The data method is named by
            /// the string "GetByCourseTemplateID" on Course.App, so the compiler will not catch a
            /// rename of that method. OperatingOnTypeMatchPropertyName names the CourseTemplateID
            /// property the grid works on.
            /// </summary>
            public virtual StateConfiguration ForCourseTemplate
            {
                get
                {
                    var sc = RunAdjustment(Grid);
                    sc.Command = "FORCOURSETEMPLATE";
                    sc.LayoutCommand = "FORCOURSETEMPLATEFORM";
                    sc.Method = MethodConfiguration.MethodInvoke(typeof (Course.App), "GetByCourseTemplateID");
                    sc.OperatingOnTypeMatchPropertyName = "CourseTemplateID";
                    return sc;
                }
            }

            /// <summary>
            /// Grid layout for the course-template context, built from the base GridForm.
            /// </summary>
            public virtual LayoutConfiguration ForCourseTemplateForm
            {
                get
                {
                    var lc = RunAdjustment(base.GridForm);
                    lc.LayoutCommand = "FORCOURSETEMPLATEFORM";
                    // Only items that are GridConfiguration instances are changed. The lambda
                    // edits the grid and returns it, and the returned object takes the item's
                    // place.
                    lc.Items.ChangeBy(a => a is GridConfiguration,
                                      a =>
                                      {
                                          var grid = a as GridConfiguration;
                                          // The course template title column is dropped, because
                                          // the rows are loaded through GetByCourseTemplateID and
                                          // would all show the same value.
                                          grid.ColumnSetup.RemoveBy("CourseTemplateTitle");
                                          // The context menu's Delete entry is renamed to
                                          // DeleteForCourseTemplate with the title "Remove". Later
                                          // steps match only "Edit", so this rename does not
                                          // affect them.
                                          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                                          {
                                              x.PropertyName = "DeleteForCourseTemplate";
                                              x.Title = "Remove";
                                              return x;
                                          });
                                          // Double-clicking a row opens EditForCourseTemplate
                                          // rather than the base edit.
                                          grid.DoubleClickPropertyName = "EditForCourseTemplate";
                                          // A second edit entry is placed right after the original
                                          // Edit. The ChangeBy that follows matches on
                                          // PropertyName "Edit", so it retitles only the original
                                          // entry and not this new one. The menu ends up as "Edit
                                          // Relationship to …" followed by "Edit …".
                                          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForCourseTemplate", Title = "Edit &hellip;" });
                                          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                          {
                                              x.Title = "Edit Relationship to &hellip;";
                                              return x;
                                          });
                                          return grid;
                                      });
                    // The New and Delete top-toolbar entries are redirected to the course-template
                    // variants. These changes touch TopToolbar only and are separate from the
                    // grid's context menu.
                    lc.TopToolbar.ChangePropertyName("New", "NewForCourseTemplate");
                    // A default sort is applied only when the base layout left InitialSort null,
                    // so any sort it already set is kept.
                    if (lc.InitialSort == null)
                        AdjustGridSort(lc);
                    lc.TopToolbar.ChangePropertyName("Delete", "DeleteForCourseTemplate");
                    lc.Label = LabelConfiguration.TextOnly("Courses");
                    // The null-conditional call skips the removal when the layout has no bottom
                    // toolbar.
                    lc.BottomToolbar?.RemoveBy("Tree");
                    lc.FocusPropertyName = FirstFocusableField(lc.Items);
                    return lc;
                }
            }

            /// <summary>
            /// New state for adding a course to a course template. Its LayoutCommand is the one
            /// NewForCourseTemplateForm assigns, and the label is icon-only.
            /// </summary>
            public virtual StateConfiguration NewForCourseTemplate
            {
                get
                {
                    var sc = RunAdjustment(New);
                    sc.Command = "NEWFORCOURSETEMPLATE";
                    sc.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
                    sc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                    return sc;
                }
            }

            public virtual LayoutConfiguration NewForCourseTemplateForm
            {
                get
                {
                    // Builds the add form in the same order as the program-of-study version:
                    // remove the parent ID, set the label, insert the header template, replace
                    // CourseID, retarget the save entry and Enter, then pick focus.
                    var lc = RunAdjustment(base.NewForm);
                    var cm = new ParameterMap("Title", "CourseTitle");
                    lc.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
                    // CourseTemplateID is removed before the header is inserted, so this removal
                    // looks only at the base form's items.
                    lc.Items.RemoveBy("CourseTemplateID");
                    lc.Label.Text = "Add Course to Course Template";
                    lc.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplateTemplate"));
                    lc.Items.ReplaceBy(x => x.PropertyName == "CourseID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."), Layout = FieldSetLayout.Form, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95) } });
                    lc.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    lc.TopToolbar.SetEnter("SaveNewAndNew");
                    lc.FocusPropertyName = FirstFocusableField(lc.Items);
                    return lc;
                }

            }

            /// <summary>
            /// Edit state for a course under a course template. It is opened by the grid's
            /// double-click and its "Edit …" context-menu entry.
            /// </summary>
            public virtual StateConfiguration EditForCourseTemplate
            {
                get
                {

                    var sc = RunAdjustment(Edit);
                    sc.Command = "EDITFORCOURSETEMPLATE";
                    sc.LayoutCommand = "EDITFORCOURSETEMPLATEFORM";
                    sc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                    return sc;
                }
            }

            /// <summary>
            /// The edit form drops the CourseTemplateID field, so the parent cannot be changed from
            /// here.
            /// </summary>
            public virtual LayoutConfiguration EditForCourseTemplateForm
            {
                get
                {
                    var lc = RunAdjustment(base.EditForm);
                    lc.LayoutCommand = "EDITFORCOURSETEMPLATEFORM";
                    lc.Items.RemoveBy("CourseTemplateID");
                    MarkFirstFocusField(lc.Items);
                    return lc;
                }
            }

            /// <summary>
            /// Delete action that the course-template grid's toolbar and its "Remove" context-menu
            /// entry point to by name.
            /// </summary>
            public virtual ActionConfiguration DeleteForCourseTemplate
            {
                get
                {
                    var ac = RunAdjustment(Delete);
                    ac.Command = "DELETEFORCOURSETEMPLATE";
                    ac.Label.Text = "Remove";
                    return ac;
                }
            }
        #endregion


        #region For Department

            /// <summary>
            /// Header for the department add form, built the same way as the course-template one
            /// and referenced by name from NewForDepartmentForm.
            /// </summary>
            [TemplateField]
            public String NewForDepartmentTemplate => "<div class='tw-info-header'>Add Course to Department <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

            /// <summary>
            /// Grid state for the courses of one department. It calls GetByDepartmentID on
            /// Course.App, named by string, and works on DepartmentID.
            /// </summary>
            public virtual StateConfiguration ForDepartment
            {
                get
                {
                    var sc = RunAdjustment(Grid);
                    sc.Command = "FORDEPARTMENT";
                    sc.LayoutCommand = "FORDEPARTMENTFORM";
                    sc.Method = MethodConfiguration.MethodInvoke(typeof (Course.App), "GetByDepartmentID");
                    sc.OperatingOnTypeMatchPropertyName = "DepartmentID";
                    return sc;
                }
            }

            public virtual LayoutConfiguration ForDepartmentForm
            {
                get
                {
                    // Repeats the course-template grid changes step for step with department
                    // names. Any change to one of the two grid forms needs the same change in the
                    // other to keep their menus alike.
                    var lc = RunAdjustment(base.GridForm);
                    lc.LayoutCommand = "FORDEPARTMENTFORM";
                    lc.Items.ChangeBy(a => a is GridConfiguration,
                                      a =>
                                      {
                                          var grid = a as GridConfiguration;
                                          // The department title column is removed, since every
                                          // row is loaded by the same department ID.
                                          grid.ColumnSetup.RemoveBy("DepartmentTitle");
                                          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                                          {
                                              x.PropertyName = "DeleteForDepartment";
                                              x.Title = "Remove";
                                              return x;
                                          });
                                          grid.DoubleClickPropertyName = "EditForDepartment";
                                          // Adds "Edit …" for EditForDepartment after the base
                                          // Edit entry. The base entry is then retitled "Edit
                                          // Relationship to …".
                                          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForDepartment", Title = "Edit &hellip;" });
                                          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                          {
                                              x.Title = "Edit Relationship to &hellip;";
                                              return x;
                                          });
                                          return grid;
                                      });
                    lc.TopToolbar.ChangePropertyName("New", "NewForDepartment");
                    // The sort is adjusted only when the base layout set none.
                    if (lc.InitialSort == null)
                        AdjustGridSort(lc);
                    lc.TopToolbar.ChangePropertyName("Delete", "DeleteForDepartment");
                    lc.Label = LabelConfiguration.TextOnly("Courses");
                    lc.BottomToolbar?.RemoveBy("Tree");
                    lc.FocusPropertyName = FirstFocusableField(lc.Items);
                    return lc;
                }
            }

            /// <summary>
            /// New state that opens NEWFORDEPARTMENTFORM with an icon-only add label.
            /// </summary>
            public virtual StateConfiguration NewForDepartment
            {
                get
                {
                    var sc = RunAdjustment(New);
                    sc.Command = "NEWFORDEPARTMENT";
                    sc.LayoutCommand = "NEWFORDEPARTMENTFORM";
                    sc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                    return sc;
                }
            }

            public virtual LayoutConfiguration NewForDepartmentForm
            {
                get
                {
                    // Department add form. The DepartmentID field is removed and the
                    // NewForDepartmentTemplate header is placed first.
                    var lc = RunAdjustment(base.NewForm);
                    var cm = new ParameterMap("Title", "CourseTitle");
                    lc.LayoutCommand = "NEWFORDEPARTMENTFORM";
                    lc.Items.RemoveBy("DepartmentID");
                    lc.Label.Text = "Add Course to Department";
                    lc.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDepartmentTemplate"));
                    lc.Items.ReplaceBy(x => x.PropertyName == "CourseID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."), Layout = FieldSetLayout.Form, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95) } });
                    lc.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    // Enter is bound to the SaveNewAndNew entry created by the rename just before
                    // it.
                    lc.TopToolbar.SetEnter("SaveNewAndNew");
                    lc.FocusPropertyName = FirstFocusableField(lc.Items);
                    return lc;
                }

            }

            /// <summary>
            /// Edit state for the department context, using the same edit icon as the other
            /// parents.
            /// </summary>
            public virtual StateConfiguration EditForDepartment
            {
                get
                {

                    var sc = RunAdjustment(Edit);
                    sc.Command = "EDITFORDEPARTMENT";
                    sc.LayoutCommand = "EDITFORDEPARTMENTFORM";
                    sc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                    return sc;
                }
            }

            public virtual LayoutConfiguration EditForDepartmentForm
            {
                get
                {
                    // Edit form without the DepartmentID field. Focus is handled by
                    // MarkFirstFocusField.
                    var lc = RunAdjustment(base.EditForm);
                    lc.LayoutCommand = "EDITFORDEPARTMENTFORM";
                    lc.Items.RemoveBy("DepartmentID");
                    MarkFirstFocusField(lc.Items);
                    return lc;
                }
            }

            /// <summary>
            /// Delete action relabelled "Remove" for the department grid.
            /// </summary>
            public virtual ActionConfiguration DeleteForDepartment
            {
                get
                {
                    var ac = RunAdjustment(Delete);
                    ac.Command = "DELETEFORDEPARTMENT";
                    ac.Label.Text = "Remove";
                    return ac;
                }
            }
        #endregion

        #region For MasterCourse
        /// <summary>
        /// Grid state for courses under a master course. It fetches rows through
        /// GetByMasterCourseID and works on MasterCourseID. Unlike the course-template and
        /// department regions, this region defines only this state.
        /// </summary>
        public virtual StateConfiguration ForMasterCourse
        {
            get
            {
                var sc = RunAdjustment(Grid);
                sc.Command = "FORMASTERCOURSE";
                sc.LayoutCommand = "FORMASTERCOURSEFORM";
                sc.Method = MethodConfiguration.MethodInvoke(typeof (Course.App), "GetByMasterCourseID");
                sc.OperatingOnTypeMatchPropertyName = "MasterCourseID";
                return sc;
            }
        }
        #endregion       
    }
}
