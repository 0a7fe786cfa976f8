/*
 * Defines the admin view for Picture records. Properties marked DataField become grid columns and
 * form fields. Each StateConfiguration, ActionConfiguration, LayoutConfiguration and
 * ViewLinkConfiguration property describes one command, its layout or its method, and these are
 * paired through Command and LayoutCommand strings. Bulk import runs from the Import state to the
 * IMPORTFORM layout, whose DoUpload action passes the posted zip and an optional external DB name
 * to Picture.App.Import. The "for parent" members reshape the base Grid, New, Edit and Delete
 * configurations so pictures can be listed inside a parent record's view. EditParentDynamic opens
 * the parent's own editor from the computed EditorViewType, MapParentIDToOnEdit and
 * EditParentCommand values, and the nested ParentFinderView and NiceView classes attach pictures
 * to parents and show a composite join grid.
 */
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views {

	/// <summary>
	/// The generic arguments bind the view to the Picture entity, its Full and App companions, the
	/// tw_Picture type and a Guid key. Most members below start from a configuration the base class
	/// builds and then rename or trim it.
	/// </summary>
	public class PictureView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Picture, Picture.Full, Picture.App, tw_Picture, System.Guid> {

		#region Import Related

		/// <summary>
		/// Bound to the "ZipFile" file-upload item in ImportForm. DoUpload does not read this
		/// property; it takes the file from the request parameters through p.GetPostedFile.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField] // Custom Property - Transfers to Front End
		public System.Web.HttpPostedFile ZipFile { get; set; }

		/// <summary>
		/// DoUpload reads this value by the same name and passes it to Picture.App.Import. If no
		/// value is posted, Import receives null.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName( "External DB Name (Leave blank to use JalmeVo IDs)" )]
		[Galsanex.Common.Admin.Views.DataField] // Custom Property - Transfers to Front End
		[Galsanex.Common.Admin.Views.PicklistField( Mode = Galsanex.Common.Admin.Views.PicklistMode.Picklist, PicklistName = typeof( PersonExternalDBNamePickList ) )]
		public string ExternalDBName { get; set; }


		/// <summary>
		/// Opens a state to Import Picture Bundle
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration Import {
			// A new StateConfiguration is built on every read, so changes a caller makes to the
			// returned object are not kept. The IMPORTFORM layout command matches ImportForm's
			// LayoutCommand.
			get {
				Galsanex.Common.Admin.Views.StateConfiguration stat = new Galsanex.Common.Admin.Views.StateConfiguration();
				stat.Command = "IMPORT";
				stat.LayoutCommand = "IMPORTFORM";
				// No Picture data is loaded for this state. The method returns one placeholder row
				// whose only member, Item1, is null.
				stat.Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod( ( p ) => {
					return new System.Collections.Generic.List<object>() {
						new { Item1 = (string)null }
					};
				} );
				return stat;
			}
		}
		/// <summary>
		/// Performs the import of the posted zip file.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration DoUpload {
			get {
				// The selection must be present and the first row is picked automatically; in the
				// import state that row is the single placeholder returned by Import's method.
				Galsanex.Common.Admin.Views.ActionConfiguration action = new Galsanex.Common.Admin.Views.ActionConfiguration();
				action.Command = "DOUPLOAD";
				action.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				action.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon( "Import File", "tw-icon-advanced" );
				action.ResetDirty = true;
				// The result of Picture.App.Import goes back unchanged as the action result.
				action.Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod( ( p ) => {
					var uploadedFile = p.GetPostedFile();
					var externalDBName = p.GetValueOr<string>( "ExternalDBName", null );
					var bres = Picture.App.Import( uploadedFile, externalDBName );
					return bres;
				} );
				return action;
			}
		}

		/// <summary>
		/// The "DoUpload" and "Close" toolbar entries and the DataFields names refer to properties
		/// by string. Renaming DoUpload, ZipFile or ExternalDBName without updating these strings
		/// breaks the form.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ImportForm {
			get {
				return new Galsanex.Common.Admin.Views.FormConfiguration() {
					LayoutCommand = "IMPORTFORM",
					DataFields = new System.Collections.Generic.List<string>() {
						"ZipFile", // Corresponds to the Input Control named "ZipFile"
						"ExternalDBName"
					},
					Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly( "Import Pictures for People and Leads" ),
					TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>() {
						Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action( "DoUpload" ),
						Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action( "Close" )
					},
					Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
						Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField( @"<p>Upload a .zip file containing image files where the Filename is the ID of the Person or Lead.</p>" ),
						Galsanex.Common.Admin.Views.FieldConfiguration.FileUpload( "ZipFile" )
						,Galsanex.Common.Admin.Views.FieldConfiguration.Auto( "ExternalDBName" ),
					}
				};
			}
		}
		#endregion Import Related

		#region Parent Provider
		/// <summary>
		/// GridColumns gives this field width 200. ForParentForm removes it, because every row in
		/// that grid has the same parent.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName( "Item Title" )]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public string ParentTitle { get; set;} // title of the Parent provider

		/// <summary>
		/// GridColumns gives this field width 100. ForParentForm removes it along with ParentTitle.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName( "Item Type" )]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		public string ParentSystemClassTitle { get; set; }
		#endregion Parent Provider

		#region Trait Helper Handling

		/// <summary>
		/// Computed from the current row's ParentSystemClassID through TraitHelper;
		/// EditParentDynamic reads it as the view to open. The empty setter discards assigned
		/// values, so the type is worked out again on every read.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Type EditorViewType 
		{
			get {
				// A row with no ParentSystemClassID passes null to GetEditorViewType.
				return TraitHelper.GetEditorViewType( this.GetFromTransformObject<int?>( "ParentSystemClassID" ) );				}
			set { /* do nothing. */ }
		}

		/// <summary>
		/// EditParentDynamic reads this constant through GetCommandFromPropertyName, so the
		/// parent's editor opens in its EDIT state.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public string EditParentCommand { get { return "EDIT"; } }
		[Galsanex.Common.Admin.Views.DataField]
		public string MapParentIDToOnEdit 
		{
			get {
				// Returns the name of the parent type's first primary key, which EditParentDynamic
				// uses as the parameter name for ParentID. Returns null when the class ID is
				// missing, the type does not resolve, the instance is not an IGalsanexLinqObject,
				// or it has no key names. Activator.CreateInstance needs a public parameterless
				// constructor on the parent type and throws otherwise.
				var SystemClassID = this.GetFromTransformObject<int?>( "ParentSystemClassID" );
				// Only the first key name is used. For a parent type whose PrimaryKeyNames is {
				// "OrderID", "LineNo" }, the property returns "OrderID".
				if ( SystemClassID.HasValue ) {
					var t = SystemClass.App.GetType( SystemClassID.Value );
					if ( t != null ) {
						// A new instance of the parent type is created on every read of this
						// property, only to read its PrimaryKeyNames.
						var trait = System.Activator.CreateInstance( t ) as Galsanex.Common.Lib.Application.IGalsanexLinqObject;
						if ( trait != null ) {
							var keynames = trait.PrimaryKeyNames;
							if ( keynames.Length > 0 ) {
								return keynames [ 0 ];
							}
						}
					}
				}
				return null;
			}
			set { /* do nothing. */ }
		}
		#endregion Trait Helper Handling

		#region Display Columns 
		/// <summary>
		/// This is the record key. It is given an identity value when new, and it is hidden and
		/// disabled in forms. The grid carries it at width 0, and NewFormAdditionalDataFields sends
		/// it as data rather than as an input.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired()]
		[Galsanex.Common.Admin.Views.NiceName("Picture")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden]
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Identity)]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid PictureID {
			get; set;
		}

		/// <summary>
		/// ParentID together with ParentSystemClassID identifies the owning record, whatever its
		/// type. SaveParentFinderNew and ParentFinderView.OnSelect set it directly, and the edit
		/// and for-parent forms remove it from their inputs.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired()]
		[Galsanex.Common.Admin.Views.NiceName("Parent")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid ParentID {
			get; set;
		}

		/// <summary>
		/// This class ID drives EditorViewType and MapParentIDToOnEdit, and it is the initial grid
		/// sort key.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired()]
		[Galsanex.Common.Admin.Views.NiceName("Type of Parent")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual int ParentSystemClassID {
			get; set;
		}

		/// <summary>
		/// With the default field lists, this is the only Picture input left as a plain field on
		/// the edit form once the parent fields are removed.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired()]
		[Galsanex.Common.Admin.Views.NiceName("Image Data")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Data.Linq.Binary ImageData {
			get; set;
		}

		/// <summary>
		/// Set to the current time when a record is created, and disabled for editing.
		/// EditFormAdditionalDataFields adds it so the value travels with edit form data.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired()]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created {
			get; set;
		}

		/// <summary>
		/// CreatedBy is nullable and has no NewValue attribute, so nothing here fills it when a
		/// record is created.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid? CreatedBy {
			get; set;
		}

		/// <summary>
		/// Modified is set to the current time on new records, in the same way as Created.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired()]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue( Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified {
			get; set;
		}

		/// <summary>
		/// ModifiedBy is nullable and disabled, like CreatedBy, and nothing in this view assigns
		/// it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid? ModifiedBy {
			get; set;
		}
		#endregion Display Columns

		#region FOR Picture ( TRAIT HELPER )

		/// <summary>
		/// Replaces state.OperatingOnTypes with a new list holding Picture, followed by any types
		/// TraitHelper reports for Picture. If TraitHelper returns null, the list holds Picture
		/// alone. The same state object is modified and returned.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration ChangeForPicture( Galsanex.Common.Admin.Views.StateConfiguration state ) {
			System.Collections.Generic.List<System.Type> operatingOnTypes;
			operatingOnTypes = new System.Collections.Generic.List<System.Type>();
			operatingOnTypes.Add( typeof( Picture ) );
			var traitTypes = TraitHelper.GetOperatingOnTypesFor<Picture>();
			if ( traitTypes != null ) foreach ( var trait in traitTypes ) operatingOnTypes.AddTo( trait );
			state.OperatingOnTypes = operatingOnTypes;
			return state;
		}

		/// <summary>
		/// Adjusts the top toolbar of the given layout for pictures.
		/// </summary>
		/// <param name="layout">The Layout</param>
		/// <returns>The Layout</returns>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeForPictureForm( Galsanex.Common.Admin.Views.LayoutConfiguration layout ) {
			layout.TopToolbar.InsertAt( 0, Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action( "ParentFinder" ) );
			layout.TopToolbar.RemoveBy( "New" );
			layout.TopToolbar.ChangePropertyName( "EditForPictureForm", "EditParentDynamic" );
			return layout;
		}

		/// <summary>
		/// Opens the view named by the row's ViewName property in NEW mode in a window. When that
		/// window returns, SaveParentFinderNew runs and receives every return parameter ("*").
		/// </summary>
		public Galsanex.Common.Admin.Views.ViewLinkConfiguration ParentFinderNew {
			get {
				var vlc = new Galsanex.Common.Admin.Views.ViewLinkConfiguration() {
					Command = "NEW",
					GetViewNameFromPropertyName = "ViewName",
					Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon( "Add New:", "tw-icon-addnew" ),
					Launch =
					Galsanex.Common.Admin.Views.LaunchConfiguration.Window.WithReturnAction(
					new Galsanex.Common.Admin.Views.ReturnActionConfiguration() {
						ActionPropertyName = "SaveParentFinderNew",
						ReturnParameters = new System.Collections.Generic.List<string>() {
							"*"
						}
					}
					)
				};
				return vlc;
			}
		}

		/// <summary>
		/// Links a newly created record to a new Picture by saving the picture with that record as
		/// its parent.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration SaveParentFinderNew {
			get {
				var ac = new Galsanex.Common.Admin.Views.ActionConfiguration();
				ac.Command = "PARENTFINDERSAVENEW";
				ac.CausesDataChange = true;
				ac.Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod( ( p ) => {
					// Set requirements
					var SystemClassID = p.GetValueOr<int?>( "SystemClassID", null ) ?? p.GetValueOr<int?>( "SystemClassId", null );
					var PrimaryKeyID = p.GetValueOr<System.Guid?>( "PrimaryKeyID", null );

					// Set preconditions
					if ( !SystemClassID.HasValue ) { return Galsanex.Common.Lib.Validation.ValidationResult.Successful; }
					if ( !PrimaryKeyID.HasValue ) { return Galsanex.Common.Lib.Validation.ValidationResult.Successful; }

					// The picture is built from the posted parameters, then ParentID and
					// ParentSystemClassID are overwritten. Any parent values already in p are
					// ignored.
					var picture = Picture.App.New( p );
					{
						picture.ParentID = PrimaryKeyID.Value;
						picture.ParentSystemClassID = SystemClassID.Value;
						return Picture.App.Update( picture );
					}
				} );
				return ac;
			}
		}

		/// <summary>
		/// "Add Existing" opens the nested ParentFinderView in FIND mode in a window. The
		/// ParameterMap pairs this row's PictureID with ParentID, and OnSelect later reads the
		/// picture key from PrimaryKeyID.
		/// </summary>
		public Galsanex.Common.Admin.Views.ViewLinkConfiguration ParentFinder {
			get {
				var link = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
				link.ViewName = typeof( ParentFinderView );
				link.Command = "FIND";
				link.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon( "Add Existing", "tw-icon-addnew" );
				link.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
				link.ParameterMapping = new Galsanex.Common.Lib.ParameterMap( "PictureID", "ParentID" );
				return link;
			}
		}

		/// <summary>
		/// Reuses the base Grid state under the FORPARENT command. Its method is replaced with
		/// Picture.App.GetByParentID, looked up by name, so that string must match the App method.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForParent {
			get {
				var stat = this.Grid;
				stat.Command = "FORPARENT";
				stat.LayoutCommand = "FORPARENTFORM";
				stat.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke( typeof( Picture.App ), "GetByParentID" );
				return stat;
			}
		}

		/// <summary>
		/// Starts from the base GridForm and removes the parent columns and fields, because every
		/// row belongs to the same parent.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForParentForm {
			get {
				var n = this.GridForm;
				n.LayoutCommand = "FORPARENTFORM";
				// Applied to each GridConfiguration item. It drops the parent columns, makes a
				// double-click open EditPicture, adds "Edit Picture" after the Edit menu entry and
				// retitles Edit as the relationship edit.
				n.Items.ChangeBy(
						( a ) => a is Galsanex.Common.Admin.Views.GridConfiguration,
					( a ) => {
						var micstat = a as Galsanex.Common.Admin.Views.GridConfiguration;
						// Remove ParentID from ColumnSetup
						micstat.ColumnSetup.RemoveBy( "ParentID" );
						micstat.ColumnSetup.RemoveBy( "ParentTitle" );
						micstat.ColumnSetup.RemoveBy( "ParentSystemClassTitle" );
						micstat.DoubleClickPropertyName = "EditPicture";
						micstat.ContextMenu.InsertAfter(
							x => x.PropertyName == "Edit",
							new Galsanex.Common.Admin.Views.ContextMenuConfiguration() {
								PropertyName = "EditPicture",
								Title = "Edit Picture"
							}
						);
						micstat.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x => {
							x.Title = "Edit Relationship to Picture";
							return x;
						} );
						return micstat;
					}
				);
				AdjustGridSort( n );
				// The parent fields are removed from the layout's DataFields as well as from the
				// grid's column setup.
				var fieldList = n.DataFields;
				fieldList.Remove( "ParentID" );
				fieldList.Remove( "ParentTitle" );
				fieldList.Remove( "ParentSystemClassTitle" );
				// EditPicture must be inserted before Edit is renamed, because the insert finds
				// its position by the PropertyName "Edit". Once Edit becomes EditForParent, that
				// lookup would find nothing.
				n.TopToolbar.InsertBefore( x => x.PropertyName == "Edit", Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action( "EditPicture" ) );
				n.TopToolbar.ChangePropertyName( "Edit", "EditForParent" );
				n.TopToolbar.ChangePropertyName( "Delete", "DeleteForParent" );
				n.TopToolbar.InsertAt( 0, Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action( "NewForParent" ) );
				n.TopToolbar.RemoveBy( "EditParentDynamic" );
				// Change this grid label to be relative to the object whose view it appears on.

				n.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly( "Pictures" );
				n.TopToolbar = Galsanex.Common.Admin.Views.ToolbarItemConfiguration.CleanupToolbarList(
					n.TopToolbar
				);
				// BottomToolbar may be null here, so it is checked before Tree is removed.
				if ( n.BottomToolbar != null ) n.BottomToolbar.RemoveBy( "Tree" );
				return n;
			}
		}


		/// <summary>
		/// Reuses the base New state under its own command and layout. The label is icon-only
		/// because the text is null.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForParent {
			get {
				var n = this.New;
				n.Command = "NEWFORPARENT";
				n.LayoutCommand = "NEWFORPARENTFORM";
				n.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon( null, "tw-icon-addnew" );
				return n;
			}
		}

		/// <summary>
		/// NewForParent
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForParentForm {
			get {
				// NEWFORPARENTFORM matches the LayoutCommand set by NewForParent.
				var n = this.NewForm;
				var nameMap = new Galsanex.Common.Lib.ParameterMap( "PictureTitle", "PictureTitle" );
				n.LayoutCommand = "NEWFORPARENTFORM";
				// Remove ParentID from the new form layout (Quick Find creating new records)
				n.Items.RemoveBy( "ParentID" );
				// Remove (Person)Type from the list (Quick Find creating new records)
				n.Items.RemoveBy( "ParentSystemClassID" );
				// Replaces the PictureID item with a stacked fieldset labelled "Find an existing
				// Picture or create a new one...". The fieldset wraps an Auto field for PictureID
				// sized Anchor95.
				n.Items.ReplaceBy( x => x.PropertyName == "PictureID"
					, new Galsanex.Common.Admin.Views.FieldSetConfiguration() {
						Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly( "Find an existing Picture or create a new one..." ),
						Layout = Galsanex.Common.Admin.Views.FieldSetLayout.Stacked,
						Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
							Galsanex.Common.Admin.Views.FieldConfiguration.Auto( "PictureID" ).WithSize( Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95 )
						}
					}
				);
				// Mark Focus Field
				n.FocusPropertyName = "PictureID";
				return n;
			}
		}

		/// <summary>
		/// Reuses the base Edit state under EDITFORPARENT, with the same icon-only label as
		/// EditButtonLabel.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForParent {
			get {
				var n = this.Edit;
				n.Command = "EDITFORPARENT";
				n.LayoutCommand = "EDITFORPARENTFORM";
				n.Label = Galsanex.Common.Admin.Views.LabelConfiguration.IconOnly( "tw-icon-edit-relation" );
				return n;
			}
		}

		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForParentForm {
			get {
				var n = this.EditForm;
				n.LayoutCommand = "EDITFORPARENTFORM";
				// Remove ParentID from the new form layout (Quick Find creating new records)
				n.Items.RemoveBy( "ParentID" );
				// Remove (Person)Type from the list (Quick Find creating new records)
				n.Items.RemoveBy( "ParentSystemClassID" );
				// Runs after the parent fields are removed, so focus is picked from the fields
				// that remain.
				MarkFirstFocusField( n.Items );
				return n;
			}
		}

		public override Galsanex.Common.Admin.Views.LabelConfiguration EditButtonLabel {
			get {
				return Galsanex.Common.Admin.Views.LabelConfiguration.IconOnly( "tw-icon-edit-relation" );
			}
		}

		/// <summary>
		/// Opens this same PictureView in EDIT mode in a window for the selected row.
		/// ForParentForm's double-click and its "Edit Picture" menu entry both point here.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration EditPicture {
			get {
				var vlc = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
				vlc.ViewName = typeof( PictureView );
				vlc.Command = "EDIT";
				vlc.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon( "Edit Picture", "tw-icon-edit" );
				vlc.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
				vlc.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.RequiredAndEnableOn();
				return vlc;
			}
		}

		/// <summary>
		/// IgnoreParameters "*" opens the new-picture window without passing on the current view's
		/// parameters.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration NewPicture {
			get {
				var vlc = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
				vlc.ViewName = typeof( PictureView );
				vlc.Command = "NEW";
				vlc.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon( "Create New Picture", "tw-icon-addnew" );
				vlc.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
				vlc.IgnoreParameters = new System.Collections.Generic.List<string>() {
					"*"
				};
				return vlc;
			}
		}

		/// <summary>
		/// Reuses the base Delete action under DELETEFORPARENT and clears its label text.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration DeleteForParent {
			get {
				var ac = this.Delete;
				ac.Command = "DELETEFORPARENT";
				ac.Label.Text = null;
				return ac;
			}
		}
		#endregion FOR Picture ( TRAIT HELPER )

		#region Default Grid Overrides

		/// <summary>
		/// EditorViewType, MapParentIDToOnEdit and EditParentCommand are listed at width 0,
		/// alongside the key and class IDs. This puts their values in each row for
		/// EditParentDynamic without showing them.
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns {
			get {
				var fl = new Galsanex.Common.Admin.Views.FastColumnList();
				fl.Add( "PictureID", 0 );
				fl.Add( "ParentID", 0 );
				fl.Add( "ParentTitle", 200 );
				fl.Add( "EditorViewType", 0 );
				fl.Add( "MapParentIDToOnEdit", 0 );
				fl.Add( "EditParentCommand", 0 );
				fl.Add( "ParentSystemClassID", 0 );
				fl.Add( "ParentSystemClassTitle", 100 );
				fl.Add( "ImageData", 120 );
				return (System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration>)fl;
			}
		}

		public override string GridLabelText {
			get {
				return "Pictures";
			}
		}

		/// <summary>
		/// Sorting by ParentSystemClassID ascending groups rows by parent type.
		/// </summary>
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort {
			get {
				return new Galsanex.Common.Lib.Linq.SortBy() {
					PropertyName = "ParentSystemClassID",
					Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending
				};
			}
		}

		/// <summary>
		/// Returns the base toolbar with New removed, then cleaned up.
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration> GridTopToolbar() {
			var list = base.GridTopToolbar();
			list.RemoveBy("New").Cleanup();
			return list;
		}
		#endregion Default Grid Overrides

		#region Custom Edit
		/// <summary>
		/// The target view comes from EditorViewType and the command from EditParentCommand. The
		/// row's ParentID is sent under the name MapParentIDToOnEdit returns. For example, a row
		/// whose parent type has key "OrderID" opens that type's editor in EDIT mode with OrderID
		/// set to ParentID.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration EditParentDynamic {
			get {
				var n = this.Edit;
				n.Command = "EDITPARENTDYNAMIC";
				n.GetViewNameFromPropertyName = "EditorViewType";
				n.GetViewNameParameterMap = new Galsanex.Common.Lib.ParameterMap( "ParentID", "MapParentIDToOnEdit" );
				n.GetCommandFromPropertyName = "EditParentCommand";
				n.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon( "Edit Parent", "tw-icon-edit" );
				return n;


			}
		}
		#endregion Custom Edit

		#region NewForm Overrides
		public override string EditFormTitle {
			get {
				return "Edit Picture";
			}
		}

		/// <summary>
		/// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
		/// NewFormFields. It then removes the parent fields and appends a modifiable fieldset for
		/// PictureID. By default the result is ImageData plus that fieldset.
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields {
			get {
				var items = this.OverrideNewFormItems ?? this.AdjustNewFormItems( this.NewFormFields );
				items.RemoveBy( "ParentID" );
				items.RemoveBy( "ParentSystemClassID" );
				items.Add( GetModifiableFieldset( "PictureID" ) );
				return items;
			}
		}

		public override string [] EditFormAdditionalDataFields {
		get { 
				var list = this.NewFormAdditionalDataFields;
				// The array is copied into a list. Each audit field is added only if absent, so no
				// duplicates arise. With the default { "PictureID" }, the result is PictureID,
				// Created, CreatedBy, Modified, ModifiedBy.
				var clist = System.Linq.Enumerable.ToList( list );
				if (!clist.Contains("Created")) clist.Add( "Created" );
				if (!clist.Contains("CreatedBy")) clist.Add( "CreatedBy" );
				if (!clist.Contains( "Modified" )) clist.Add( "Modified" );
				if (!clist.Contains("ModifiedBy")) clist.Add( "ModifiedBy" );
				list = clist.ToArray();
				return list; 
			}
		}
		#endregion NewForm Overrides Edit Form

		#region New
		public override string NewFormTitle {
			get {
				return "Add Picture";
			}
		}

		/// <summary>
		/// EditFormFields is built from this list, so a field added here also appears on the edit
		/// form unless it is removed there.
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields {
			get {
				return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
						Galsanex.Common.Admin.Views.FieldConfiguration.Auto("ParentID"),			// PICTURE FIELD
						Galsanex.Common.Admin.Views.FieldConfiguration.Auto("ParentSystemClassID"),// PICTURE FIELD
						Galsanex.Common.Admin.Views.FieldConfiguration.Auto("ImageData")				// PICTURE FIELD
				};
			}
		}

		public override string [] NewFormAdditionalDataFields {
		get {
				return new string [] { "PictureID" };											// PICTURE FIELD
			}
		}
		#endregion New Form
		#region Parent Finder
		/// <summary>
		/// Picks a parent record for a picture. The selected parent's ID and class are written onto
		/// the picture.
		/// </summary>
		public class ParentFinderView : ParentFinderView<Picture, Picture> 
		{

			/// <summary>
			/// On Select of a PictureView in an PictureView view, change the ID of the configured ParentID and ParentSystemClassID property.
			/// </summary>
			/// <param name="ParentID">Native ParentID from the parent finder</param>
			/// <param name="ParentSystemClassID">Native ParentSystemClassID from the parent finder</param>
			/// <param name="Parameters">Additional parameters from the Redirect ( typically the source PictureID of the PictureView parent finder)</param>
			/// <returns>A valid validation result ( updated result of the Picture )</returns>
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnSelect( System.Guid ParentID, int ParentSystemClassID, Galsanex.Common.Lib.ParameterDictionary Parameters ) {
				// Builds a Picture from the redirect parameters, sets the chosen parent, and takes
				// the key from PrimaryKeyID, falling back to Guid.Empty when it is absent. It then
				// saves through Picture.App.Update and returns that result.
				var r = Picture.App.New(Parameters);
				r.ParentID = ParentID;
				r.ParentSystemClassID = ParentSystemClassID;
				r.PictureID = Parameters.GetValueOr<System.Guid>( "PrimaryKeyID", System.Guid.Empty ); // Mapped from PictureID
				return Picture.App.Update( r );
			}

			// list of top level types that will support creating objects of this type
			public override System.Collections.Generic.List<System.Type> OperatingOnTypes { 
				get {
					var r = new System.Collections.Generic.List<System.Type>();
					r.Add( typeof( Picture ) );
					return r;
				}
			}
			public class CreateByPickList : CreateByPickListBase {
				public override System.Type TargetType { get { return typeof( Picture ); } }
			}
		}
		#endregion Parent Finder
		#region Composite/NiceView
		/// <summary>
		/// A composite join grid over Picture, driven by the delegate and type overrides below.
		/// </summary>
		public class NiceView : Galsanex.Common.Admin.Views.NiceOpenJoinCrudViewBase<Picture, Picture.Full, Picture.App, tw_Picture, System.Guid, Picture, Picture.Composite, System.Guid, PictureView.NiceView> {

			#region Display Columns
			/// <summary>
			/// Mirrors the outer view's key and audit fields so the composite grid shows them with
			/// the same attributes.
			/// </summary>
			[Galsanex.Common.Lib.Application.IsRequired()]
			[Galsanex.Common.Admin.Views.NiceName("Picture")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Hidden]
			[Galsanex.Common.Lib.Application.PrimaryKey]
			[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Identity)]
			[Galsanex.Common.Admin.Views.Disabled]
			public virtual System.Guid PictureID {
				get; set;
			}

			[Galsanex.Common.Lib.Application.IsRequired()]
			[Galsanex.Common.Admin.Views.NiceName("Image Data")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			public virtual System.Data.Linq.Binary ImageData {
				get; set;
			}

			[Galsanex.Common.Lib.Application.IsRequired()]
			[Galsanex.Common.Admin.Views.NiceName("Created")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
			public virtual System.DateTime Created {
				get; set;
			}

			[Galsanex.Common.Admin.Views.NiceName("Created By")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			public virtual System.Guid? CreatedBy {
				get; set;
			}

			[Galsanex.Common.Lib.Application.IsRequired()]
			[Galsanex.Common.Admin.Views.NiceName("Modified")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			[Galsanex.Common.Lib.Application.NewValue( Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
			public virtual System.DateTime Modified {
				get; set;
			}

			[Galsanex.Common.Admin.Views.NiceName("Modified By")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			public virtual System.Guid? ModifiedBy {
				get; set;
			}

			/// <summary>
			/// Unlike the outer view's ParentTitle, this field is neither Searchable nor Sortable.
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName( "Parent" )]

			public string ParentTitle { get; set; }
			#endregion Display Columns

			/// <summary>
			/// Adds Picture to the OperatingOnTypes list of the base Grid state.
			/// </summary>
			public override Galsanex.Common.Admin.Views.StateConfiguration Grid {
				get {
					Galsanex.Common.Admin.Views.StateConfiguration n = base.Grid;
					n.OperatingOnTypes.Add( typeof( Picture ) );
					return n;
				}
			}

			public override Galsanex.Common.Admin.Views.MethodConfiguration GridMethodConfiguration {
				get {
					// A set OverrideGridMethodConfiguration wins. Otherwise SearchComposites(Guid,
					// QueryModifier) is found by reflection, and GetMethod returns null if no
					// overload matches that exact signature.
					return this.OverrideGridMethodConfiguration ?? Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke( typeof( Picture.App ).GetMethod( "SearchComposites", new System.Type [] { typeof( System.Guid ), typeof( Galsanex.Common.Lib.QueryModifier ) } ) );
				}
			}

			/// <summary>
			/// The setters are empty, so these values stay fixed. Both the main and join-concern
			/// view types are PictureView.
			/// </summary>
			public override System.Type MainViewType { get { return typeof(Galsanex.Platform.Application.Views.PictureView ); } set { } }
			public override System.Type JoinConcernViewType { get { return typeof(Galsanex.Platform.Application.Views.PictureView ); } set { } }
			public override string JoinConcernTitlePropertyName { get { return "PictureTitle"; } set { } }

			/// <summary>
			/// Fixed user-facing texts for the quick-add validation message, the save mask and the
			/// add link.
			/// </summary>
			public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a Picture!"; } set { } }
			public override string QuickSaveMask { get { return "Saving Picture"; } set { } }
			public override string AddLinkText { get { return "[+] Add Picture..."; } set { } }

			/// <summary>
			/// Each read returns a new delegate over the Picture.App factory and update methods
			/// that the base class calls to create and save join objects and composites.
			/// </summary>
			public override System.Func<System.Guid, int, Picture> MethodForNewJoinObject { get { return (s, t ) => Picture.App.New( s, t ); } set { } }
			public override System.Func<Picture, Galsanex.Common.Lib.Validation.ValidationResultCollection> MethodForUpdateJoinObject { get { return Picture.App.Update; } set { } }
			public override System.Func<System.Guid, int, string, Picture.Composite> MethodForNewComposite { get { return (id, typeid, fullname ) => Picture.App.NewComposite( id, typeid, fullname ); } set { } }
			public override System.Func<Picture.Composite, Galsanex.Common.Lib.Validation.ValidationResultCollection> MethodForUpdateComposite { get { return Picture.App.UpdateComposite; } set { } }
		}
		#endregion Composite
	}

}
