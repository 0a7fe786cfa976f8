/*
 * Adds the hand-written behaviour of the Alumnus view on top of the generic CRUD base: extra view
 * links (export, email, mailing labels, edit person), grid toolbar filters and actions, and
 * changes to the new and edit forms. Each Adjust override receives a base layout or list, appends
 * to or edits it, and returns it. On the new form, choosing a person fires a reaction that fills
 * StudentID with that person's most recently created student. A metadata subview is bound through
 * SystemMetaDataGroupID and MetaDatas, which are added to the form's data fields. New records are
 * created through Alumnus.App.NewWithAppRole.
 */
namespace Galsanex.Platform.Application.Views
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Galsanex.Common.Lib;
  using Galsanex.Common.Lib.Application;
  using Galsanex.Common.Lib.Linq;
  using Galsanex.Common.Admin.Views;
  using Galsanex.Platform.Application.Datasources;
  using Galsanex.Platform.Application.Reporting;
  using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Alumnus;
  using System.Linq.Expressions ;
  using ExpressionTree = System.Linq.Expressions.Expression ;

  public partial class AlumnusView : CrudViewBaseSimple<Alumnus, Alumnus.Full, Alumnus.App, Galsanex.Platform.Application.Data.tw_Alumnus, Guid>
  {   
    /// <summary>
    /// Searchable data field with no counterpart in the declared columns; AdjustGridForm adds it to
    /// the grid layout's data fields.
    /// </summary>
    [DataField, Searchable]
    public string               SearchName              { get; set; }

    /// <summary>
    /// The getter reads the client setting on every access and the setter ignores incoming values,
    /// so the bound value always comes from the setting; the metadata subview is hidden according
    /// to this value.
    /// </summary>
    [DataField]
    public Guid?                SystemMetaDataGroupID
    {
      get => ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.AlumnusSystemMetaDataGroupID>.GetValue();
      set {}
    }

    /// <summary>
    /// Takes the base Save action, sets ApplicationRoleType and Alumnus as the types it operates
    /// on, and clears Dirty before returning it.
    /// </summary>
    public override ActionConfiguration Save
    {
      get
      {
        var savebase = base.Save;
        savebase.OperatingOnTypes = new List<Type>{
          typeof( ApplicationRoleType ),
          typeof( Alumnus )
        };
        savebase.Dirty = null ;
        return savebase;
      }
    }

    /// <summary>
    /// Export link keyed on AlumnusID; an AlumnusStandardQueryBasic instance is passed both as the
    /// single entry of the source list and as a separate argument.
    /// </summary>
    public ViewLinkConfiguration Export =>
        ExportMapView.CreateFor( "Export",
                                 "AlumnusID",
                                 LabelConfiguration.TextAndIcon( "Export Alumnus Data",
                                                                 "tw-icon-export" ),
                                 "AlumnusExport",
                                 new List<IGalsanexDatasource>{ new AlumnusStandardQueryBasic() },
                                 new AlumnusStandardQueryBasic() );

    /// <summary>
    /// Opens the email view in a window; a selection is required and multiple rows are allowed.
    /// </summary>
    public ViewLinkConfiguration AlumnusSendEmailView =>
      new ViewLinkConfiguration
      {
        Command = "MAIN",
        ViewName = typeof( AlumnusSendEmailView ),
        Label = LabelConfiguration.TextAndIcon( "Send Email", "tw-icon-sendnewemail" ),
        Launch = LaunchConfiguration.Window,
        Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti() 
      };

    public ViewLinkConfiguration AlumnusMailingLabelsReport =>
      ReportActionLibrary.LaunchReportAllowAll( "AlumnusMailingLabelsReport",
                                                typeof( AlumnusMailingLabelsReport ),
                                                "Mailing Labels",
                                                "tw-icon-mailing-labels" );

    /// <summary>
    /// Opens PersonView in EDIT mode for the selected row; on the grid a selection is required.
    /// </summary>
    public ViewLinkConfiguration EditPerson =>
      new ViewLinkConfiguration
      {
        ViewName = typeof( PersonView ),
        Command  = "EDIT",
        Label = LabelConfiguration.TextAndIcon( "Edit Person", "tw-icon-edit" ),
        Selection = SelectionConfiguration.RequiredAndEnableOn(),
      };

    /// <summary>
    /// Toolbar items appear in the order added: the class and role filters, the Communicate group
    /// (email, labels), Export and Edit Person. Delete is then relabelled to make clear that only
    /// the alumnus record is removed, not the person.
    /// </summary>
    public override LayoutConfiguration AdjustGridForm( LayoutConfiguration layout )
    {
      layout.TopToolbar.Add( ToolbarItemConfiguration.Picklist( typeof( AlumnusClassOfPickList ),
                                                                nameof( AlumnusView.ClassOfID ),
                                                                PrimitiveType.Guid,
                                                                "By Graduation Year" ) ) ;
      layout.TopToolbar.Add( ToolbarItemConfiguration.Picklist( typeof( AlumnusApplicationRoleTypePicklist ),
                                                                nameof( AlumnusView.ApplicationRoleTypeID ),
                                                                PrimitiveType.Guid,
                                                                "By Alumnus Role" ) ) ;
      layout.DataFields.Add( nameof( AlumnusView.SearchName ) );
      layout.TopToolbar.Add ( ToolbarItemConfiguration.GroupedActions( 
        LabelConfiguration.TextAndIcon( "Communicate",
                                        "tw-icon-bullhorn" ),
        nameof( AlumnusView.AlumnusSendEmailView ),
        nameof( AlumnusView.AlumnusMailingLabelsReport ) ) ) ;
      layout.TopToolbar.Add( ToolbarItemConfiguration.Action( nameof( AlumnusView.Export ) ) );
      layout.TopToolbar.Add( ToolbarItemConfiguration.Action( nameof( AlumnusView.EditPerson ) ) );
      layout.TopToolbar.ChangeBy( nameof( AlumnusView.Delete ),
                                  x => x.WithLabel ( LabelConfiguration.TextAndIcon( "Remove Alumnus Record<br />(Not Person)", "tw-icon-delete" ) ) );
      return layout;
    }

    /// <summary>
    /// Adds SystemMetaDataGroupID so the edit form loads it along with the base fields.
    /// </summary>
    public override List<string> AdjustEditFormDataFields( List<string> DataFields )
    {
      return DataFields.AddTo( nameof( AlumnusView.SystemMetaDataGroupID ) );
    }

    /// <summary>
    /// Shows PersonID on the edit form through a PersonTitle template; PersonTitle is among
    /// EditFormAdditionalDataFields, so the value is loaded.
    /// </summary>
    public override List<LayoutFieldConfiguration> AdjustEditFormItems( List<LayoutFieldConfiguration> Fields )
    {
      return Fields.ChangeBy( nameof( AlumnusView.PersonID ), x =>
      {
        (x as FieldConfiguration).Template = "{{PersonTitle}}" ;
        return x ;
      } );
    }

    /// <summary>
    /// Edit Person on the edit form auto-selects the first record, so it works without a manual
    /// selection.
    /// </summary>
    public override LayoutConfiguration AdjustEditForm( LayoutConfiguration layout )
    {
      layout.TopToolbar.Add( ToolbarItemConfiguration.Action( nameof( AlumnusView.EditPerson ) ).WithSelection( SelectionConfiguration.IsRequiredAndAutoSelectFirst() ) );
      return layout;
    }

    /// <summary>
    /// MetaDatas matches the subview's property name in OverrideNewFormItems, and PersonTitle is
    /// carried along with it.
    /// </summary>
    public override List<string> AdjustNewFormDataFields( List<string> DataFields )
    {
      return DataFields.AddTo( nameof( SystemMetaDataGroupID ) )
                       .AddTo( "MetaDatas" )
                       .AddTo( nameof( PersonTitle ) ) ;
    }

    public override LayoutConfiguration AdjustNewForm( LayoutConfiguration layout )
    {
      // Creates the list when the base layout has none, so the Add below cannot fail on null.
      layout.Reactions = layout.Reactions ?? new List<ReactionConfiguration>();
      layout.Reactions.Add( new ReactionConfiguration
                            {
                              Trigger = new ReactionTriggerConfiguration( nameof( PersonID ) ),
                              ReactionMethod = MethodConfiguration.ReactionLambdaMethod( nameof( StudentID ),
                                                                                         p =>
                                                                                         {
                                                                                          // A missing or empty PersonID gives a null Guid, and
                                                                                          // the reaction then returns null.
                                                                                          Guid? personId = p.GetValueOr<Guid?>(nameof(AlumnusView.PersonID),default(Guid?)) ;
                                                                                          if ( personId != null )
                                                                                          {
                                                                                            List<Student.Full> students = Student.App.GetByPersonID( personId.Value, null ).PagedData;
                                                                                            if ( students != null && students.Count > 0 )
                                                                                            {
                                                                                              // Picks the most recently created student; for two
                                                                                              // students created at 09:00 and 14:00, the 14:00 one
                                                                                              // fills StudentID.
                                                                                              Student.Full student = students.OrderByDescending( x => x.Created ).FirstOrDefault();
                                                                                              return new { StudentID = student.StudentID };
                                                                                            }
                                                                                          }
                                                                                          // Reached when no person is set, when the student
                                                                                          // list is null, or when the person has no students.
                                                                                          return null;
                                                                                         } )
                            } ) ;
      return layout;
    }
      
    /// <summary>
    /// Never null, so EditFormFields in the generated half uses this list as well. It lays out
    /// three rows of two fields, then the metadata subview. StudentID is disabled while PersonID is
    /// "null", and the subview is hidden according to SystemMetaDataGroupID.
    /// </summary>
    public override List<LayoutFieldConfiguration> OverrideNewFormItems =>
      new List<LayoutFieldConfiguration>
      {
        ContainerConfiguration.Horizontal( SizeConfiguration.Anchor100,
          new List<LayoutFieldConfiguration>
          {
            FieldConfiguration.Auto( nameof( AlumnusView.PersonID ) ),
            FieldConfiguration.Auto( nameof( AlumnusView.ApplicationRoleTypeID ) ) 
          }
        ),
        ContainerConfiguration.Horizontal( SizeConfiguration.Anchor100,
          new List<LayoutFieldConfiguration>
          {
            FieldConfiguration.Auto( nameof( AlumnusView.StudentID ) ).WithDataAwareness( new DataAwareChangeConfiguration { PropertyName = nameof( AlumnusView.PersonID ), Value = "null", Type = DataAwareChangeTypeEnum.Disable } ),
            FieldConfiguration.Auto( nameof( AlumnusView.ClassOfID ) )
          }
        ),
        ContainerConfiguration.Horizontal( SizeConfiguration.Anchor100,
          new List<LayoutFieldConfiguration>
          {
            FieldConfiguration.Auto( nameof( AlumnusView.GraduationDate ) ),
            FieldConfiguration.Auto( nameof( AlumnusView.Active ) )
          }
        ),
        SubviewConfiguration.Simple( "Custom Person Data",
          typeof( MetaDataGroupDynamicForm ),
          "GRIDNOEMPTY" )
                            .WithMap( new []{ "AlumnusID", "ParentID", "SystemMetaDataGroupID", "MetaDataGroupID" } )
                            .WithPropertyName( "MetaDatas" )
                            .WithSize( SizeConfiguration.AnchorValue( 99 ) )
                            .WithDataAwareness( new DataAwareChangeConfiguration{ PropertyName = nameof( AlumnusView.SystemMetaDataGroupID ), Type = DataAwareChangeTypeEnum.Hide } )
      };

    /// <summary>
    /// New records are created through Alumnus.App.NewWithAppRole rather than the base create
    /// method.
    /// </summary>
    public override MethodConfiguration NewMethodConfiguration =>
      MethodConfiguration.MethodInvoke( typeof( Alumnus.App ), nameof( Alumnus.App.NewWithAppRole ) ) ;
  }
}
