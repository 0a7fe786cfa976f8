/*
 * Provides the admin screens for email address records, each owned by a parent record named by
 * ParentID plus ParentSystemClassID. The base view's Grid, New, Edit and Delete states and their
 * forms are copied and retargeted into command variants (FOREMAILTYPE, FORPARENT, FORSYSTEMCLASS,
 * EDITPARENTDYNAMIC). In each variant a StateConfiguration's LayoutCommand matches the
 * LayoutCommand set by a companion LayoutConfiguration property. Computed row fields
 * (EditorViewType, MapParentIDToOnEdit, EditParentCommand) let the EditParent link and the
 * EditParentDynamic state open the parent's own editor. The nested NiceView is a compact join-list
 * variant with its own fields and save methods, and the nested ParentFinderView creates an address
 * under a parent picked in a finder.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// Toolbar items, context menus and grids in this class refer to its configuration properties
	/// by name string, as in ToolbarItemConfiguration.Action("SetDefault") or
	/// DoubleClickPropertyName = "EditParentDynamic". Renaming such a property breaks those
	/// references without a compile error.
	/// </summary>
	public class EmailAddressView : CrudViewBaseSimple<EmailAddress, EmailAddress.Full, EmailAddress.App, Galsanex.Platform.Application.Data.tw_EmailAddress, System.Guid> {
		/// <summary>The EmailAddress records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.EmailAddress.App), "GetByParentSystemClassID"));

		#region class EmailAddressView : Action & View Methods
		/// <summary>
		/// Needs a selected row and runs EmailAddress.App.SetDefaultFor on it. It flags a data
		/// change and declares EmailAddress, Person and Company as the types it operates on.
		/// ChangeForParentForm places it after the "Edit" toolbar item.
		/// </summary>
		public ActionConfiguration SetDefault { get { return new ActionConfiguration(){ Command = "SETDEFAULT",
															Selection = SelectionConfiguration.RequiredAndEnableOn(),
															Label = LabelConfiguration.TextAndIcon("Set as Default", "tw-icon-attach"),
															OperatingOnTypes = new List<Type>(){ typeof(EmailAddress), typeof(Person), typeof(Company) },
															Method = MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "SetDefaultFor"),
															CausesDataChange = true };}}
		/// <summary>
		/// Button placed in the edit form's header by AdjustEditForm. The editor's view type comes
		/// from the row's EditorViewType and its command from EditParentCommand. ParentID is passed
		/// under the name returned by MapParentIDToOnEdit. The label placeholders are filled from
		/// ParentSystemClassTitle and ParentTitle, so those must be in the form's DataFields.
		/// </summary>
		public ViewLinkConfiguration EditParent { get { return new ViewLinkConfiguration(){ Command = "EDITPARENT",
															LayoutCommand = "EDITFORM",
															Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
															Launch = LaunchConfiguration.InlineSlide,
															Label = LabelConfiguration.TextAndIcon("Edit {{ParentSystemClassTitle}} for {{ParentTitle}}", "tw-icon-edit"),
															GetViewNameFromPropertyName = "EditorViewType",
															GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit"),
															GetCommandFromPropertyName = "EditParentCommand" };}}
		/// <summary>
		/// Opens EmailAddressSendEmailView's MAIN command in a window for the selected row, leaving
		/// MetaDataGroupID out of the parameters passed. ChangeForParentForm appends it to the
		/// toolbar.
		/// </summary>
		public ViewLinkConfiguration EmailAddressSendEmailView { get { return new ViewLinkConfiguration(){ Command = "MAIN",
															ViewName = typeof(Galsanex.Platform.Application.Views.EmailAddressSendEmailView),
															Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
															Launch = LaunchConfiguration.Window,
															Selection = SelectionConfiguration.RequiredAndEnableOn(),
															IgnoreParameters = new List<string>(){ "MetaDataGroupID" }};}}
		#endregion
		#region class EmailAddressView : Properties
		/// <summary>
		/// Display title of the parent record. Read by the EditParent label, the edit form's header
		/// template and a 200-wide grid column.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField][Sortable][Galsanex.Common.Admin.Views.Searchable][DoNotEncode][NiceName("Item Title")]
		public string ParentTitle { get; set; }
		/// <summary>
		/// Named as the title field by the ForeignKey attribute on ParentSystemClassID. The edit
		/// header template and the EditParent label read it.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField][Sortable][Galsanex.Common.Admin.Views.Searchable][NiceName("Item Type")]
		public string ParentSystemClassTitle { get; set; }
		/// <summary>
		/// Reads ParentSystemClassID from the transform object, not from this view's own property,
		/// and asks TraitHelper for the matching editor view type. The empty setter discards
		/// assigned values, so the getter recomputes on every read.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public Type EditorViewType { get { return TraitHelper.GetEditorViewType(this.GetFromTransformObject<int?>("ParentSystemClassID")); } set { }}
		/// <summary>
		/// Constant command that EditParent and EditParentDynamic run on the parent's editor, read
		/// through GetCommandFromPropertyName.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public string EditParentCommand { get { return "EDIT"; }}
		/// <summary>
		/// Name of the first primary key of the parent's record type. EditParent and
		/// EditParentDynamic use it to pass ParentID to the parent's editor under that name. For a
		/// parent type whose first key is "PersonID", the selected row's ParentID is sent as
		/// PersonID. Returns null when ParentSystemClassID is missing, when the class id resolves
		/// to no type, when the type is not an IGalsanexLinqObject, or when it declares no key
		/// names. Activator.CreateInstance needs a public parameterless constructor on the parent
		/// type and throws without one.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public string MapParentIDToOnEdit { get { var psci = (this.GetFromTransformObject<int?>("ParentSystemClassID"));
												// SystemClass.App.GetType maps the integer class id
												// to a Type, which may be null.
												if (psci.HasValue){ var t = SystemClass.App.GetType(psci.Value);
													if (t != null){
														// The instance exists only so its PrimaryKeyNames
														// can be read; nothing else on it is used.
														var linqObj = Activator.CreateInstance(t) as Galsanex.Common.Lib.Application.IGalsanexLinqObject;
														if (linqObj != null){
															string[] strArray = linqObj.PrimaryKeyNames; if (strArray.Length > 0){ return strArray[0]; } }}} return null;} set { }}
		/// <summary>
		/// Primary key. It is hidden and disabled in generated forms. NewForEmailTypeForm and
		/// NewForParentForm wrap its field in a "Find an existing Email Address" fieldset.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Guid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Email Address Temp")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid EmailAddressID { get; set; }
		/// <summary>
		/// Together with ParentSystemClassID, identifies the owning record. ForParent lists rows
		/// through GetByParentID, and the parent-scoped forms remove this field.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Parent")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid ParentID { get; set; }
		/// <summary>
		/// Picked in finder mode from the SystemClass picklist. Its ForeignKey attribute names
		/// ParentSystemClassTitle as the title field. The grid's initial sort uses it, and
		/// EditorViewType and MapParentIDToOnEdit read it from the transform object.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList), Mode=Galsanex.Common.Admin.Views.PicklistMode.Finder)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Type of Parent")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual int ParentSystemClassID { get; set; }
		/// <summary>
		/// At most 255 characters. UniqueValue declares uniqueness with ParentID as the scoping
		/// property. The new and edit forms put initial focus on it.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Email Address")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.StringLength(255)]
		[Galsanex.Common.Lib.Application.NewValue("")]
		[Galsanex.Common.Lib.Application.UniqueValue(UniqueOnPropertyName = "ParentID")]
		public virtual string Email { get; set; }
		/// <summary>
		/// Starts false on new records. The SetDefault actions call EmailAddress.App.SetDefaultFor,
		/// which is bound to this flag by name only.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Default")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[Galsanex.Common.Lib.Application.NewValue(false)]
		public virtual bool Default { get; set; }
		/// <summary>
		/// Chosen from the EmailType picklist, with EmailTypeTitle as its title field. ForEmailType
		/// matches on it through OperatingOnTypeMatchPropertyName, and the FOREMAILTYPE new and
		/// edit forms drop its field.
		/// </summary>
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(EmailType.EmailTypePickList), Mode=Galsanex.Common.Admin.Views.PicklistMode.Finder)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(EmailType), "Title", "EmailTypeTitle", "Email Type")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Email Type")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid EmailTypeID { get; set; }
		/// <summary>
		/// Title of the email type. ForEmailTypeForm removes its grid column, and
		/// EditFormAdditionalDataFields adds it to the edit form's data.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("Email Type")]
		public string EmailTypeTitle { get; set; }
		/// <summary>
		/// IsEmergency, DoNotPublish and DoNotEmail are required flags. Each starts false and
		/// displays as Yes or No.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Is Emergency")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[Galsanex.Common.Lib.Application.NewValue(false)]
		public virtual bool IsEmergency { get; set; }
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Do Not Publish")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[Galsanex.Common.Lib.Application.NewValue(false)]
		public virtual bool DoNotPublish { get; set; }
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Do Not Email")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[Galsanex.Common.Lib.Application.NewValue(false)]
		public virtual bool DoNotEmail { get; set; }
		/// <summary>
		/// Created and Modified are disabled, so users cannot edit them. They reach the edit form
		/// only as data fields added by EditFormAdditionalDataFields.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Empty)]
		public virtual System.DateTime Created { get; set; }
		/// <summary>
		/// Nullable, so a row may carry no creator id; the same holds for ModifiedBy.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Empty)]
		public virtual System.DateTime Modified { get; set; }
		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
		/// <summary>
		/// GridColumns lists it, but AdjustGridColumns removes that column, and AdjustEditForm and
		/// AdjustNewForm drop its form field.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Old Email Address")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Guid)]
		public virtual System.Guid OldEmailAddressID { get; set; }
		#endregion
		#region class EmailAddressView : Layouts & Views
		/// <summary>
		/// RemoveBy returns the list, so the filtered column list is passed straight back.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns){
			return Columns.RemoveBy("OldEmailAddressID"); }
		/// <summary>
		/// Puts focus on Email and drops OldEmailAddressID. It then adds the data fields the header
		/// needs and inserts a header block above everything else. The header holds a template
		/// showing the parent title and type, and the EditParent button.
		/// </summary>
		public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustEditForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout){
			layout.FocusPropertyName = "Email";
			layout.Items.RemoveBy("OldEmailAddressID");
			// The header template reads ParentTitle and ParentSystemClassTitle, and the EditParent
			// link reads the three computed fields. Without these entries the form would not carry
			// those values.
			layout.DataFields.AddTo("ParentTitle", "ParentSystemClassTitle", "EditParentCommand", "EditorViewType", "MapParentIDToOnEdit");
			// Index 0 puts the header above all other items. The button's data awareness is keyed
			// on ParentTitle.
			layout.Items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(50),
				new List<LayoutFieldConfiguration>() { 
				ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(100),
					new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("<div>Email For:  <b>{{ParentTitle}}</b> ({{ParentSystemClassTitle}})</div>")}).WithCssClass("col-sm-12"),
				ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(100),
					new List<LayoutFieldConfiguration>() { FieldConfiguration.Button("EditParent").WithDataAwareness(new DataAwareChangeConfiguration(){
																																PropertyName = "ParentTitle"})}).WithCssClass("col-sm-12")
		}));
			return layout; }
		/// <summary>
		/// Same focus and OldEmailAddressID removal as AdjustEditForm, without the parent header.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout) {
			layout.FocusPropertyName = "Email";
			layout.Items.RemoveBy("OldEmailAddressID");
			return layout; }
		/// <summary>
		/// Only moves initial focus to Email; the layout is otherwise returned unchanged.
		/// </summary>
		public LayoutConfiguration ChangeNewForParentForm(LayoutConfiguration layout){
			layout.FocusPropertyName = "Email";
			return layout; }
		/// <summary>
		/// Renames the EditEmailAddress toolbar item to Edit, places SetDefault after it, removes
		/// EditForParent and appends the send-email link.
		/// </summary>
		public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout){
			// The rename has to come first: InsertAfter locates its anchor by the name "Edit",
			// which the next line relies on.
			layout.TopToolbar.ChangePropertyName("EditEmailAddress", "Edit");
			layout.TopToolbar.InsertAfter("Edit",  ToolbarItemConfiguration.Action("SetDefault"));
			layout.TopToolbar.RemoveBy("EditForParent");
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("EmailAddressSendEmailView"));
			return layout; }
		/// <summary>
		/// Copy of the adjusted Grid state that lists addresses through
		/// EmailAddress.App.GetByEmailTypeID. It pairs with ForEmailTypeForm through LayoutCommand
		/// "FOREMAILTYPEFORM".
		/// </summary>
		public virtual StateConfiguration ForEmailType { get { var s = RunAdjustment(this.Grid); s.Command = "FOREMAILTYPE";
															s.LayoutCommand = "FOREMAILTYPEFORM";
															s.Method = MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "GetByEmailTypeID");
															s.OperatingOnTypeMatchPropertyName = "EmailTypeID";
															return s; } }
		/// <summary>
		/// Starts from the adjusted grid form and edits each GridConfiguration item. It drops the
		/// EmailTypeTitle column, turns the context-menu Delete into DeleteForEmailType titled
		/// "Remove", and sets double-click to EditParentDynamic, which opens the parent's editor
		/// rather than the address.
		/// </summary>
		public virtual LayoutConfiguration ForEmailTypeForm { get { var l = RunAdjustment(this.GridForm);
															l.LayoutCommand = "FOREMAILTYPEFORM";
															l.Items.ChangeBy(a => a is GridConfiguration, a => { (a as GridConfiguration).ColumnSetup.RemoveBy("EmailTypeTitle");
																(a as GridConfiguration).ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForEmailType";
																																						  x.Title = "Remove";
																																						  return x;});
																(a as GridConfiguration).DoubleClickPropertyName = "EditParentDynamic";
																return a;});
															// A sort already set on the layout is kept;
															// AdjustGridSort runs only when none exists.
															if (l.InitialSort == null) AdjustGridSort(l);
															// The toolbar then runs the same DeleteForEmailType
															// action as the context menu.
															l.TopToolbar.ChangePropertyName("Delete", "DeleteForEmailType");
															l.Label = LabelConfiguration.TextOnly("Email Addresses");
															// BottomToolbar can be null, so the Tree item is
															// removed only when a toolbar exists.
															if (l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");
															l.FocusPropertyName = FirstFocusableField(l.Items);
															return l;
														} }
		/// <summary>
		/// Handlebars template; Title is read from the __view object in the template context.
		/// </summary>
		[TemplateField] public string NewForEmailTypeTemplate { get { return "<div class='tw-info-header'>Add Email Address to Email Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";} }
		/// <summary>
		/// Copy of the adjusted New state with an icon-only add label, paired with
		/// NewForEmailTypeForm through "NEWFOREMAILTYPEFORM".
		/// </summary>
		public virtual StateConfiguration NewForEmailType { get { var s = RunAdjustment(this.New); s.Command = "NEWFOREMAILTYPE";
															s.LayoutCommand = "NEWFOREMAILTYPEFORM";
															s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
															return s; } }
		/// <summary>
		/// Drops the EmailTypeID field and renames the form. It puts the NewForEmailTypeTemplate
		/// header first and wraps the EmailAddressID field in a finder fieldset. SaveNewAndContinue
		/// becomes SaveNewAndNew, and Enter is bound to it.
		/// </summary>
		public virtual LayoutConfiguration NewForEmailTypeForm { get { var l = RunAdjustment(this.NewForm);
															var emailMap = new ParameterMap("EmailAddressTitle", "EmailAddressTitle");
															l.LayoutCommand = "NEWFOREMAILTYPEFORM";
															l.Items.RemoveBy("EmailTypeID");
															l.Label.Text = "Add Email Address to Email Type";
															// Runs after EmailTypeID is removed, so the header
															// becomes the first of the remaining items.
															l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEmailTypeTemplate"));
															// ReplaceBy matches on PropertyName, so this only
															// changes the form if an EmailAddressID field is
															// present.
															l.Items.ReplaceBy(x => x.PropertyName == "EmailAddressID",
																new FieldSetConfiguration(){ Label = LabelConfiguration.TextOnly("Find an existing Email Address or create a new one..."), Layout = FieldSetLayout.Qtip,
																	Items = new List<LayoutFieldConfiguration>(){ FieldConfiguration.Auto("EmailAddressID").WithSize(SizeConfiguration.Anchor95)
																}});
															l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
															l.TopToolbar.SetEnter("SaveNewAndNew");
															// Computed after all insertions and replacements, so
															// focus goes to the first focusable item of the
															// final layout.
															l.FocusPropertyName = FirstFocusableField(l.Items);
															return l; } }
		/// <summary>
		/// Copy of the adjusted Edit state with an icon-only edit label, paired with
		/// EditForEmailTypeForm.
		/// </summary>
		public virtual StateConfiguration EditForEmailType { get { var s = RunAdjustment(this.Edit); s.Command = "EDITFOREMAILTYPE";
															s.LayoutCommand = "EDITFOREMAILTYPEFORM";
															s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
															return s; } }
		/// <summary>
		/// Removes the EmailTypeID field and lets MarkFirstFocusField choose the focused field.
		/// </summary>
		public virtual LayoutConfiguration EditForEmailTypeForm { get { var l = RunAdjustment(this.EditForm);
															l.LayoutCommand = "EDITFOREMAILTYPEFORM";
															l.Items.RemoveBy("EmailTypeID");
															MarkFirstFocusField(l.Items);
															return l; } }
		/// <summary>
		/// Copy of the adjusted Delete action; "Remove" matches the context-menu title set in
		/// ForEmailTypeForm.
		/// </summary>
		public virtual ActionConfiguration DeleteForEmailType { get { var s = RunAdjustment(this.Delete); s.Command = "DELETEFOREMAILTYPE";
															s.Label.Text = "Remove";
															return s; } }
		/// <summary>
		/// Starts from this.Grid directly, unlike the email-type variants, which pass through
		/// RunAdjustment. It lists rows through EmailAddress.App.GetByParentID.
		/// </summary>
		public virtual StateConfiguration ForParent { get {	var s = this.Grid; s.Command = "FORPARENT";
														s.LayoutCommand = "FORPARENTFORM";
														 s.Method = MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "GetByParentID");
														return s; } }
		/// <summary>
		/// Removes the three parent columns. Double-click and a new context item open the address
		/// itself through EditEmailAddress, and the existing Edit item is retitled as editing the
		/// relationship.
		/// </summary>
		public virtual LayoutConfiguration ForParentForm { get { var l = this.GridForm;
														l.LayoutCommand = "FORPARENTFORM";
														l.Items.ChangeBy(a => a is GridConfiguration, a => { (a as GridConfiguration).ColumnSetup.RemoveBy("ParentID");
															(a as GridConfiguration).ColumnSetup.RemoveBy("ParentTitle");
															(a as GridConfiguration).ColumnSetup.RemoveBy("ParentSystemClassTitle");
															(a as GridConfiguration).DoubleClickPropertyName =  "EditEmailAddress";
															(a as GridConfiguration).ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditEmailAddress", Title = "Edit Email Address" });
															(a as GridConfiguration).ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Email Address"; return x; });
															return a; });
														// Applied on every call here, with no check for an
														// existing InitialSort.
														AdjustGridSort(l);
														// Also removes the parent values from the data sent
														// with the form, in line with the removed columns.
														var dataFields = l.DataFields;
														dataFields.Remove("ParentID");
														dataFields.Remove("ParentTitle");
														dataFields.Remove("ParentSystemClassTitle");
														// Must run before the next line renames Edit to
														// EditForParent, because InsertBefore searches for
														// the name "Edit".
														l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditEmailAddress"));
														l.TopToolbar.ChangePropertyName("Edit", "EditForParent");
														l.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
														// Index 0 puts the add button before every other
														// toolbar item.
														l.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
														l.TopToolbar.RemoveBy("EditParentDynamic");
														l.Label = LabelConfiguration.TextOnly("Email Addresses");
														l.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(l.TopToolbar);
														if (l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");
														return l; } }
		/// <summary>
		/// Copy of New with an icon-only add label, paired with NewForParentForm through
		/// "NEWFORPARENTFORM".
		/// </summary>
		public virtual StateConfiguration NewForParent { get { var s = this.New; s.Command = "NEWFORPARENT";
														s.LayoutCommand = "NEWFORPARENTFORM";
														s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
														return s; } }
		/// <summary>
		/// Removes the two parent fields and wraps EmailAddressID in the finder fieldset, which
		/// then gets initial focus.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm { get { var l = this.NewForm;
														var emailMap = new ParameterMap("EmailAddressTitle", "EmailAddressTitle");
														l.LayoutCommand = "NEWFORPARENTFORM";
														l.Items.RemoveBy("ParentID");
														l.Items.RemoveBy("ParentSystemClassID");
														l.Items.ReplaceBy(x => x.PropertyName == "EmailAddressID",
															new FieldSetConfiguration(){ Label = LabelConfiguration.TextOnly("Find an existing Email Address or create a new one..."), Layout = FieldSetLayout.Qtip,
																Items = new List<LayoutFieldConfiguration>(){ FieldConfiguration.Auto("EmailAddressID").WithSize(SizeConfiguration.Anchor95)
															}});
														l.FocusPropertyName = "EmailAddressID";
														return l; } }
		/// <summary>
		/// Copy of Edit with the relation-edit icon as its only label, paired with
		/// EditForParentForm.
		/// </summary>
		public virtual StateConfiguration EditForParent { get { var s = this.Edit; s.Command = "EDITFORPARENT";
														s.LayoutCommand = "EDITFORPARENTFORM";
														s.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
														return s; } }
		/// <summary>
		/// Removes the two parent fields, then lets MarkFirstFocusField choose focus from what
		/// remains.
		/// </summary>
		public virtual LayoutConfiguration EditForParentForm { get { var l = this.EditForm;
														l.LayoutCommand = "EDITFORPARENTFORM";
														l.Items.RemoveBy("ParentID");
														l.Items.RemoveBy("ParentSystemClassID");
														MarkFirstFocusField(l.Items);
														return l; } }
		/// <summary>
		/// Copy of Delete with its label text cleared.
		/// </summary>
		public ActionConfiguration DeleteForParent { get { var s = this.Delete; s.Command = "DELETEFORPARENT";
														s.Label.Text = null;
														return s; } }
		public override LabelConfiguration EditButtonLabel{ get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); }}
		/// <summary>
		/// The entries with width 0 carry the ids and the three computed parent-editor fields in
		/// each row. EditParentDynamic and EditParent read them from the selected row.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get { var columns = new FastColumnList();
														columns.Add("EmailAddressID", 0);
														columns.Add("ParentID", 0);
														columns.Add("ParentTitle", 200);
														columns.Add("EditorViewType", 0);
														columns.Add("MapParentIDToOnEdit", 0);
														columns.Add("EditParentCommand", 0);
														columns.Add("ParentSystemClassID", 0);
														columns.Add("ParentSystemClassTitle", 100);
														columns.Add("Email", 120);
														columns.Add("Default", 63);
														columns.Add("EmailTypeTitle", 120);
														columns.Add("EmailTypeID", 0);
														columns.Add("IsEmergency", 99);
														columns.Add("DoNotPublish", 108);
														columns.Add("DoNotEmail", 90);
														columns.Add("OldEmailAddressID", 120);
														return (List<GridColumnConfiguration>)columns; }}
		public override string GridLabelText { get { return "Email Addresses"; }}
		/// <summary>
		/// Ascending by ParentSystemClassID, so rows with the same parent type sit together.
		/// </summary>
		public override SortBy GridInitialSort { get { return new SortBy(){ PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending }; }}
		/// <summary>
		/// Removes the New item from the base toolbar, then runs Cleanup on the result.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar(){ var toolbar = base.GridTopToolbar();
														toolbar.RemoveBy("New").Cleanup();
														return toolbar; }
		public override string EditFormTitle { get { return "Edit Email Address"; }}
		/// <summary>
		/// Builds on the new form's items (an override list if set, else the adjusted
		/// NewFormFields), so the two forms share their fields. It removes the parent fields and
		/// appends a 400-high tab set: Employees, donor profiles, and the modifiable tab.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields { get { var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
														fields.RemoveBy("ParentID");
														fields.RemoveBy("ParentSystemClassID");
														var tabs = new TabConfiguration(){ Size = SizeConfiguration.Anchor95AndHeight(400) };
														tabs.Items = new List<LayoutFieldConfiguration>(){
															SubviewConfiguration.SimpleAsFit("Employees", typeof(EmployeeView), "FOREMAILADDRESS"),
															SubviewConfiguration.SimpleAsFit("Donor Profiles using for Override Email Address", typeof(DonorProfileView), "FOREMAILADDRESS").WithMap(new string[]{ "EmailAddressID", "OverrideEmailAddressID" }),
															GetModifiableTab("EmailAddressID") };
														fields.Add(tabs);
														return fields; }}
		/// <summary>
		/// Merges without duplicates. NewFormAdditionalDataFields yields ["EmailAddressID"], so the
		/// result has 10 names: EmailAddressID followed by the nine listed here.
		/// </summary>
		public override string[] EditFormAdditionalDataFields { get { var fields = this.NewFormAdditionalDataFields.ToList();
														foreach (var name in new string[]{ "Created", "CreatedBy", "Modified", "ModifiedBy", "ParentID", "ParentSystemClassID", "ParentTitle", "ParentSystemClassTitle", "EmailTypeTitle" })
															if (!fields.Contains(name)) fields.Add(name);
														return fields.ToArray(); }}
		public override string NewFormTitle { get { return "Add Email Address"; }}
		/// <summary>
		/// Field order for the new form. OldEmailAddressID is listed here, and AdjustNewForm
		/// removes it.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>(){
															FieldConfiguration.Auto("ParentID"),
															FieldConfiguration.Auto("ParentSystemClassID"),
															FieldConfiguration.Auto("Email"),
															FieldConfiguration.Auto("Default"),
															FieldConfiguration.Auto("EmailTypeID"),
															FieldConfiguration.Auto("IsEmergency"),
															FieldConfiguration.Auto("DoNotPublish"),
															FieldConfiguration.Auto("DoNotEmail"),
															FieldConfiguration.Auto("OldEmailAddressID") }; }}
		/// <summary>
		/// The key is sent as data even though its field is hidden.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get { return new string[]{ "EmailAddressID" }; }}
		#endregion
		#region class EmailAddressView : View Links
		/// <summary>
		/// Opens this same view's EDIT command in a window for the selected row. ForParentForm uses
		/// it for double-click, and ChangeForParentForm renames it to Edit.
		/// </summary>
		public virtual ViewLinkConfiguration EditEmailAddress { get { return new ViewLinkConfiguration(){ ViewName = typeof(EmailAddressView), Command = "EDIT",
															Label = LabelConfiguration.TextAndIcon("Edit Email Address", "tw-icon-edit"),
															Launch = LaunchConfiguration.Window,
															Selection = SelectionConfiguration.RequiredAndEnableOn() };}}
		/// <summary>
		/// Opens this view's NEW command in a window; no selection is configured.
		/// </summary>
		public virtual ViewLinkConfiguration NewEmailAddress { get { return new ViewLinkConfiguration() { ViewName = typeof(EmailAddressView), Command = "NEW",
															Label = LabelConfiguration.TextAndIcon("Create New EmailAddress", "tw-icon-addnew"),
															Launch = LaunchConfiguration.Window, 
															IgnoreParameters = new List<string>() { "*" } };}}
		/// <summary>
		/// Opens the nested ParentFinderView with its FIND command. ChangeForEmailAddressForm puts
		/// it first on the toolbar.
		/// </summary>
		public ViewLinkConfiguration ParentFinder { get{ return new ViewLinkConfiguration(){ ViewName = typeof(ParentFinderView),
																Command = "FIND",
																Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
																Launch = LaunchConfiguration.Window,
																ParameterMapping = new ParameterMap("EmailAddressID", "ParentID")}; }}
		
		#endregion
		#region class EmailAddressView : Methods
		/// <summary>
		/// Sets OperatingOnTypes to EmailAddress plus any types TraitHelper reports for
		/// EmailAddress. A null result from TraitHelper leaves only EmailAddress.
		/// </summary>
		public StateConfiguration ChangeForEmailAddress(StateConfiguration state){
			var types = new List<Type>() { typeof(EmailAddress) }; var fromTraits = TraitHelper.GetOperatingOnTypesFor<EmailAddress>();
			if (fromTraits != null) foreach (var u in fromTraits) types.AddTo(u);
			state.OperatingOnTypes = types;
			return state; }
		/// <summary>
		/// Adds ParentFinder at the front and removes New. It swaps the item named
		/// EditForEmailAddressForm for EditParentDynamic.
		/// </summary>
		public LayoutConfiguration ChangeForEmailAddressForm(LayoutConfiguration layout){
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForEmailAddressForm", "EditParentDynamic");
			return layout; }
		/// <summary>
		/// The view to open is read from the row's ViewName property. The window's return action
		/// names SaveParentFinderNew, with ReturnParameters listing "*".
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew { get { return new ViewLinkConfiguration() {
																Command = "NEW",
																GetViewNameFromPropertyName = "ViewName",
																Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
																Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration(){ ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>(){"*"}})
															};
														}}
		/// <summary>
		/// Reads the class id under "SystemClassID", falling back to "SystemClassId", and the
		/// parent key under "PrimaryKeyID". If either is missing it returns success without saving.
		/// Otherwise it builds an address from the parameters, sets the parent and saves. For
		/// example, SystemClassId 12 and PrimaryKeyID G produce a record with ParentID G and
		/// ParentSystemClassID 12.
		/// </summary>
		public ActionConfiguration SaveParentFinderNew {
			get { return new ActionConfiguration() { Command = "PARENTFINDERSAVENEW",
				CausesDataChange = true, Method = MethodConfiguration.LambdaMethod(p =>
			{ var id = p.GetValueOr<int?>("SystemClassID", null); 
				// When both spellings are present, "SystemClassID" wins.
				var parentSystemClassID = id ?? p.GetValueOr<int?>("SystemClassId", null); 
				var primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID", null); 
				// A missing value is not reported as an error; no record is written.
				if (!parentSystemClassID.HasValue) return ValidationResult.Successful; 
				if (!primaryKeyID.HasValue) return ValidationResult.Successful;
				var newEmail = EmailAddress.App.New(p); newEmail.ParentID = primaryKeyID.Value;
				newEmail.ParentSystemClassID = parentSystemClassID.Value;
				var res = EmailAddress.App.Update(newEmail); return res;}
			)};
		}}
		#endregion
		#region class EmailAddressView : Etc
		/// <summary>
		/// Copy of Edit whose view, command and parameter name are read per row from
		/// EditorViewType, EditParentCommand and MapParentIDToOnEdit, as in EditParent. The
		/// FOREMAILTYPE grid uses it for double-click, and ForParentForm removes it from its
		/// toolbar.
		/// </summary>
		public StateConfiguration EditParentDynamic { get { var state = this.Edit; state.Command = "EDITPARENTDYNAMIC";
															state.GetViewNameFromPropertyName = "EditorViewType";
															state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
															state.GetCommandFromPropertyName = "EditParentCommand";
															state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
															return state; }}
		#endregion
		#region Work-Arounds
		/// <summary>
		/// Join-list variant over EmailAddress and its Composite, typed on itself. Its grid, save
		/// and list-template members replace the outer view's.
		/// </summary>
		public class NiceView : NiceOpenJoinCrudViewBase<EmailAddress, EmailAddress.Full, EmailAddress.App, Data.tw_EmailAddress, Guid, Galsanex.Platform.Application.EmailAddress, Galsanex.Platform.Application.EmailAddress.Composite, Guid, EmailAddressView.NiceView> {
			/// <summary>
			/// Clears SecureWith on the state it receives.
			/// </summary>
			public StateConfiguration ChangeGrid(StateConfiguration state){
				state.SecureWith = null;
				return state;}
			/// <summary>
			/// New, Edit and Delete below also clear SecureWith on the base configuration.
			/// </summary>
			public override StateConfiguration New { get { var state = base.New; state.SecureWith = null; return state; }}
			public override StateConfiguration Edit { get { var state = base.Edit; state.SecureWith = null; return state; }}
			public override ActionConfiguration Delete { get { var state = base.Delete; state.SecureWith = null; return state; }}
			/// <summary>
			/// GridMethodConfiguration picks this ahead of SearchComposites.
			/// </summary>
			public override MethodConfiguration OverrideGridMethodConfiguration { get { return MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "GetByParentID"); }}
			/// <summary>
			/// Only when TransformObject is an EmailAddress.Composite does it return a one-element
			/// array. The element holds the address, parent title, parent id and class id;
			/// otherwise the result is null. The setter discards values.
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField] public object[] EmailTargetList {
				get {
					EmailAddress.Composite c = TransformObject as EmailAddress.Composite;
					if (c != null){
						return new object[]{ new { EmailAddress = c.EmailAddressTitle, Person = c.ParentTitle, Id = c.ParentID, ClassId = c.ParentSystemClassID } };
					}
					return null; }
				set { }}
			/// <summary>
			/// Opens NiceView's own EDIT in a window with an icon-only label for a required
			/// selection.
			/// </summary>
			public override ViewLinkConfiguration EditThing { get { return new ViewLinkConfiguration(){ ViewName = typeof(EmailAddressView.NiceView), Command = "EDIT",
				Label = LabelConfiguration.IconOnly("tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.IsRequired()
			};}}
			#region class EmailAddressView : View Methods & Properties
			/// <summary>
			/// Replaces the data fields and items wholesale, so only Email, email type and
			/// DoNotPublish appear. Save is removed from the toolbar.
			/// </summary>
			public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout){
				layout.DataFields = new List<string>(){ "EmailAddressID", "Email", "EmailTypeID", "DoNotPublish" };
				layout.Items = new List<LayoutFieldConfiguration>(){
					FieldConfiguration.Auto("Email"),
					FieldConfiguration.Auto("EmailTypeID"),
					FieldConfiguration.Auto("DoNotPublish").WithQuickTip("Checking this box will hide this email address from school directories.")
				};
				layout.TopToolbar.RemoveBy("Save");
				return layout; }
			/// <summary>
			/// Saves through UpdateFromMyAccount, passing EmailAddressID under the name
			/// PrimaryKeyID.
			/// </summary>
			public override ActionConfiguration Save{ get {
				var ac = base.Save;
				ac.Method = MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "UpdateFromMyAccount");
				ac.ParameterMapping =  new ParameterMap("EmailAddressID", "PrimaryKeyID");
				return ac;
			}}
			/// <summary>
			/// The typed quick-add string (FastString) is mapped to Email.
			/// </summary>
			public override ActionConfiguration SaveNewAndClose { get {
				var ac = base.SaveNewAndClose;
				ac.ParameterMapping = new ParameterMap("FastString", "Email");
				return ac;
			}}
			/// <summary>
			/// Requires Fields to hold at least two items; indexing throws otherwise. If the second
			/// item is a container, an email-type picklist without a finder is put first in it at
			/// flex 50. Any other item type leaves the list unchanged.
			/// </summary>
			public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields){
				var c = Fields[1] as ContainerConfiguration;
				if (c != null) {
					c.Items.InsertAt(0, FieldConfiguration.PicklistNoFinder("EmailTypeID").Flex(50));
				}
				return Fields; }
			/// <summary>
			/// Adds Person to whatever types the base save declares.
			/// </summary>
			public override List<Type> SaveOperatingOnTypes { get { return base.SaveOperatingOnTypes.AddTo(typeof(Person)); }}
			public override string NiceQuickAddLabelText { get {return "Email Address";} set {base.NiceQuickAddLabelText = value;}}
			/// <summary>
			/// EmailTargetList, EmailTypeTitle, EmailTypeID and Default are sent with each list
			/// row.
			/// </summary>
			public override List<string> AdjustNiceListDataFields(List<string> Datafields){
				return Datafields.AddTo("EmailTargetList", "EmailTypeTitle", "EmailTypeID", "Default"); }
			/// <summary>
			/// Drops EditJoin and adds a small SetDefault button shown on mouse-over. Its
			/// enablement is keyed to Default being false.
			/// </summary>
			public override List<LayoutFieldConfiguration> AdjustNiceListItems(List<LayoutFieldConfiguration> Items){
				return Items.RemoveBy("EditJoin").AddTo(FieldConfiguration.Button("SetDefault").WithSize(SizeConfiguration.FlexValue(8)).WithCssClass("tw-nice-button btn-minier")
					.WithHideShow(HideShowConfiguration.ShowOnFormMouseOver)
					.WithLabel(LabelConfiguration.IconAndQtip("tw-icon-default", "Make this the default email address."))
				    .WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "Default" , Value = false, Type = DataAwareChangeTypeEnum.Enable})); }
			public override List<string> AdjustNewFormDataFields(List<string> DataFields){
				return DataFields.AddTo("EmailTypeID", "Default"); }
			
			/// <summary>
			/// NiceView's own SetDefault: icon only, operating on EmailAddress alone, with a
			/// required selection.
			/// </summary>
			public ActionConfiguration SetDefault { get { return new ActionConfiguration(){ Command = "SETDEFAULT",
															Label = LabelConfiguration.IconOnly("tw-icon-saveanddefaulttimes btn-minier"),
															Method = MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "SetDefaultFor"),
															OperatingOnTypes = new List<Type>(){ typeof(EmailAddress) },
															CausesDataChange = true,
															Selection = SelectionConfiguration.IsRequired()
				};}}
			/// <summary>
			/// Renders nothing when EmailAddressTitle is empty. The type appears in parentheses
			/// only when EmailTypeTitle is non-empty, and the library's default item markup sits
			/// between the two.
			/// </summary>
			public override string NiceListTemplate { get { return "{{#notEmpty EmailAddressTitle}}<div class=\"tw-nice-list-item\">{{EmailAddressTitle}}"+TemplateLibrary.DefaultItemTemplateString+"{{#notEmpty EmailTypeTitle}}<span style=\"font-weight:bold;font-size: 0.9em\">&nbsp;({{EmailTypeTitle}})</span>{{/notEmpty}}</div>{{/notEmpty}}"; }}
			#endregion
			/// <summary>
			/// These fields repeat the outer view's declarations and attributes; change both copies
			/// together.
			/// </summary>
			[Galsanex.Common.Lib.Application.PrimaryKey]
			[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Guid)]
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Email Address Temp")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Hidden]
			[Galsanex.Common.Admin.Views.Disabled]
			public virtual System.Guid EmailAddressID { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Email Address")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Searchable]
			[Galsanex.Common.Lib.Application.StringLength(255)]
			[Galsanex.Common.Lib.Application.NewValue("")]
			[Galsanex.Common.Lib.Application.UniqueValue(UniqueOnPropertyName = "ParentID")]
			public virtual string Email { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Default")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
			[Galsanex.Common.Lib.Application.NewValue(false)]
			public virtual bool Default { get; set; }
			[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
			[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(EmailType.EmailTypePickList), Mode=Galsanex.Common.Admin.Views.PicklistMode.Finder)]
			[Galsanex.Common.Lib.Application.ForeignKey(typeof(EmailType), "Title", "EmailTypeTitle", "Email Type")]
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Email Type")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			public virtual System.Guid EmailTypeID { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Is Emergency")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
			[Galsanex.Common.Lib.Application.NewValue(false)]
			public virtual bool IsEmergency { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Do Not Publish")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
			[Galsanex.Common.Lib.Application.NewValue(false)]
			public virtual bool DoNotPublish { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Do Not Email")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
			[Galsanex.Common.Lib.Application.NewValue(false)]
			public virtual bool DoNotEmail { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Created")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Empty)]
			public virtual System.DateTime Created { get; set; }
			[Galsanex.Common.Admin.Views.NiceName("Created By")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Modified")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Empty)]
			public virtual System.DateTime Modified { get; set; }
			[Galsanex.Common.Admin.Views.NiceName("Modified By")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Admin.Views.Disabled]
			public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
			[Galsanex.Common.Lib.Application.IsRequired]
			[Galsanex.Common.Admin.Views.NiceName("Old Email Address")]
			[Galsanex.Common.Admin.Views.Sortable]
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.DoNotEncode]
			[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Guid)]
			public virtual System.Guid OldEmailAddressID { get; set; }
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Email Type")]
			public string EmailTypeTitle { get; set; }
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Parent System Class")]
			public string ParentSystemClassTitle { get; set; }
			[Galsanex.Common.Admin.Views.DataField]
			public string ParentTitle { get; set; }
			/// <summary>
			/// Has no DataField attribute. JoinConcernTitlePropertyName and NiceListTemplate refer
			/// to it by name.
			/// </summary>
			public string EmailAddressTitle { get; set; }
			/// <summary>
			/// Adds EmailAddress to the base grid's OperatingOnTypes list in place.
			/// </summary>
			public override StateConfiguration Grid { get {
				var s = base.Grid;
				s.OperatingOnTypes.Add(typeof(EmailAddress));
				return s;
			}}
			/// <summary>
			/// GetMethod picks the SearchComposites overload taking a Guid and a QueryModifier;
			/// reflection returns null if none matches.
			/// </summary>
			public override MethodConfiguration GridMethodConfiguration {
				get{ return this.OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(EmailAddress.App).GetMethod("SearchComposites",new Type[] { typeof(System.Guid), typeof(Galsanex.Common.Lib.QueryModifier) }));}
			}
			/// <summary>
			/// The main and join-concern views are both EmailAddressView. The setters here and
			/// below discard assigned values.
			/// </summary>
			public override Type MainViewType { get { return typeof(EmailAddressView); } set { } }
			public override Type JoinConcernViewType { get { return typeof(EmailAddressView); } set { } }
			public override string JoinConcernTitlePropertyName { get { return "EmailAddressTitle"; } set { } }
			public override string QuickAddEmptyStringErrorMessage { get {return "Please provide an Email Address!";} set {}}
			public override string QuickSaveMask { get {return "Saving Email Address";} set {}}
			public override string AddLinkText { get {return "[+] Add Email Address...";} set {}}
			/// <summary>
			/// Each getter hands back a fresh delegate to the matching EmailAddress.App method for
			/// creating and saving join objects and composites.
			/// </summary>
			public override Func<Guid, int, EmailAddress> MethodForNewJoinObject { get {return EmailAddress.App.New;} set {}}
			public override Func<EmailAddress, Galsanex.Common.Lib.Validation.ValidationResultCollection> MethodForUpdateJoinObject { get {return EmailAddress.App.Update;} set {}}
			public override Func<Guid, int, string, EmailAddress.Composite> MethodForNewComposite { get {return EmailAddress.App.NewComposite;} set {}}
			public override Func<EmailAddress.Composite, ValidationResultCollection> MethodForUpdateComposite { get {return EmailAddress.App.UpdateComposite;} set {}}
		}
		#endregion
		/// <summary>
		/// Finder whose selection creates an email address under the chosen parent.
		/// </summary>
		public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<EmailAddress, EmailAddress> {
			/// <summary>
			/// Builds the address from the parameters and sets both parent fields. It then takes
			/// EmailAddressID from PrimaryKeyID, or Guid.Empty when that parameter is absent, and
			/// saves through EmailAddress.App.Update.
			/// </summary>
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters){
				var emailAddress = EmailAddress.App.New(Parameters);
				emailAddress.ParentID = ParentID; emailAddress.ParentSystemClassID = ParentSystemClassID;
				emailAddress.EmailAddressID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
				return EmailAddress.App.Update(emailAddress);
			}
			/// <summary>
			/// Returns a new list holding only EmailAddress on every read.
			/// </summary>
			public override List<Type> OperatingOnTypes { get { var l = new List<Type>();l.Add(typeof(EmailAddress));return l; } }
			/// <summary>
			/// Points the picklist-based creation at EmailAddress.
			/// </summary>
			public class CreateByPickList : CreateByPickListBase {
				public override Type TargetType { get { return typeof(EmailAddress); }}
			}
		}
	}
}
