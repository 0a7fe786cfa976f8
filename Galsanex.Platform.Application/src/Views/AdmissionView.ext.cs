/*
 * Extends AdmissionView with variants of its grid, new, edit and delete configurations, each
 * scoped to a parent record: a student, a school district or a graduation program of study. Every
 * variant starts from a base configuration (Grid, GridForm, New, NewForm, Edit or EditForm, or the
 * Delete action), runs it through base.RunAdjustment, and then overwrites its command strings. A
 * state's LayoutCommand equals the LayoutCommand set on its paired form, for example
 * FORSTUDENTFORM. The scoped grid forms point their context menu, double click and toolbar entries
 * at the scoped property names, and the scoped new forms drop the parent ID field and show a
 * template header in its place.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;


namespace Galsanex.Platform.Application.Views
{
  public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, Galsanex.Platform.Application.Data.tw_Admission, Guid>
  {

    #region for student {{{

    /// <summary>
    /// Grid state for admissions under one student. It keeps the base grid state and replaces its
    /// command, its layout and the method that loads rows.
    /// </summary>
    public virtual StateConfiguration ForStudent
    {
      get
      {
        // Values set by RunAdjustment are overwritten by the assignments below, so the returned
        // state carries the FORSTUDENT command whatever the base used.
        var state = base.RunAdjustment(Grid);
        state.Command = "FORSTUDENT";
        state.LayoutCommand = "FORSTUDENTFORM";
        // The method is named by a string, so renaming GetByStudentID on Admission.App breaks this
        // state at run time, not at compile time.
        state.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByStudentID");
        // Ties the state to the StudentID property.
        state.OperatingOnTypeMatchPropertyName = "StudentID";
        return state;
      }
    }

    /// <summary>
    /// Layout shown by ForStudent. Its LayoutCommand must stay equal to the one that state sets,
    /// FORSTUDENTFORM.
    /// </summary>
    public virtual LayoutConfiguration ForStudentForm
    {
      get
      {
        var form = base.RunAdjustment(GridForm);
        form.LayoutCommand = "FORSTUDENTFORM";
        // Only items that are GridConfiguration reach the lambda, so the as-cast below yields a
        // grid.
        form.Items.ChangeBy(X => X is GridConfiguration, a =>
        {
          var grid = a as GridConfiguration;
          // The student title column is dropped from this grid, since the grid is scoped to one
          // student.
          grid.ColumnSetup.RemoveBy("StudentTitle");
          // The row Delete entry is renamed to DeleteForStudent and titled Remove.
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            x.PropertyName = "DeleteForStudent";
            x.Title = "Remove"; return x;
          });
          // Double click opens EditForStudent, not the generic Edit.
          grid.DoubleClickPropertyName = "EditForStudent";
          // Order matters. The new entry goes in after the entry whose PropertyName is Edit. The
          // retitle below matches only PropertyName Edit, so it changes the original entry, now
          // titled Edit Relationship to, and leaves the inserted EditForStudent entry titled Edit.
          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
          {
            PropertyName = "EditForStudent",
            Title = "Edit "
          });
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
          {
            x.Title = "Edit Relationship to "; return x;
          });
          return grid;
        });
        // The toolbar New button is pointed at NewForStudent so new rows are created in the
        // student scope.
        form.TopToolbar.ChangePropertyName("New", "NewForStudent");
        // A sort is applied only when the base form has none, so an existing InitialSort is kept.
        if (form.InitialSort == null) AdjustGridSort(form);
        form.TopToolbar.ChangePropertyName("Delete", "DeleteForStudent");
        form.Label = LabelConfiguration.TextOnly("Admissions");
        // BottomToolbar can be null, hence the guard before removing the Tree entry.
        if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
        // Focus is computed last, after every change to the items, so it reflects the final item
        // list.
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    [TemplateField]
    public string NewForStudentTemplate
    {
      get
      {
        // Header for the new form. The bold part is rendered inside the __view context.
        return "<div class='tw-info-header'>Add Admission to Student <b>{{#with __view}}{{null}}{{/with}}</b></div>";
      }
    }

    public virtual StateConfiguration NewForStudent
    {
      get
      {
        // Derived from New with its own command and layout. The label shows only the add icon,
        // since its text is null.
        var state = base.RunAdjustment(New);
        state.Command = "NEWFORSTUDENT";
        state.LayoutCommand = "NEWFORSTUDENTFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }
    public virtual LayoutConfiguration NewForStudentForm
    {
      get
      {
        // Form for adding an admission from a student. The student is taken from the scope, so its
        // field is removed.
        var form = base.RunAdjustment(NewForm);
        var backref = new ParameterMap("AdmissionTitle", "AdmissionTitle");

        form.LayoutCommand = "NEWFORSTUDENTFORM";
        form.Items.RemoveBy("StudentID");
        form.Label.Text = "Add Admission to Student";
        // Inserted at index 0 so the template header comes before every other item.
        form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForStudentTemplate"));
        // The plain AdmissionID field is swapped for a vertical field set that holds the same
        // field at Anchor95 width under a find or create label.
        form.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration()
        {
          Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
          Layout = FieldSetLayout.Vertical,
          Items = new List<LayoutFieldConfiguration>(){
            FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
          }
        });
        // The SaveNewAndContinue button becomes SaveNewAndNew, and Enter is bound to that button
        // on the next line.
        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        form.TopToolbar.SetEnter("SaveNewAndNew");
        // Computed after the insert and the replace, so focus uses the final order of the items.
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }
    #endregion }}}


    #region for schooldistrict {{{

    /// <summary>
    /// Same pattern as ForStudent. Rows come from GetBySchoolDistrictID and the state is tied to
    /// SchoolDistrictID.
    /// </summary>
    public virtual StateConfiguration ForSchoolDistrict
    {
      get
      {
        var state = base.RunAdjustment(Grid);
        state.Command = "FORSCHOOLDISTRICT";
        state.LayoutCommand = "FORSCHOOLDISTRICTFORM";
        state.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetBySchoolDistrictID");
        state.OperatingOnTypeMatchPropertyName = "SchoolDistrictID";
        return state;
      }
    }

    /// <summary>
    /// Grid layout for ForSchoolDistrict. It applies the same menu, toolbar, sort and focus changes
    /// as the student form, using the school district names.
    /// </summary>
    public virtual LayoutConfiguration ForSchoolDistrictForm
    {
      
      get
      {
        var form = base.RunAdjustment(GridForm);
        form.LayoutCommand = "FORSCHOOLDISTRICTFORM";
        form.Items.ChangeBy(X => X is GridConfiguration, a =>
        {
          var grid = a as GridConfiguration;
          // The school district title column is dropped from the scoped grid.
          grid.ColumnSetup.RemoveBy("SchoolDistrictTitle");
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            x.PropertyName = "DeleteForSchoolDistrict";            
            x.Title = "Remove"; return x;
          });
          // Double click opens EditForSchoolDistrict.
          grid.DoubleClickPropertyName = "EditForSchoolDistrict";
          // Same order as the student grid: insert after Edit, then retitle Edit. The inserted
          // entry keeps its own title.
          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
          {
            PropertyName = "EditForSchoolDistrict",
            Title = "Edit "
          });
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
          {
            x.Title = "Edit Relationship to "; return x;
          });
          return grid;
        });
        form.TopToolbar.ChangePropertyName("New", "NewForSchoolDistrict");
        if (form.InitialSort == null) AdjustGridSort(form);
        form.TopToolbar.ChangePropertyName("Delete", "DeleteForSchoolDistrict");
        form.Label = LabelConfiguration.TextOnly("Admissions");
        if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    [TemplateField]
    public string NewForSchoolDistrictTemplate
    {
      get
      {
        // Header for the new school district form. The district's Title is rendered inside the
        // __view context.
        return "<div class='tw-info-header'>Add Admission to School District <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    public virtual StateConfiguration NewForSchoolDistrict
    {
      get
      {
        // New state for this scope, paired with NEWFORSCHOOLDISTRICTFORM.
        var state = base.RunAdjustment(New);
        state.Command = "NEWFORSCHOOLDISTRICT";
        state.LayoutCommand = "NEWFORSCHOOLDISTRICTFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }
    public virtual LayoutConfiguration NewForSchoolDistrictForm
    {
      get
      {
        // Mirrors NewForStudentForm, but removes SchoolDistrictID and inserts the school district
        // header.
        var form = base.RunAdjustment(NewForm);
        var backref = new ParameterMap("AdmissionTitle", "AdmissionTitle");

        form.LayoutCommand = "NEWFORSCHOOLDISTRICTFORM";
        form.Items.RemoveBy("SchoolDistrictID");
        form.Label.Text = "Add Admission to School District";
        form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSchoolDistrictTemplate"));
        form.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration()
        {
          Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
          Layout = FieldSetLayout.Vertical,
          Items = new List<LayoutFieldConfiguration>(){
            FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
          }
        });
        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        form.TopToolbar.SetEnter("SaveNewAndNew");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    /// <summary>
    /// Edit state opened from the scoped grid's double click and its added menu entry. It is paired
    /// with EDITFORSCHOOLDISTRICTFORM.
    /// </summary>
    public virtual StateConfiguration EditForSchoolDistrict
    {
      get
      {
        var state = base.RunAdjustment(Edit);
        state.Command = "EDITFORSCHOOLDISTRICT";
        state.LayoutCommand = "EDITFORSCHOOLDISTRICTFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
        return state;
      }
    }

    public virtual LayoutConfiguration EditForSchoolDistrictForm
    {
      get
      {
        // The edit form hides SchoolDistrictID, so the parent can't be changed from inside the
        // scope.
        var form = base.RunAdjustment(EditForm);
        form.LayoutCommand = "EDITFORSCHOOLDISTRICTFORM";
        form.Items.RemoveBy("SchoolDistrictID");
        // Runs after the removal, so the removed field is not marked for focus.
        MarkFirstFocusField(form.Items);
        return form;
      }
    }

    /// <summary>
    /// Delete action for the scoped grid. The toolbar and the row menu both point at this name.
    /// </summary>
    public virtual ActionConfiguration DeleteForSchoolDistrict
    {
      get
      {
        // Only the command and the label text change. Everything else comes from the base Delete
        // action.
        var action = base.RunAdjustment(Delete);
        action.Command = "DELETEFORSCHOOLDISTRICT";
        action.Label.Text = "Remove";
        return action;
      }
    }
    #endregion }}}


    #region for graduationprogramofstudy {{{

    /// <summary>
    /// Grid layout for admissions under a graduation program of study. It follows the same steps as
    /// the student and school district forms.
    /// </summary>
    public virtual LayoutConfiguration ForGraduationProgramOfStudyForm
    {
      
      get
      {
        var form = base.RunAdjustment(GridForm);
        form.LayoutCommand = "FORGRADUATIONPROGRAMOFSTUDYFORM";
        form.Items.ChangeBy(X => X is GridConfiguration, a =>
        {
          var grid = a as GridConfiguration;
          // The program title column is dropped from this grid.
          grid.ColumnSetup.RemoveBy("GraduationProgramOfStudyTitle");
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            x.PropertyName = "DeleteForGraduationProgramOfStudy";            
            x.Title = "Remove"; return x;
          });
          // Double click opens EditForGraduationProgramOfStudy.
          grid.DoubleClickPropertyName = "EditForGraduationProgramOfStudy";
          // The entry is inserted before Edit is retitled, so only the original Edit entry is
          // renamed.
          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
          {
            PropertyName = "EditForGraduationProgramOfStudy",
            Title = "Edit "
          });
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
          {
            x.Title = "Edit Relationship to "; return x;
          });
          return grid;
        });
        form.TopToolbar.ChangePropertyName("New", "NewForGraduationProgramOfStudy");
        if (form.InitialSort == null) AdjustGridSort(form);
        form.TopToolbar.ChangePropertyName("Delete", "DeleteForGraduationProgramOfStudy");
        form.Label = LabelConfiguration.TextOnly("Admissions");
        if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    [TemplateField]
    public string NewForGraduationProgramOfStudyTemplate
    {
      get
      {
        // Header for the new form. The program's Title is rendered inside the __view context.
        return "<div class='tw-info-header'>Add Admission to Graduation Program Of Study <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    public virtual StateConfiguration NewForGraduationProgramOfStudy
    {
      get
      {
        // New state for this scope, paired with NEWFORGRADUATIONPROGRAMOFSTUDYFORM.
        var state = base.RunAdjustment(New);
        state.Command = "NEWFORGRADUATIONPROGRAMOFSTUDY";
        state.LayoutCommand = "NEWFORGRADUATIONPROGRAMOFSTUDYFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }
    public virtual LayoutConfiguration NewForGraduationProgramOfStudyForm
    {
      get
      {
        // Mirrors the other new forms, but removes GraduationProgramOfStudyID and shows this
        // scope's header.
        var form = base.RunAdjustment(NewForm);
        var backref = new ParameterMap("AdmissionTitle", "AdmissionTitle");

        form.LayoutCommand = "NEWFORGRADUATIONPROGRAMOFSTUDYFORM";
        form.Items.RemoveBy("GraduationProgramOfStudyID");
        form.Label.Text = "Add Admission to Graduation Program Of Study";
        form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGraduationProgramOfStudyTemplate"));
        form.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration()
        {
          Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
          Layout = FieldSetLayout.Vertical,
          Items = new List<LayoutFieldConfiguration>(){
            FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
          }
        });
        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        form.TopToolbar.SetEnter("SaveNewAndNew");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    public virtual StateConfiguration EditForGraduationProgramOfStudy
    {
      get
      {
        // Edit state for this scope, paired with EDITFORGRADUATIONPROGRAMOFSTUDYFORM.
        var state = base.RunAdjustment(Edit);
        state.Command = "EDITFORGRADUATIONPROGRAMOFSTUDY";
        state.LayoutCommand = "EDITFORGRADUATIONPROGRAMOFSTUDYFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
        return state;
      }
    }

    public virtual LayoutConfiguration EditForGraduationProgramOfStudyForm
    {
      get
      {
        var form = base.RunAdjustment(EditForm);
        form.LayoutCommand = "EDITFORGRADUATIONPROGRAMOFSTUDYFORM";
        // The parent program field is hidden in the edit form for this scope.
        form.Items.RemoveBy("GraduationProgramOfStudyID");
        MarkFirstFocusField(form.Items);
        return form;
      }
    }

    public virtual ActionConfiguration DeleteForGraduationProgramOfStudy
    {
      get
      {
        // Delete action for this scope. Only the command and the label text Remove are changed.
        var action = base.RunAdjustment(Delete);
        action.Command = "DELETEFORGRADUATIONPROGRAMOFSTUDY";
        action.Label.Text = "Remove";
        return action;
      }
    }
    #endregion }}}

  }
}
