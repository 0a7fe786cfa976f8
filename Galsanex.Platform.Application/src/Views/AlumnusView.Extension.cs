/*
 * Declares the data fields of the Alumnus admin view and, for each of four parent records
 * (application role type, class of, student and person), a family of grid, new, edit and delete
 * configurations scoped to that parent. Each family starts from a base configuration (Grid,
 * GridForm, New, NewForm, Edit, EditForm or Delete), passes it through RunAdjustment, and then
 * edits the result inside an Assign lambda. A state and its layout are paired by equal command
 * strings. Grid context menus and toolbars are redirected to the scoped entries by property name.
 * The static region supplies grid columns, initial sort, toolbar and the field lists used by the
 * new and edit forms.
 */
namespace Galsanex.Platform.Application.Views
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Galsanex.Common.Admin.Views;
  using Galsanex.Common.Lib;
  using Galsanex.Common.Lib.Application;
  using Galsanex.Common.Lib.Linq;
  using ExpressionTree = System.Linq.Expressions.Expression ;

  // This file is entirely code generated. Do not touch!
  // To extend a class, create a new file and name it
  // Someclass.Extension.cs
  public partial class AlumnusView
  {
    #region Primary Key

    /// <summary>
    /// Key of the view; NewAutoGuid gives a new record a fresh Guid, and Hidden plus Disabled keep
    /// it out of user input.
    /// </summary>
    [ PrimaryKey, NewValue( NewValue.SpecialValue.NewAutoGuid ), IsRequired, NiceName( "Alumnus" ), Sortable, DataField, DoNotEncode, Hidden, Disabled ]
    public virtual Guid             AlumnusID               { get; set; }

    #endregion

    #region Properties

    /// <summary>
    /// Required link to Person; the picklist loads automatically and shows PersonTitle as its
    /// display text, and the ForeignKey names PersonTitle as the companion title property declared
    /// just below.
    /// </summary>
    [ PicklistField( PicklistName = typeof( Galsanex . Platform . Application .Person . PersonPickListWithPersonIDSearch ), Mode = PicklistMode.Automatic,JITDisplayPropertyName=nameof(PersonTitle) ) ,ForeignKey( typeof( Person ),null,"PersonTitle","Person" ), IsRequired, NiceName( "Person" ), Sortable, DataField, DoNotEncode ]
    public virtual Guid             PersonID                { get; set; }

    /// <summary>
    /// Display companion of PersonID; searchable, so grid searches can match on the person's title.
    /// </summary>
    [ NiceName( "Person" ), Sortable, DataField, Searchable ]
    public string                   PersonTitle             { get; set; }

    /// <summary>
    /// Required role type, picked just in time from the alumnus role picklist, with
    /// ApplicationRoleTypeTitle as its title companion.
    /// </summary>
    [ PicklistField( PicklistName = typeof( Galsanex . Platform . Application . AlumnusApplicationRoleTypePicklist ), Mode = PicklistMode.JIT ) ,ForeignKey( typeof( ApplicationRoleType ) ,"Title","ApplicationRoleTypeTitle","Application Role Type" ), IsRequired, NiceName( "Application Role Type" ), Sortable, DataField, DoNotEncode ]
    public virtual Guid             ApplicationRoleTypeID   { get; set; }

    [ NiceName( "Application Role Type" ), Sortable, DataField, Searchable ]
    public string                   ApplicationRoleTypeTitle{ get; set; }

    /// <summary>
    /// Optional student link; DynamicPropertyName points the picklist at PersonID, so the student
    /// choices depend on the person selected on the same form.
    /// </summary>
    [ PicklistField( PicklistName = typeof( Galsanex . Platform . Application . StudentsForPersonPickList ), Mode = PicklistMode.JIT,DynamicPropertyName=nameof(PersonID), EmptyText="Enter a student's name or select from list" ) ,ForeignKey( typeof( Student ),null,"StudentTitle","Student" ), NiceName( "Student" ), Sortable, DataField, DoNotEncode ]
    public virtual Guid?            StudentID               { get; set; }

    [ NiceName( "Student" ), Sortable, DataField, Searchable ]
    public string                   StudentTitle            { get; set; }

    /// <summary>
    /// Optional class link, with ClassOfTitle as its title companion.
    /// </summary>
    [ PicklistField( PicklistName = typeof( Galsanex . Platform . Application . ClassOf .ClassOfPickList ), Mode = PicklistMode.JIT )  ,ForeignKey( typeof( ClassOf ) ,"Title","ClassOfTitle","Class Of" ), NiceName( "Class Of" ), Sortable, DataField, DoNotEncode ]
    public virtual Guid?            ClassOfID               { get; set; }

    [ NiceName( "Class Of" ), Sortable, DataField, Searchable ]
    public string                   ClassOfTitle            { get; set; }

    /// <summary>
    /// Held as a string, yet ManagedDate and DatetimeDisplay mark it for date handling and
    /// admin-style date display.
    /// </summary>
    [ NiceName( "Graduation Date" ), Sortable, DataField, DoNotEncode, DatetimeDisplay( Display = DatetimeDisplayEnum.AsAdmin ), ManagedDate, Searchable ]
    public virtual string           GraduationDate          { get; set; }

    /// <summary>
    /// New records start active; BoolDisplay gives the HTML for true, the HTML for false, and
    /// "unknown" as the third text.
    /// </summary>
    [ NiceName( "Active" ), Sortable, DataField, DoNotEncode, BoolDisplay( "<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown" ), NewValue( true ) ]
    public virtual bool             Active                  { get; set; }

    /// <summary>
    /// Audit field set to the current time on a new record and disabled for editing; Modified below
    /// is set up the same way.
    /// </summary>
    [ IsRequired, NiceName( "Created" ), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay( Display = DatetimeDisplayEnum.AsAdmin ), NewValue( NewValue.SpecialValue.Now ) ]
    public virtual DateTime         Created                 { get; set; }

    [ NiceName( "Created By" ), Sortable, DataField, DoNotEncode, Disabled ]
    public virtual Guid?            CreatedBy               { get; set; }

    [ IsRequired, NiceName( "Modified" ), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay( Display = DatetimeDisplayEnum.AsAdmin ), NewValue( NewValue.SpecialValue.Now ) ]
    public virtual DateTime         Modified                { get; set; }

    [ NiceName( "Modified By" ), Sortable, DataField, DoNotEncode, Disabled ]
    public virtual Guid?            ModifiedBy              { get; set; }

    #endregion

    #region ForApplicationRoleType

    /// <summary>
    /// Grid state that lists only the alumni of one application role type; rows come from
    /// Alumnus.App.GetByApplicationRoleTypeID, and ApplicationRoleTypeID is the property matched
    /// against the record the grid is opened for.
    /// </summary>
    public virtual StateConfiguration ForApplicationRoleType =>
      RunAdjustment( Grid ).Assign( s =>
      {
        s.Command = "FORAPPLICATIONROLETYPE";
        // Must equal the LayoutCommand set in ForApplicationRoleTypeForm, which pairs this state
        // with that layout.
        s.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
        s.Method = MethodConfiguration.MethodInvoke( typeof(Alumnus.App),"GetByApplicationRoleTypeID");
        s.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
      } );

    /// <summary>
    /// Grid layout for the role-type-scoped list; every grid item in the base GridForm is rewired
    /// so its actions lead to the role-type-scoped states.
    /// </summary>
    public virtual LayoutConfiguration ForApplicationRoleTypeForm =>
      RunAdjustment( GridForm ).Assign( l =>
      {
        l.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
        l.Items.ChangeBy( a => a is GridConfiguration, a =>
        { 
          // The ChangeBy predicate only passes GridConfiguration items, so this cast does not
          // yield null.
          GridConfiguration grid = a as GridConfiguration ;
          // Every row here shares the same role type, so its title column is dropped.
          grid.ColumnSetup.RemoveBy( "ApplicationRoleTypeTitle" ) ;
          // The row Delete entry now runs the scoped delete and reads "Remove".
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => 
          { 
            x.PropertyName = "DeleteForApplicationRoleType" ;
            x.Title = "Remove" ;
            return x ;
          } ) ;
          grid.DoubleClickPropertyName = "EditForApplicationRoleType";
          // The scoped edit entry is inserted right after "Edit" before the next step retitles
          // "Edit". That step matches PropertyName "Edit" only, so the new entry keeps its own
          // title, "Edit ".
          grid.ContextMenu.InsertAfter( x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForApplicationRoleType", Title = "Edit " });
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x =>
          {
            x.Title = "Edit Relationship to " ;
            return x ;
          } ) ;
          return grid ;
        } ) ;
        // Toolbar New and Delete are pointed at the scoped entries; the base sort is only adjusted
        // when no initial sort is already set.
        l.TopToolbar.ChangePropertyName( "New","NewForApplicationRoleType" ) ;
        if ( l.InitialSort == null ) AdjustGridSort( l ) ;
        l.TopToolbar.ChangePropertyName( "Delete","DeleteForApplicationRoleType" ) ;
        l.Label = LabelConfiguration.TextOnly( "Alumni" );
        // The bottom toolbar can be null, hence the check before the Tree item is removed.
        if ( l.BottomToolbar != null ) l.BottomToolbar.RemoveBy( "Tree" );
        // Computed last, so the focus target is taken from the final item list after all edits
        // above.
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );



    /// <summary>
    /// Header shown at the top of the scoped new form; the Handlebars-style block reads Title from
    /// the __view context.
    /// </summary>
    [ TemplateField ]
    public string NewForApplicationRoleTypeTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Alumnus to Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// New state for adding an alumnus from a role type's list, shown with the add-new icon and no
    /// text.
    /// </summary>
    public virtual StateConfiguration NewForApplicationRoleType =>
      RunAdjustment( New ).Assign( n =>
      {
        n.Command = "NEWFORAPPLICATIONROLETYPE"; // Do not rename this parameter name
        n.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM"; // Do not rename this parameter name
        n.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-addnew" );
      } ) ;

    /// <summary>
    /// New form for the role-type flow; the nsMap built first is not read by the rest of this
    /// lambda.
    /// </summary>
    public virtual LayoutConfiguration NewForApplicationRoleTypeForm =>
      RunAdjustment( NewForm ).Assign( l =>
      {
        var nsMap =
          new ParameterMap( "AlumnusTitle","AlumnusTitle" );
        l.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM"; // Do not rename this parameter name
        // The form is opened from a single role type's list, so the role type field is taken off
        // the form.
        l.Items.RemoveBy( "ApplicationRoleTypeID" );
        l.Label.Text = "Add Alumnus to Application Role Type";
        // Index 0 puts the template header above all other fields.
        l.Items.InsertAt( 0,
          FieldConfiguration.TemplateField( nameof( NewForApplicationRoleTypeTemplate ) ) ) ;
        // The item for AlumnusID is swapped for a horizontal fieldset labelled "Find an existing
        // Alumnus or create a new one...", which holds that same field at Anchor95 size.
        l.Items.ReplaceBy( x => x.PropertyName == "AlumnusID",
          new FieldSetConfiguration
          {
            Label = LabelConfiguration.TextOnly( $@"Find an existing Alumnus or create a new one..." ),
            Layout = FieldSetLayout.Horizontal,
            Items = new List<LayoutFieldConfiguration>
            {
              FieldConfiguration.Auto( nameof( AlumnusID ) ).WithSize( SizeConfiguration.Anchor95 ),
            }
          } );
        // The SaveNewAndContinue button becomes SaveNewAndNew, and SetEnter assigns the same
        // action to Enter, so several alumni can be added in a row.
        l.TopToolbar.ChangePropertyName( nameof( SaveNewAndContinue ),
                                         nameof( SaveNewAndNew ) ) ;
        l.TopToolbar.SetEnter( nameof( SaveNewAndNew ) ) ;
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );


    /// <summary>
    /// Edit state of the role-type flow, using the edit icon with no text; paired with
    /// EditForApplicationRoleTypeForm by command string.
    /// </summary>
    public virtual StateConfiguration EditForApplicationRoleType =>
      RunAdjustment( Edit ).Assign( ef =>
      {
        ef.Command = "EDITFORAPPLICATIONROLETYPE";
        ef.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
        ef.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-edit" );
      } );

    /// <summary>
    /// Edit form based on EditForm, with the role type field removed, as on the scoped new form.
    /// </summary>
    public virtual LayoutConfiguration EditForApplicationRoleTypeForm =>
      RunAdjustment( EditForm ).Assign( f =>
      {
        f.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM"; // Do not rename this parameter name
        f.Items.RemoveBy( "ApplicationRoleTypeID" );
        MarkFirstFocusField( f.Items );

      } );

    /// <summary>
    /// Delete action under its own command, so the grid's "Remove" items reach this scoped entry
    /// rather than the plain Delete.
    /// </summary>
    public virtual ActionConfiguration DeleteForApplicationRoleType =>
      RunAdjustment( Delete ).Assign( d =>
      {
        d.Command = "DELETEFORAPPLICATIONROLETYPE";
        d.Label.Text = "Remove";
      } );

    #endregion

    #region ForClassOf

    /// <summary>
    /// Same shape as the role type flow, keyed on ClassOfID; rows come from
    /// Alumnus.App.GetByClassOfID.
    /// </summary>
    public virtual StateConfiguration ForClassOf =>
      RunAdjustment( Grid ).Assign( s =>
      {
        s.Command = "FORCLASSOF";
        s.LayoutCommand = "FORCLASSOFFORM";
        s.Method = MethodConfiguration.MethodInvoke( typeof(Alumnus.App),"GetByClassOfID");
        s.OperatingOnTypeMatchPropertyName = "ClassOfID";
      } );

    /// <summary>
    /// Grid layout for one class: ClassOfTitle is dropped and the menu, double click and toolbar
    /// point at the ForClassOf entries.
    /// </summary>
    public virtual LayoutConfiguration ForClassOfForm =>
      RunAdjustment( GridForm ).Assign( l =>
      {
        l.LayoutCommand = "FORCLASSOFFORM";
        l.Items.ChangeBy( a => a is GridConfiguration, a =>
        { 
          GridConfiguration grid = a as GridConfiguration ;
          grid.ColumnSetup.RemoveBy( "ClassOfTitle" ) ;
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => 
          { 
            x.PropertyName = "DeleteForClassOf" ;
            x.Title = "Remove" ;
            return x ;
          } ) ;
          grid.DoubleClickPropertyName = "EditForClassOf";
          // Same ordering as in the role type layout: the scoped edit entry is inserted before
          // "Edit" is retitled.
          grid.ContextMenu.InsertAfter( x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForClassOf", Title = "Edit " });
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x =>
          {
            x.Title = "Edit Relationship to " ;
            return x ;
          } ) ;
          return grid ;
        } ) ;
        l.TopToolbar.ChangePropertyName( "New","NewForClassOf" ) ;
        if ( l.InitialSort == null ) AdjustGridSort( l ) ;
        l.TopToolbar.ChangePropertyName( "Delete","DeleteForClassOf" ) ;
        l.Label = LabelConfiguration.TextOnly( "Alumni" );
        if ( l.BottomToolbar != null ) l.BottomToolbar.RemoveBy( "Tree" );
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );



    /// <summary>
    /// Header for the class-scoped new form, reading Title from __view.
    /// </summary>
    [ TemplateField ]
    public string NewForClassOfTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Alumnus to Class Of <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// New state for the class flow, paired with NewForClassOfForm.
    /// </summary>
    public virtual StateConfiguration NewForClassOf =>
      RunAdjustment( New ).Assign( n =>
      {
        n.Command = "NEWFORCLASSOF"; // Do not rename this parameter name
        n.LayoutCommand = "NEWFORCLASSOFFORM"; // Do not rename this parameter name
        n.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-addnew" );
      } ) ;

    /// <summary>
    /// Class-scoped new form: ClassOfID is removed, the header goes first, and AlumnusID is wrapped
    /// in the search fieldset.
    /// </summary>
    public virtual LayoutConfiguration NewForClassOfForm =>
      RunAdjustment( NewForm ).Assign( l =>
      {
        var nsMap =
          new ParameterMap( "AlumnusTitle","AlumnusTitle" );
        l.LayoutCommand = "NEWFORCLASSOFFORM"; // Do not rename this parameter name
        l.Items.RemoveBy( "ClassOfID" );
        l.Label.Text = "Add Alumnus to Class Of";
        l.Items.InsertAt( 0,
          FieldConfiguration.TemplateField( nameof( NewForClassOfTemplate ) ) ) ;
        l.Items.ReplaceBy( x => x.PropertyName == "AlumnusID",
          new FieldSetConfiguration
          {
            Label = LabelConfiguration.TextOnly( $@"Find an existing Alumnus or create a new one..." ),
            Layout = FieldSetLayout.Horizontal,
            Items = new List<LayoutFieldConfiguration>
            {
              FieldConfiguration.Auto( nameof( AlumnusID ) ).WithSize( SizeConfiguration.Anchor95 ),
            }
          } );
        l.TopToolbar.ChangePropertyName( nameof( SaveNewAndContinue ),
                                         nameof( SaveNewAndNew ) ) ;
        l.TopToolbar.SetEnter( nameof( SaveNewAndNew ) ) ;
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );


    /// <summary>
    /// Edit state for the class flow, paired with EditForClassOfForm.
    /// </summary>
    public virtual StateConfiguration EditForClassOf =>
      RunAdjustment( Edit ).Assign( ef =>
      {
        ef.Command = "EDITFORCLASSOF";
        ef.LayoutCommand = "EDITFORCLASSOFFORM";
        ef.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-edit" );
      } );

    /// <summary>
    /// Class-scoped edit form without the ClassOfID field.
    /// </summary>
    public virtual LayoutConfiguration EditForClassOfForm =>
      RunAdjustment( EditForm ).Assign( f =>
      {
        f.LayoutCommand = "EDITFORCLASSOFFORM"; // Do not rename this parameter name
        f.Items.RemoveBy( "ClassOfID" );
        MarkFirstFocusField( f.Items );

      } );

    /// <summary>
    /// Scoped delete used by the class grid's "Remove" entries.
    /// </summary>
    public virtual ActionConfiguration DeleteForClassOf =>
      RunAdjustment( Delete ).Assign( d =>
      {
        d.Command = "DELETEFORCLASSOF";
        d.Label.Text = "Remove";
      } );

    #endregion

    #region ForStudent

    /// <summary>
    /// Student-scoped grid state; rows come from Alumnus.App.GetByStudentID, and StudentID is the
    /// property matched against the parent.
    /// </summary>
    public virtual StateConfiguration ForStudent =>
      RunAdjustment( Grid ).Assign( s =>
      {
        s.Command = "FORSTUDENT";
        s.LayoutCommand = "FORSTUDENTFORM";
        s.Method = MethodConfiguration.MethodInvoke( typeof(Alumnus.App),"GetByStudentID");
        s.OperatingOnTypeMatchPropertyName = "StudentID";
      } );

    /// <summary>
    /// Grid layout for one student: StudentTitle is dropped and every action is pointed at the
    /// ForStudent entries.
    /// </summary>
    public virtual LayoutConfiguration ForStudentForm =>
      RunAdjustment( GridForm ).Assign( l =>
      {
        l.LayoutCommand = "FORSTUDENTFORM";
        l.Items.ChangeBy( a => a is GridConfiguration, a =>
        { 
          GridConfiguration grid = a as GridConfiguration ;
          grid.ColumnSetup.RemoveBy( "StudentTitle" ) ;
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => 
          { 
            x.PropertyName = "DeleteForStudent" ;
            x.Title = "Remove" ;
            return x ;
          } ) ;
          grid.DoubleClickPropertyName = "EditForStudent";
          grid.ContextMenu.InsertAfter( x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForStudent", Title = "Edit " });
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x =>
          {
            x.Title = "Edit Relationship to " ;
            return x ;
          } ) ;
          return grid ;
        } ) ;
        l.TopToolbar.ChangePropertyName( "New","NewForStudent" ) ;
        if ( l.InitialSort == null ) AdjustGridSort( l ) ;
        l.TopToolbar.ChangePropertyName( "Delete","DeleteForStudent" ) ;
        l.Label = LabelConfiguration.TextOnly( "Alumni" );
        if ( l.BottomToolbar != null ) l.BottomToolbar.RemoveBy( "Tree" );
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );



    /// <summary>
    /// Header for the student-scoped new form.
    /// </summary>
    [ TemplateField ]
    public string NewForStudentTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Alumnus to Student <b>{{#with __view}}{{null}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// New state for the student flow, paired with NewForStudentForm.
    /// </summary>
    public virtual StateConfiguration NewForStudent =>
      RunAdjustment( New ).Assign( n =>
      {
        n.Command = "NEWFORSTUDENT"; // Do not rename this parameter name
        n.LayoutCommand = "NEWFORSTUDENTFORM"; // Do not rename this parameter name
        n.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-addnew" );
      } ) ;

    /// <summary>
    /// Student-scoped new form built the same way as the others, with StudentID removed.
    /// </summary>
    public virtual LayoutConfiguration NewForStudentForm =>
      RunAdjustment( NewForm ).Assign( l =>
      {
        var nsMap =
          new ParameterMap( "AlumnusTitle","AlumnusTitle" );
        l.LayoutCommand = "NEWFORSTUDENTFORM"; // Do not rename this parameter name
        l.Items.RemoveBy( "StudentID" );
        l.Label.Text = "Add Alumnus to Student";
        l.Items.InsertAt( 0,
          FieldConfiguration.TemplateField( nameof( NewForStudentTemplate ) ) ) ;
        l.Items.ReplaceBy( x => x.PropertyName == "AlumnusID",
          new FieldSetConfiguration
          {
            Label = LabelConfiguration.TextOnly( $@"Find an existing Alumnus or create a new one..." ),
            Layout = FieldSetLayout.Horizontal,
            Items = new List<LayoutFieldConfiguration>
            {
              FieldConfiguration.Auto( nameof( AlumnusID ) ).WithSize( SizeConfiguration.Anchor95 ),
            }
          } );
        l.TopToolbar.ChangePropertyName( nameof( SaveNewAndContinue ),
                                         nameof( SaveNewAndNew ) ) ;
        l.TopToolbar.SetEnter( nameof( SaveNewAndNew ) ) ;
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );


    /// <summary>
    /// Edit state for the student flow.
    /// </summary>
    public virtual StateConfiguration EditForStudent =>
      RunAdjustment( Edit ).Assign( ef =>
      {
        ef.Command = "EDITFORSTUDENT";
        ef.LayoutCommand = "EDITFORSTUDENTFORM";
        ef.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-edit" );
      } );

    /// <summary>
    /// Student-scoped edit form without the StudentID field.
    /// </summary>
    public virtual LayoutConfiguration EditForStudentForm =>
      RunAdjustment( EditForm ).Assign( f =>
      {
        f.LayoutCommand = "EDITFORSTUDENTFORM"; // Do not rename this parameter name
        f.Items.RemoveBy( "StudentID" );
        MarkFirstFocusField( f.Items );

      } );

    /// <summary>
    /// Scoped delete for the student grid.
    /// </summary>
    public virtual ActionConfiguration DeleteForStudent =>
      RunAdjustment( Delete ).Assign( d =>
      {
        d.Command = "DELETEFORSTUDENT";
        d.Label.Text = "Remove";
      } );

    #endregion

    #region ForPerson

    /// <summary>
    /// Person-scoped grid state; rows come from Alumnus.App.GetByPersonID, matched on PersonID.
    /// </summary>
    public virtual StateConfiguration ForPerson =>
      RunAdjustment( Grid ).Assign( s =>
      {
        s.Command = "FORPERSON";
        s.LayoutCommand = "FORPERSONFORM";
        s.Method = MethodConfiguration.MethodInvoke( typeof(Alumnus.App),"GetByPersonID");
        s.OperatingOnTypeMatchPropertyName = "PersonID";
      } );

    /// <summary>
    /// Grid layout for one person: PersonTitle is dropped and every action is pointed at the
    /// ForPerson entries.
    /// </summary>
    public virtual LayoutConfiguration ForPersonForm =>
      RunAdjustment( GridForm ).Assign( l =>
      {
        l.LayoutCommand = "FORPERSONFORM";
        l.Items.ChangeBy( a => a is GridConfiguration, a =>
        { 
          GridConfiguration grid = a as GridConfiguration ;
          grid.ColumnSetup.RemoveBy( "PersonTitle" ) ;
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => 
          { 
            x.PropertyName = "DeleteForPerson" ;
            x.Title = "Remove" ;
            return x ;
          } ) ;
          grid.DoubleClickPropertyName = "EditForPerson";
          grid.ContextMenu.InsertAfter( x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPerson", Title = "Edit " });
          grid.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x =>
          {
            x.Title = "Edit Relationship to " ;
            return x ;
          } ) ;
          return grid ;
        } ) ;
        l.TopToolbar.ChangePropertyName( "New","NewForPerson" ) ;
        if ( l.InitialSort == null ) AdjustGridSort( l ) ;
        l.TopToolbar.ChangePropertyName( "Delete","DeleteForPerson" ) ;
        l.Label = LabelConfiguration.TextOnly( "Alumni" );
        if ( l.BottomToolbar != null ) l.BottomToolbar.RemoveBy( "Tree" );
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );



    /// <summary>
    /// Header for the person-scoped new form.
    /// </summary>
    [ TemplateField ]
    public string NewForPersonTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Alumnus to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// New state for the person flow, paired with NewForPersonForm.
    /// </summary>
    public virtual StateConfiguration NewForPerson =>
      RunAdjustment( New ).Assign( n =>
      {
        n.Command = "NEWFORPERSON"; // Do not rename this parameter name
        n.LayoutCommand = "NEWFORPERSONFORM"; // Do not rename this parameter name
        n.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-addnew" );
      } ) ;

    /// <summary>
    /// Person-scoped new form with PersonID removed, header first and AlumnusID in the search
    /// fieldset.
    /// </summary>
    public virtual LayoutConfiguration NewForPersonForm =>
      RunAdjustment( NewForm ).Assign( l =>
      {
        var nsMap =
          new ParameterMap( "AlumnusTitle","AlumnusTitle" );
        l.LayoutCommand = "NEWFORPERSONFORM"; // Do not rename this parameter name
        l.Items.RemoveBy( "PersonID" );
        l.Label.Text = "Add Alumnus to Person";
        l.Items.InsertAt( 0,
          FieldConfiguration.TemplateField( nameof( NewForPersonTemplate ) ) ) ;
        l.Items.ReplaceBy( x => x.PropertyName == "AlumnusID",
          new FieldSetConfiguration
          {
            Label = LabelConfiguration.TextOnly( $@"Find an existing Alumnus or create a new one..." ),
            Layout = FieldSetLayout.Horizontal,
            Items = new List<LayoutFieldConfiguration>
            {
              FieldConfiguration.Auto( nameof( AlumnusID ) ).WithSize( SizeConfiguration.Anchor95 ),
            }
          } );
        l.TopToolbar.ChangePropertyName( nameof( SaveNewAndContinue ),
                                         nameof( SaveNewAndNew ) ) ;
        l.TopToolbar.SetEnter( nameof( SaveNewAndNew ) ) ;
        l.FocusPropertyName = FirstFocusableField( l.Items );
      } );


    /// <summary>
    /// Edit state for the person flow.
    /// </summary>
    public virtual StateConfiguration EditForPerson =>
      RunAdjustment( Edit ).Assign( ef =>
      {
        ef.Command = "EDITFORPERSON";
        ef.LayoutCommand = "EDITFORPERSONFORM";
        ef.Label = LabelConfiguration.TextAndIcon( null,"tw-icon-edit" );
      } );

    /// <summary>
    /// Person-scoped edit form without the PersonID field.
    /// </summary>
    public virtual LayoutConfiguration EditForPersonForm =>
      RunAdjustment( EditForm ).Assign( f =>
      {
        f.LayoutCommand = "EDITFORPERSONFORM"; // Do not rename this parameter name
        f.Items.RemoveBy( "PersonID" );
        MarkFirstFocusField( f.Items );

      } );

    /// <summary>
    /// Scoped delete for the person grid.
    /// </summary>
    public virtual ActionConfiguration DeleteForPerson =>
      RunAdjustment( Delete ).Assign( d =>
      {
        d.Command = "DELETEFORPERSON";
        d.Label.Text = "Remove";
      } );

    #endregion

    #region Static Definition

    /// <summary>
    /// Column set in display order: each Guid key is added right after its title with width 0,
    /// titles and GraduationDate get 120, and Active gets 54.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns
    {
      get
      {
        var result = new Galsanex.Common.Admin.Views.FastColumnList ();
        result.Add (nameof(AlumnusID),0);
        result.Add (nameof(PersonTitle),120);
        result.Add (nameof(PersonID),0);
        result.Add (nameof(ApplicationRoleTypeTitle),120);
        result.Add (nameof(ApplicationRoleTypeID),0);
        result.Add (nameof(StudentTitle),120);
        result.Add (nameof(StudentID),0);
        result.Add (nameof(ClassOfTitle),120);
        result.Add (nameof(ClassOfID),0);
        result.Add (nameof(GraduationDate),120);
        result.Add (nameof(Active),54);
        return result; 
      }
    }

    public override string GridLabelText => "Alumni";

    /// <summary>
    /// Grids open sorted by person title, A to Z.
    /// </summary>
    public override SortBy GridInitialSort
    {
      get
      {
        return new SortBy { PropertyName="PersonTitle",Direction=SortDirection.Ascending } ;
      }
    }

    /// <summary>
    /// Extends the base top toolbar with a bool picklist filter on Active, labelled "By Active
    /// Status", placed right after the search item.
    /// </summary>
    public override List<ToolbarItemConfiguration> GridTopToolbar()
    {
      var result = base.GridTopToolbar ();
      result.InsertAfter ( t => t.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist
      (
        typeof( Galsanex.Common.Admin.Views.ActiveColumnFilter ),
        nameof(Active),
        PrimitiveType.Bool,
        $"By Active Status",
        120,
        false,
        true, 
        default,
        true,
        $"true"
      ));
      return result;
    }


    public override string EditFormTitle => "Edit Alumnus";

    /// <summary>
    /// Uses OverrideNewFormItems when it is not null, and otherwise the adjusted NewFormFields; the
    /// modifiable fieldset for AlumnusID is then appended to that list.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {
        var result = this.OverrideNewFormItems ?? this.AdjustNewFormItems ( this.NewFormFields );
        result.Add( GetModifiableFieldset( nameof(AlumnusID) ) );
        return result;
      }
    }

    /// <summary>
    /// Starts from the new form's extra fields and adds audit and title fields without duplicates.
    /// With NewFormAdditionalDataFields as declared here the result holds nine names: AlumnusID,
    /// the four audit fields, then the four titles.
    /// </summary>
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        var result = this.NewFormAdditionalDataFields ;
        var list = result.ToList (); 
        if ( !list.Contains( nameof(Created) ) ) list.Add( nameof(Created) );
        if ( !list.Contains( nameof(CreatedBy) ) ) list.Add( nameof(CreatedBy) );
        if ( !list.Contains( nameof(Modified) ) ) list.Add( nameof(Modified) );
        if ( !list.Contains( nameof(ModifiedBy) ) ) list.Add( nameof(ModifiedBy) );
        if ( !list.Contains( nameof(PersonTitle) ) ) list.Add( "PersonTitle" );
        if ( !list.Contains( nameof(ApplicationRoleTypeTitle) ) ) list.Add( "ApplicationRoleTypeTitle" );
        if ( !list.Contains( nameof(StudentTitle) ) ) list.Add( "StudentTitle" );
        if ( !list.Contains( nameof(ClassOfTitle) ) ) list.Add( "ClassOfTitle" );
        result = list.ToArray();
        return result;
      }
    }


    public override string NewFormTitle => "Add Alumnus";

    /// <summary>
    /// Plain field list for the new form; EditFormFields falls back to it only when
    /// OverrideNewFormItems is null.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
    {
      FieldConfiguration.Auto( nameof(PersonID) ),
      FieldConfiguration.Auto( nameof(ApplicationRoleTypeID) ),
      FieldConfiguration.Auto( nameof(StudentID) ),
      FieldConfiguration.Auto( nameof(ClassOfID) ),
      FieldConfiguration.Auto( nameof(GraduationDate) ),
      FieldConfiguration.Auto( nameof(Active) ),
    };

    /// <summary>
    /// AlumnusID is carried as data although it is not a visible field on the new form.
    /// </summary>
    public override string[] NewFormAdditionalDataFields
    {
      get
      {
        return new string[]  
        {
          nameof(AlumnusID),
        }; 
      }
    }
    #endregion


  }
} 
