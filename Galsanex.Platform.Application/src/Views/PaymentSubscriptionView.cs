/*
 * Configures the admin grid, forms and toolbar actions for PaymentSubscription records, each of
 * which hangs off a parent record of any system class through the pair ParentID and
 * ParentSystemClassID. Hidden grid columns carry helper values (EditorViewType,
 * MapParentIDToOnEdit, EditParentCommand), and EditParentDynamic reads them for the selected row
 * to open that parent in its own editor. The ForParent, NewForParent, EditForParent and
 * DeleteForParent states and their layouts rework the base grid and forms for use inside a
 * parent's form, dropping parent fields there. ParentFinderView and SaveParentFinderNew link a
 * subscription to a parent that was picked or newly created, by setting both parent fields and
 * calling PaymentSubscription.App.Update. NiceView is a joined grid that searches composites and
 * supplies the App delegates used to create and update records.
 */
namespace Galsanex.Platform.Application.Views {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;

	using Galsanex.Common.Admin;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using Galsanex.Common.Lib.Security;
	using Galsanex.Common.Lib.Validation;

	// Type: View
	// Scope: PaymentSubscription
	public class PaymentSubscriptionView : CrudViewBaseSimple<Galsanex.Platform.Application.PaymentSubscription,Galsanex.Platform.Application.PaymentSubscription.Full,Galsanex.Platform.Application.PaymentSubscription.App,Galsanex.Platform.Application.Data.tw_PaymentSubscription,System.Guid>
	{
		/// <summary>The PaymentSubscription records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PaymentSubscription.App), "GetByParentSystemClassID"));


		/// <summary>
		/// Nothing here computes it, so its value comes in with the data. GridColumns gives it a
		/// 200-wide column, and ForParentForm strips it from both columns and data fields because
		/// the parent is already known there.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[NiceName( "Item Title" )]
		public string ParentTitle { get; set; }

		/// <summary>
		/// The ForeignKey attribute on ParentSystemClassID names this property together with
		/// SystemClass and its Title, so the two names must be renamed together.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName( "Item Type" )]
		public string ParentSystemClassTitle { get; set; }

		[DataField]  //Moves over the underlying value for use on the Grid
		public System.Type EditorViewType {
			// The class ID is read from the transform object rather than from the property, so the
			// value follows the row being transformed; the empty setter makes incoming writes do
			// nothing. EditParentDynamic reads this column by name to choose the view it opens.
			get { return TraitHelper.GetEditorViewType( GetFromTransformObject<Nullable<Int32>>( nameof( ParentSystemClassID ) ) ); }
			set { }
		}

		[DataField]  //Moves over the command name used to edit foreign/dynamic objects
		public string EditParentCommand {
			// A constant with no setter, sent per row so that EditParentDynamic can take its
			// command from the column named EditParentCommand.
			get { return "EDIT"; }
		}

		[DataField] //Moves over the key name to check for in lower priority parameters
		public string MapParentIDToOnEdit {
			// Returns the parent type's first primary key name, or null when ParentSystemClassID
			// is empty, the class is unknown, the instance is not an IGalsanexLinqObject, or it has
			// no keys. Activator.CreateInstance needs a public parameterless constructor and
			// throws without one.
			get {
				var parentSystemClassID = GetFromTransformObject<Nullable<Int32>>( nameof( ParentSystemClassID ) );
				if( parentSystemClassID.HasValue ) {
					var type = SystemClass.App.GetType( parentSystemClassID.Value );
					if( type != null ) {
						// A new instance of the parent class is built on each read where the class
						// resolves, and it is used only to reach PrimaryKeyNames.
						var dynamicTypeInstance = Activator.CreateInstance( type ) as IGalsanexLinqObject;
						if( dynamicTypeInstance != null ) {
							var pks = dynamicTypeInstance.PrimaryKeyNames;
							if( pks.Length > 0 ) {
								// With keys A and B this returns "A"; any later keys are ignored.
								return pks[0];
							}
						}
					}
				}
				return null;
			}
			// Writes are discarded, as with EditorViewType.
			set { }
		}

		// Base Properties
		[PrimaryKey]
		[NewValue( NewValue.SpecialValue.Guid )]
		[IsRequired]
		[NiceName( "Donation Subscription" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid PaymentSubscriptionID { get; set;}
		/// <summary>
		/// With ParentSystemClassID this forms the parent reference; every path that links a parent
		/// (OnSelect, SaveParentFinderNew) sets both fields together.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid ParentID { get; set;}
		/// <summary>
		/// Read by EditorViewType and MapParentIDToOnEdit to find the parent's class, and used as
		/// the grid's initial sort key.
		/// </summary>
		[PicklistField( PicklistName = typeof( SystemClass.SystemClassPickList ), Mode = PicklistMode.Combo)]
		[ForeignKey( typeof( SystemClass ), "Title", "ParentSystemClassTitle", "Type of Parent" )]
		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Int32 ParentSystemClassID { get; set;}
		[IsRequired]
		[NiceName("Subscription")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual System.String SubscriptionId { get; set;}
		[IsRequired]
		[NiceName("Customer Profile")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual System.String CustomerProfileId { get; set;}
		/// <summary>
		/// Held as a string of at most 50 characters rather than a DateTime, so sorting and
		/// searching on it treat it as text.
		/// </summary>
		[IsRequired]
		[NiceName("Start Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual System.String StartDate { get; set;}
		[IsRequired]
		[NiceName("Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Decimal Amount { get; set;}
		[IsRequired]
		[NiceName("Interval Units")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual System.String IntervalUnits { get; set;}
		[IsRequired]
		[NiceName("Length")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Int32 Length { get; set;}
		[IsRequired]
		[NiceName("Total Occurrences")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Int32 TotalOccurrences { get; set;}
		/// <summary>
		/// Unlike StartDate it has no IsRequired attribute, so it can stay at its empty new value.
		/// </summary>
		[NiceName("Canceled Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual System.String CanceledDate { get; set;}
		/// <summary>
		/// New records start at false; BoolDisplay supplies the three labels shown for true, false
		/// and an unknown value.
		/// </summary>
		[IsRequired]
		[NiceName("Complete")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual System.Boolean Complete { get; set;}
		/// <summary>
		/// Shown disabled and set to the current time on new records; EditFormAdditionalDataFields
		/// adds it and the other audit fields as data fields because NewFormFields does not list
		/// them.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public virtual System.DateTime Created { get; set;}
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set;}
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public virtual System.DateTime Modified { get; set;}
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set;}

		 #region States

		/// <summary>
		/// The toolbar is replaced with an empty list and the first grid loses its double-click and
		/// context menu, which leaves the grid with no edit entry points. The layout must contain a
		/// grid, since GetFirstGrid's result is used directly.
		/// </summary>
		public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout){
			layout.TopToolbar = new List<ToolbarItemConfiguration>();
			var grid = layout.Items.GetFirstGrid();
			grid.DoubleClickPropertyName = null;
			grid.ContextMenu = null;
			return layout;
		}

		/// <summary>
		/// Builds OperatingOnTypes with PaymentSubscription first, followed by whatever TraitHelper
		/// returns for the type. A null result leaves PaymentSubscription as the only entry.
		/// </summary>
		public StateConfiguration ChangeForPaymentSubscription(StateConfiguration state){
			List<System.Type> operatingOnTypes, additionalTypes;
			operatingOnTypes = new List<Type>(){
				typeof( global::Galsanex.Platform.Application.PaymentSubscription )
			}; 
			additionalTypes = TraitHelper.GetOperatingOnTypesFor<PaymentSubscription>();
			if( additionalTypes != null ) { foreach( var type in additionalTypes ) operatingOnTypes.AddTo( type ); }
			state.OperatingOnTypes = operatingOnTypes;
			return state;
		}
		// Layout
		// Layout Name: PaymentSubscriptionForm
		public LayoutConfiguration ChangeForPaymentSubscriptionForm(LayoutConfiguration layout){
			// Puts Add Existing (ParentFinder) first and removes New. The edit button is then
			// repointed to EditParentDynamic, so from this form it opens the parent's editor
			// rather than the subscription's.
			layout.TopToolbar.InsertAt( 0, ToolbarItemConfiguration.Action( nameof( ParentFinder ) ) );
			layout.TopToolbar.RemoveBy( nameof(New) );
			layout.TopToolbar.ChangePropertyName( "EditForPaymentSubscriptionForm", "EditParentDynamic" );
			return layout;
		}

		/// <summary>
		/// Starts from the base grid state and sets LayoutCommand to FORPARENTFORM, which pairs it
		/// with ForParentForm. Rows come from PaymentSubscription.App.GetByParentID, so only one
		/// parent's subscriptions are listed.
		/// </summary>
		public new virtual StateConfiguration ForParent { get {
			var state = base.Grid;
			state.Command = "FORPARENT";
			state.LayoutCommand = "FORPARENTFORM";
			state.Method = MethodConfiguration.MethodInvoke( typeof( PaymentSubscription.App ), "GetByParentID" );
			return state;
		} }
		public virtual LayoutConfiguration ForParentForm { get {
			// Starts from GridForm and reworks it for a grid embedded in the parent's form.
			var layout = GridForm;
			layout.LayoutCommand = "FORPARENTFORM";

			//crop grid display to remove parent columns, since data display source is the parent table
			layout.Items.ChangeBy( a => a is GridConfiguration, a => {
				// The ChangeBy predicate has already matched only GridConfiguration items, so this
				// cast does not yield null.
				var grid = a as GridConfiguration;
				grid.ColumnSetup.RemoveBy( nameof( ParentID ) );
				grid.ColumnSetup.RemoveBy( nameof( ParentTitle ) );
				grid.ColumnSetup.RemoveBy( nameof( ParentSystemClassTitle ) );
				// A double-click opens the subscription itself (EditPaymentSubscription), not the
				// relationship editor that keeps the "Edit" name.
				grid.DoubleClickPropertyName = "EditPaymentSubscription";
				// The new menu entry is inserted after "Edit", and only then is "Edit" retitled.
				// The retitle matches on PropertyName "Edit", so the inserted
				// EditPaymentSubscription entry is left untouched.
				grid.ContextMenu.InsertAfter( x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditPaymentSubscription", Title = "Edit Payment Subscription" } );
				grid.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Payment Subscription"; return x; } );
				return grid;
			} );

			//Change Base Properties of Data Display
			CrudViewBase<Galsanex.Platform.Application.PaymentSubscription,Galsanex.Platform.Application.PaymentSubscription.Full,Galsanex.Platform.Application.PaymentSubscription.App,Galsanex.Platform.Application.Data.tw_PaymentSubscription>.AdjustGridSort( layout );
			// The same three parent fields are dropped from the data fields as well, so the data
			// sent matches the columns that remain.
			var dataFields = layout.DataFields;
			dataFields.Remove( "ParentID" );
			dataFields.Remove( "ParentTitle" );
			dataFields.Remove( "ParentSystemClassTitle" );

			//Change the set of toolbar commands
			layout.TopToolbar.InsertBefore( x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action( "EditPaymentSubscription" ) );
			layout.TopToolbar.ChangePropertyName( "Edit", "EditForParent" );
			layout.TopToolbar.ChangePropertyName( "Delete", "DeleteForParent" );
			// NewForParent goes to the front, and EditParentDynamic is removed because the parent
			// is the form hosting this grid.
			layout.TopToolbar.InsertAt( 0, ToolbarItemConfiguration.Action( "NewForParent" ) );
			layout.TopToolbar.RemoveBy( "EditParentDynamic" );

			//Additional Cleanup: Label and Toolbars
			layout.Label = LabelConfiguration.TextOnly( "Payment Subscriptions" );
			// The cleanup runs after every insert, rename and removal, and its result replaces the
			// list. BottomToolbar can be null, hence the check before removing "Tree".
			layout.TopToolbar = Galsanex.Common.Admin.Views.ToolbarItemConfiguration.CleanupToolbarList( layout.TopToolbar );
			if( layout.BottomToolbar != null ) { layout.BottomToolbar.RemoveBy( "Tree" ); }
			return layout;
		} }

		public virtual new StateConfiguration NewForParent{get{
			// Reuses the base New state under its own command, and FORPARENTFORM-style pairing
			// through LayoutCommand NEWFORPARENTFORM; the label is an icon with no text.
			var state = base.New;
			state.Command = "NEWFORPARENT";
			state.LayoutCommand = "NEWFORPARENTFORM";
			state.Label = LabelConfiguration.TextAndIcon( null, "tw-icon-addnew" );
			return state;
		}}

		// Layout
		// Layout Name: PaymentSubscriptionNewForParentForm
		public virtual new LayoutConfiguration NewForParentForm{get{
			// The parent fields are removed because the parent comes from the hosting form. The
			// PaymentSubscriptionID field is then wrapped in a labelled fieldset at 95% anchor
			// width and given focus.
			var layout = base.NewForm;
			var paymentSubscriptionParameterMap = new ParameterMap( "PaymentSubscriptionTitle", "PaymentSubscriptionTitle" );
			layout.LayoutCommand = "NEWFORPARENTFORM";
			layout.Items.RemoveBy( "ParentID" );
			layout.Items.RemoveBy( "ParentSystemClassID" );
			layout.Items.ReplaceBy( x => x.PropertyName == nameof( PaymentSubscriptionID ), new FieldSetConfiguration(){
				Label = LabelConfiguration.TextOnly( "Find an existing Payment Subscription or create a new one..." ),
				Layout = FieldSetLayout.PropertyFields,
				Items = new List<LayoutFieldConfiguration>(){
					FieldConfiguration.Auto( nameof( PaymentSubscriptionID ) ).WithSize( SizeConfiguration.Anchor95 )
,				}
			} );
			layout.FocusPropertyName = nameof( PaymentSubscriptionID );
			return layout;
		}}

		public virtual new StateConfiguration EditForParent{get{
			// The base Edit state is renamed and paired with EditForParentForm through
			// EDITFORPARENTFORM.
			var state = base.Edit;
			state.Command = "EDITFORPARENT";
			state.LayoutCommand = "EDITFORPARENTFORM";
			state.Label = LabelConfiguration.IconOnly( "tw-icon-edit-relation" );
			return state;
		}}

		// Layout
		// Layout Name: PaymentSubscriptionEditForParentForm
		public virtual new LayoutConfiguration EditForParentForm{get{
			var layout = base.EditForm;
			layout.LayoutCommand = "EDITFORPARENTFORM";
			layout.Items.RemoveBy( "ParentID" );
			layout.Items.RemoveBy( "ParentSystemClassID" );
			// Focus is marked after ParentID and ParentSystemClassID are removed, so it lands on a
			// field that is still in the form.
			MarkFirstFocusField( layout.Items );
			return layout;
		}}

		public override LabelConfiguration EditButtonLabel { get {
			// Same relation icon that EditForParent uses.
			return LabelConfiguration.IconOnly( "tw-icon-edit-relation" );
		} }

		//Parent Buttons
		public virtual ViewLinkConfiguration EditPaymentSubscription { get {
			// Opens this same view in EDIT mode in a new window and is enabled only when a row is
			// selected.
			var action = new ViewLinkConfiguration();
			action.ViewName = typeof( PaymentSubscriptionView );
			action.Command = "EDIT";
			action.Label = LabelConfiguration.TextAndIcon( "Edit Payment Subscription", "tw-icon-edit" );
			action.Launch = LaunchConfiguration.Window;
			action.Selection = SelectionConfiguration.RequiredAndEnableOn();
			return action;
		} }
		public virtual ViewLinkConfiguration NewPaymentSubscription { get {
			// IgnoreParameters holds the single entry "*", the same wildcard form ParentFinderNew
			// uses for ReturnParameters.
			var action = new ViewLinkConfiguration();
			action.ViewName = typeof( PaymentSubscriptionView );
			action.Command = "NEW";
			action.Label = LabelConfiguration.TextAndIcon( "Create New PaymentSubscription", "tw-icon-addnew" );
			action.Launch = LaunchConfiguration.Window;
			action.IgnoreParameters = new List<String>(){"*"};
			return action;
		} }

		public new Galsanex.Common.Admin.Views.ActionConfiguration DeleteForParent { get {
			// The base Delete action under its own command, with the label text set to null so
			// only the icon remains.
			var action = base.Delete;
			action.Command = "DELETEFORPARENT";
			action.Label.Text = null;
			return action;
		} }

		public override List<GridColumnConfiguration> GridColumns { get {
			// The second argument is the column width. The zero-width columns carry the row keys
			// and the helper values that EditParentDynamic reads, so removing them breaks parent
			// editing even though they are never visible.
			var columns = new FastColumnList();
			columns.Add( "PaymentSubscriptionID", 0 );
			columns.Add( "ParentID", 0 );
			columns.Add( "ParentTitle", 200 );
			columns.Add( "EditorViewType", 0 );
			columns.Add( "MapParentIDToOnEdit", 0 );
			columns.Add( "EditParentCommand", 0 );
			columns.Add( "ParentSystemClassID", 0 );
			columns.Add( "ParentSystemClassTitle", 100 );
			columns.Add( "SubscriptionId", 120 );
			columns.Add( "CustomerProfileId", 120 );
			columns.Add( "StartDate", 120 );
			columns.Add( "Amount", 120 );
			columns.Add( "IntervalUnits", 120 );
			columns.Add( "Length", 120 );
			columns.Add( "TotalOccurrences", 120 );
			columns.Add( "CanceledDate", 120 );
			columns.Add( "Complete", 72 );
			return columns;
		} }
		public override string GridLabelText { get {
			return "Payment Subscriptions";
		} }
		public override SortBy GridInitialSort { get {
			// Ascending by ParentSystemClassID, so rows are grouped by parent class, for example
			// every class-3 parent before any class-5 parent.
			return new SortBy(){ PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending };
		} }
		public override List<ToolbarItemConfiguration> GridTopToolbar() {
			// New is removed from the plain grid, which leaves creation to NewForParent and the
			// parent-finder actions; both set the parent fields.
			var toolbar = base.GridTopToolbar();
			toolbar.RemoveBy( "New" ).Cleanup();
			return toolbar;
		}

		public StateConfiguration EditParentDynamic { get {
			// Every target is decided per row. The view comes from the EditorViewType column and
			// the command from EditParentCommand ("EDIT"). The map ties ParentID to the key name
			// in MapParentIDToOnEdit, so a parent whose first key is "A" gets the row's ParentID
			// under "A".
			var state = base.Edit;
			state.Command = "EDITPARENTDYNAMIC";
			state.GetViewNameFromPropertyName = "EditorViewType";
			state.GetViewNameParameterMap = new ParameterMap( "ParentID", "MapParentIDToOnEdit" );
			state.GetCommandFromPropertyName = "EditParentCommand";
			state.Label = LabelConfiguration.TextAndIcon( "Edit Parent", "tw-icon-edit" );
			return state;
		} }

		public override string EditFormTitle { get {
			return "Edit Payment Subscription";
		} }
		public override List<LayoutFieldConfiguration> EditFormFields { get {
			// An override list wins; otherwise the new-form fields are adjusted and reused. The
			// parent fields are removed so an edit cannot move the record to another parent, and a
			// modifiable fieldset for the key is added at the end.
			var fields = OverrideNewFormItems ?? AdjustNewFormItems( NewFormFields );
			fields.RemoveBy( "ParentID" );
			fields.RemoveBy( "ParentSystemClassID" );
			fields.Add( GetModifiableFieldset( "PaymentSubscriptionID" ) );
			return fields;
		} }
		public override string[] EditFormAdditionalDataFields { get {
			// Each audit field is added only if it is absent, so there are no duplicates. For
			// example, ["PaymentSubscriptionID"] becomes five entries, ending with ModifiedBy.
			var dataFields = NewFormAdditionalDataFields.ToList();
			if( !dataFields.Contains( "Created" ) ) dataFields.Add( "Created" );
			if( !dataFields.Contains( "CreatedBy" ) ) dataFields.Add( "CreatedBy" );
			if( !dataFields.Contains( "Modified" ) ) dataFields.Add( "Modified" );
			if( !dataFields.Contains( "ModifiedBy" ) ) dataFields.Add( "ModifiedBy" );
			return dataFields.ToArray();
		} }
		public override string NewFormTitle { get {
			return "Add Payment Subscription";
		} }
		public override List<LayoutFieldConfiguration> NewFormFields { get {
			// The field order here is the order on the form. EditFormFields reuses this list,
			// minus the first two fields.
			return new List<LayoutFieldConfiguration>(){
				FieldConfiguration.Auto( "ParentID" ),
				FieldConfiguration.Auto( "ParentSystemClassID" ),
				FieldConfiguration.Auto( "SubscriptionId" ),
				FieldConfiguration.Auto( "CustomerProfileId" ),
				FieldConfiguration.Auto( "StartDate" ),
				FieldConfiguration.Auto( "Amount" ),
				FieldConfiguration.Auto( "IntervalUnits" ),
				FieldConfiguration.Auto( "Length" ),
				FieldConfiguration.Auto( "TotalOccurrences" ),
				FieldConfiguration.Auto( "CanceledDate" ),
				FieldConfiguration.Auto( "Complete" )
			};
		} }
		public override string[] NewFormAdditionalDataFields { get {
			// The key is sent as a data field even though no form field shows it.
			return new string[]{ "PaymentSubscriptionID" };
		} }

		#endregion

		#region Parent Finder

		public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<Galsanex.Platform.Application.PaymentSubscription,Galsanex.Platform.Application.PaymentSubscription>{
			/// <summary>
			/// Builds a new record from the incoming parameters, attaches the selected parent, and
			/// takes the key from "PrimaryKeyID", with Guid.Empty when that parameter is absent.
			/// Update then saves the record and returns its validation results.
			/// </summary>
			public override ValidationResultCollection OnSelect( Guid ParentID, Int32 ParentSystemClassID, ParameterDictionary Parameters ){
				var paymentSubscription = PaymentSubscription.App.New( Parameters );
				paymentSubscription.ParentID = ParentID;
				paymentSubscription.ParentSystemClassID = ParentSystemClassID;
				paymentSubscription.PaymentSubscriptionID = Parameters.GetValueOr( "PrimaryKeyID", Guid.Empty );
				return PaymentSubscription.App.Update( paymentSubscription );
			}
			public override List<Type> OperatingOnTypes {
				// A new list is returned on each read and contains only PaymentSubscription.
				get {
					return new List<Type>(){
						typeof( global::Galsanex.Platform.Application.PaymentSubscription )
					};
				}
			}
			public class CreateByPickList : CreateByPickListBase {
				/// <summary>
				/// Tells the pick-list base which type to create.
				/// </summary>
				public override Type TargetType {
					get { return typeof( PaymentSubscription ); }
				}
			}
		}
		#endregion
		//Custom Methods

		public ViewLinkConfiguration ParentFinderNew { get {
			// The view to open is read from each row's "ViewName" property. When the window
			// returns, SaveParentFinderNew runs and receives every returned parameter ("*").
			var action = new ViewLinkConfiguration();
			action.Command = "NEW";
			action.GetViewNameFromPropertyName = "ViewName";
			action.Label = LabelConfiguration.TextAndIcon( "Add New:", "tw-icon-addnew" );
			action.Launch = LaunchConfiguration.Window.WithReturnAction( new ReturnActionConfiguration(){
				ActionPropertyName = "SaveParentFinderNew",
				ReturnParameters = new List<string>{"*"}
			});
			return action;
		} }
		public ActionConfiguration SaveParentFinderNew {
			get{
				var action = new ActionConfiguration();
				action.Command = "PARENTFINDERSAVENEW";
				action.CausesDataChange = true;
				action.Method = MethodConfiguration.LambdaMethod( ( ParameterDictionary p ) => {
					// Either spelling of the class-ID key is accepted, and "SystemClassID" is
					// checked first. When the class ID or "PrimaryKeyID" is missing, nothing is
					// saved and success is reported.
					var systemClassID = p.GetValueOr<Int32?>( "SystemClassID", null ) ?? p.GetValueOr<Int32?>( "SystemClassId", null );
					var keyValueOfParent = p.GetValueOr<Guid?>( "PrimaryKeyID", null );
					if( systemClassID == null ) return ValidationResult.Successful;
					if( keyValueOfParent == null ) return ValidationResult.Successful;
					// Unlike OnSelect, this does not set PaymentSubscriptionID from the
					// parameters; the key comes from whatever New builds from p.
					var paymentSubscription = PaymentSubscription.App.New( p );
					paymentSubscription.ParentID = keyValueOfParent.Value;
					paymentSubscription.ParentSystemClassID = systemClassID.Value;
					return PaymentSubscription.App.Update( paymentSubscription );
				} );
				return action;
			}
		}
		public ViewLinkConfiguration ParentFinder{ get {
			// Opens ParentFinderView in FIND mode in a window, passing this record's
			// PaymentSubscriptionID mapped through the ParentID map.
			var action = new ViewLinkConfiguration(){
				ViewName = typeof( ParentFinderView ),
				Command = "FIND",
				Label = LabelConfiguration.TextAndIcon( "Add Existing", "tw-icon-addnew" ),
				Launch = LaunchConfiguration.Window,
				ParameterMapping = new ParameterMap( "PaymentSubscriptionID", "ParentID" )
			};
			return action;
		} }

		// View: PaymentSubscriptionView.NiceView
		// Base: CrudViewBase<PaymentSubscription, PaymentSubscription.Full,PaymentSubscription.App,tw_PaymentSubscription >
		// View Type: NiceOpenJoinCrudViewBase View
		public class NiceView : NiceOpenJoinCrudViewBase<PaymentSubscription,PaymentSubscription.Full,PaymentSubscription.App,Galsanex.Platform.Application.Data.tw_PaymentSubscription,System.Guid,PaymentSubscription,PaymentSubscription.Composite,System.Guid,NiceView> {
			#region Parent Columns
			/// <summary>
			/// These mirror the outer view's own columns and attributes, so a change to one set
			/// should be copied to the other.
			/// </summary>
			[PrimaryKey]
			[NewValue( NewValue.SpecialValue.Guid )]
			[IsRequired]
			[NiceName( "Donation Subscription" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual System.Guid PaymentSubscriptionID { get; set;}
			[IsRequired]
			[NiceName("Subscription")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual System.String SubscriptionId { get; set;}
			[IsRequired]
			[NiceName("Customer Profile")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual System.String CustomerProfileId { get; set;}
			[IsRequired]
			[NiceName("Start Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual System.String StartDate { get; set;}
			[IsRequired]
			[NiceName("Amount")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Decimal Amount { get; set;}
			[IsRequired]
			[NiceName("Interval Units")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual System.String IntervalUnits { get; set;}
			[IsRequired]
			[NiceName("Length")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Int32 Length { get; set;}
			[IsRequired]
			[NiceName("Total Occurrences")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Int32 TotalOccurrences { get; set;}
			[NiceName("Canceled Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual System.String CanceledDate { get; set;}
			[IsRequired]
			[NiceName("Complete")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual System.Boolean Complete { get; set;}
			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.DateTimeNow)]
			public virtual System.DateTime Created { get; set;}
			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Guid? CreatedBy { get; set;}
			[IsRequired]
			[NiceName("Modified")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.DateTimeNow)]
			public virtual System.DateTime Modified { get; set;}
			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Guid? ModifiedBy { get; set;}
			#endregion

			#region Joined Columns
			/// <summary>
			/// Filled by the join rather than stored on the subscription.
			/// </summary>
			[DataField]
			[NiceName( "Parent System Class" )]
			public string ParentSystemClassTitle { get; set; }
			[DataField]
			[NiceName( "Parent" )]
			public string ParentTitle { get; set; }
			#endregion

			public override StateConfiguration Grid { get {
				var state = base.Grid;
				// PaymentSubscription is added to whatever types the base grid already lists.
				state.OperatingOnTypes.Add( typeof( global::Galsanex.Platform.Application.PaymentSubscription ) );
				return state;
			} }
			public override MethodConfiguration GridMethodConfiguration { get {
				// An override wins. Otherwise the reflection lookup needs a public
				// SearchComposites on PaymentSubscription.App taking exactly Guid then
				// QueryModifier, so changing that signature changes what is found here.
				return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke( typeof( PaymentSubscription.App ).GetMethod( "SearchComposites", new Type[] { typeof( Guid ), typeof( QueryModifier ) } ) );
			} }

			//NiceCrudView: Overrides
			public override Type MainViewType { get { return typeof( PaymentSubscriptionView ); } set { } }
			/// <summary>
			/// These overrides return fixed values and have empty setters, so assignments leave
			/// them unchanged.
			/// </summary>
			public override Type JoinConcernViewType { get { return typeof( PaymentSubscriptionView ); } set { } }
			public override string JoinConcernTitlePropertyName { get { return "PaymentSubscriptionTitle"; } set { } }
			public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a Payment Subscription!"; } set { } }
			public override string QuickSaveMask { get { return "Saving Payment Subscription"; } set { } }
			public override string AddLinkText { get { return "[+] Add Payment Subscription..."; } set { } }
			/// <summary>
			/// Each method group binds, at compile time, to the App overload that matches the
			/// delegate's signature; for example, New must take a Guid and an Int32 and return a
			/// PaymentSubscription.
			/// </summary>
			public override Func<Guid, Int32, PaymentSubscription> MethodForNewJoinObject { get { return PaymentSubscription.App.New; } set { } }
			public override Func<PaymentSubscription, ValidationResultCollection> MethodForUpdateJoinObject { get { return PaymentSubscription.App.Update; } set { } }
			public override Func<Guid, Int32, string, PaymentSubscription.Composite> MethodForNewComposite { get { return PaymentSubscription.App.NewComposite; } set { } }
			public override Func<PaymentSubscription.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return PaymentSubscription.App.UpdateComposite; } set { } }
		}
	}
}
