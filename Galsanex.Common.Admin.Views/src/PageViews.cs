/*
 * Defines the shared vocabulary for admin view configuration: an interface a CRUD view implements
 * so its records can appear in trees, a set of enums for states, field kinds, launch modes,
 * toolbar items, picklist modes, data-aware changes, primitive types and container and layout
 * kinds, and a static class of CSS class constants for icons. Nothing here holds state or needs
 * calls in a set order; every member is a contract, an enum value or a compile-time constant. Many
 * enums end with alias members assigned to an earlier member, so several names share one number.
 * For example, ToolbarItemType.New and ToolbarItemType.Close are both the Button value and compare
 * equal. Code that reads an enum value therefore cannot tell which alias was written.
 */
namespace Galsanex.Common.Admin.Views
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Runtime.InteropServices;
	using System.Web;
	using System.Xml.Serialization;
	using Galsanex.Common.Lib;


	#region ICrudViewBase
	/// <summary>
	/// Members a CRUD view provides so its records can show as tree nodes with subfolders and a
	/// root menu.
	/// </summary>
	public interface ICrudViewBase
	{
		#region Properties
		/// <summary>
		/// Getter only, so each implementing view supplies its own value. The interface does not
		/// require the string to be non-null or to have any format.
		/// </summary>
		string IconUrlForTrees { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Takes a ParameterDictionary, the same key-value type the Fast helpers fill with AddTo,
		/// and returns a list of TreeNode. The contract does not say whether an implementation may
		/// return null or an empty list, so callers should handle what each view gives back.
		/// </summary>
		List<TreeNode> TreeItemSubFolders(ParameterDictionary Parameters);
		/// <summary>
		/// Gets the root item's menu and returns the menu to use, so it can be changed per view and
		/// layout.
		/// </summary>
		List<ContextMenuConfiguration> AdjustTreeRootItemMenu(List<ContextMenuConfiguration> Menu, Type ViewName, LayoutConfiguration Layout);
		#endregion

		#region Defaults
		/// <summary>
		/// Defaults for the view, commands and parameter map used when sub-items of a tree node are
		/// opened.
		/// </summary>
		Type TreeSubItemsViewName {	get; }
		/// <summary>
		/// The state and layout commands are plain strings, so nothing ties them to StateEnum or
		/// LayoutEnum at compile time. A misspelled command still compiles, and the mistake only
		/// shows up where the string is matched.
		/// </summary>
		string TreeSubItemsStateCommand { get; }
		/// <summary>
		/// Paired with TreeSubItemsStateCommand and TreeSubItemsViewName. Together they name the
		/// view, the state and the layout used for a node's sub-items.
		/// </summary>
		string TreeSubItemsLayoutCommand { get; }
		/// <summary>
		/// Read-only like the other defaults, so an implementation cannot be handed a new map
		/// through this interface. It can only expose one.
		/// </summary>
		ParameterMap TreeSubItemsMap { get; }
		#endregion
	}
	#endregion

	#region Misc
	/// <summary>
	/// Values run MethodInvoke 0, Lambda 1 and WebService 2. GetMethodFlat is also 0, so
	/// MethodType.GetMethodFlat == MethodType.MethodInvoke is true.
	/// </summary>
	public enum MethodType { MethodInvoke, Lambda, WebService,
		// Other names callers give these members.
		GetMethodFlat = MethodInvoke,
	}
	/// <summary>Commands of states, layouts and actions; callers use their names (ToString()).</summary>
	public enum StateEnum { VIEW, VIEWFORM, GRID, GRIDFORM, WRAPPER, ADVANCED }
	/// <summary>
	/// LayoutEnum.GRIDFORM is 0, while StateEnum.GRIDFORM is 3 (VIEW 0, VIEWFORM 1, GRID 2,
	/// GRIDFORM 3). Casting one enum to the other by number lands on a different name, so convert
	/// between them by name.
	/// </summary>
	public enum LayoutEnum { GRIDFORM, WRAPPERFORM, ADVANCEDFORM }
	/// <summary>
	/// CLOSE is 0, so a field of this type that is never set reads as CLOSE, not FORPARENT.
	/// </summary>
	public enum ActionEnum { CLOSE, FORPARENT }

	/// <summary>
	/// The field kinds a form can render; Auto lets the field kind be chosen automatically.
	/// </summary>
	public enum FieldType
	{
		/// <summary>
		/// Auto is 0, so default(FieldType) and any unset FieldType field are Auto.
		/// </summary>
		Auto,
		Hidden,			CheckBox,		CheckboxGroup,
		ColorPicker,	FileUpload,		PieChart,
		LineChart,		BarChart,		RadioGroup,
		TextBox,		Password,		TextArea,		HtmlEditor,
		Picklist,		Select,			ComboBox,

		/// <summary>
		/// Button is 17 and Template is 19, counting from Auto 0 across the groups above. The blank
		/// lines and column layout do not affect the numbers.
		/// </summary>
		Button,			Upload,			Template,

		DatePicker,		DateTimePicker,	TimePicker,
		NumberField,	MoneyField,		TimeField,

		Logout,			Login,			UIType,
		/// <summary>
		/// Captcha is 33, the last member before the aliases. Inserting a member earlier in the
		/// list shifts every later number; for example, one added before Button would move Button
		/// from 17 to 18 and change the meaning of any value stored as a number.
		/// </summary>
		ReportViewer,   Menu, SimpleButton, Timeline, Captcha,
		// Other names callers give these members.
		back = Button,
		/// <summary>
		/// String and Delimited both take TextBox's value, 10. A field typed as String is therefore
		/// the same value as TextBox and cannot be told apart from it.
		/// </summary>
		String = TextBox, Delimited = TextBox,
	}

	/// <summary>
	/// How a new screen is opened; the order matters if values are stored as numbers.
	/// </summary>
	public enum LaunchType
	{
		/// <summary>
		/// Window is 0, so an unset LaunchType reads as Window, even though None's comment calls
		/// None the default. None is 1, Inline 2, Signal 3, ModalWindow 4 and InlineSlide 5.
		/// </summary>
		Window					//Create new window for screen
		, None					//No special provisions (default, usually modal in window)
		, Inline				//Remove innards of current container and replace with new screen
		, Signal				//Prepare to do soemthing later, possibly timed event and/or notification
		, ModalWindow
		, InlineSlide,
		// Other names callers give these members.
		Modal = ModalWindow, Dialog = ModalWindow, InPlaceDialog = ModalWindow,
		/// <summary>
		/// MyTab is 0 like Window. Modal, Dialog and InPlaceDialog above all equal ModalWindow, 4.
		/// </summary>
		MyTab = Window,
		/// <summary>
		/// StatusBarLink equals Signal, 3.
		/// </summary>
		StatusBarLink = Signal,
	}
	public enum LaunchStyleEnum
	{
		/// <summary>
		/// None is 0 here, so an unset LaunchStyleEnum reads as None, unlike LaunchType. The
		/// numbers also differ from LaunchType: Inline is 1 here but 2 there, and Window is 2 here
		/// but 0 there. Convert between the two by name, not by casting.
		/// </summary>
		None
		, Inline				//Remove innards of current container and replace with new screen
		, Window				//Change method of opening to window
		, Signal				//Prepare to do soemthing later, possibly timed event and/or notification
	}
	#endregion

	#region Layout
	/// <summary>
	/// How many items may be selected in a track; OneOrTwo is set by code only, per its
	/// description.
	/// </summary>
	public enum SelectionType
	{
		/// <summary>
		/// Unknown is 0, so an unset SelectionType reads as Unknown, not None. Code that finds a
		/// Description through the name ToString gives may land on an alias, and aliases carry no
		/// attribute.
		/// </summary>
		[Description("Unable to identify the selection type.")]
		Unknown,
		[Description("No items can be selected.")]
		None,
		[Description("A single item from this track can be selected. ")]
		Single,
		[Description("Any number of items can be selected from this track.")]
		Multi,
		/// <summary>
		/// OneOrTwo is 4, between Multi 3 and AbsolutelyNothing 5. The All alias at the end equals
		/// Multi, 3.
		/// </summary>
		[Description("Zero to Two items can be selected from this track. (Set by code only)")]
		OneOrTwo,
		/// <summary>
		/// AbsolutelyNothing is 5. Like None it allows no selection, but it is a separate value, so
		/// a check for None alone does not match it.
		/// </summary>
		[Description("No items can be selected. The properties for this item cannot be edited.")]
		AbsolutelyNothing,
		// Other names callers give these members.
		All = Multi,
	}
	#endregion

	#region Toolbars
	/// <summary>
	/// Toolbar item kinds; XmlEnum gives the serialized name, which differs from some member names.
	/// </summary>
	public enum ToolbarItemType
	{
		/// <summary>
		/// None is 0 and the Empty alias at the end is also 0, so an unset toolbar item type and
		/// one written as Empty are the same value.
		/// </summary>
		[XmlEnum("None"),					Description("No Special Usage, Null, Undefined")]
		None,

		/// <summary>
		/// The serialized name has a trailing space and other spelling, so stored XML must match
		/// "Seperator " exactly.
		/// </summary>
		[XmlEnum("Seperator " ),			Description("Insert a seperator between other items")]
		Separator,
		/// <summary>
		/// Search carries the most aliases after Button. Every one of them is this single value, so
		/// a toolbar handler cannot tell TextSearch from GridSearchButton by type alone.
		/// </summary>
		[XmlEnum("Search" ),				Description("Search in current track or view, field in CurrentContext[ \"SearchKeyword\"]")]
		Search,
		/// <summary>
		/// Filters is a button, while FiltersInToolbar below renders in place of the toolbar. They
		/// are different values, not aliases.
		/// </summary>
		[XmlEnum("Filters"),				Description("Restrict results in current track or view using filters - rendered as Button")]
		Filters,
		/// <summary>
		/// Serialized as "FiltersStuffed", not by the member name.
		/// </summary>
		[XmlEnum("FiltersStuffed"),			Description("Restrict results in current track or view using filters - rendered in place of toolbar")]
		FiltersInToolbar,
		/// <summary>
		/// The SortLabel and ResetSort aliases below both equal Sort, so any difference between
		/// them has to come from other settings on the item.
		/// </summary>
		[XmlEnum("Sort"),					Description("Rearange results in current track or view using sort preferences")]
		Sort,
		/// <summary>
		/// PageContainer, Sidebar, ColumnPicker and Tab are aliases of Launcher below and carry its
		/// value.
		/// </summary>
		[XmlEnum("Launcher"),				Description("Any of the menu items desired")]
		Launcher,

		/// <summary>
		/// New, Help, Refresh, Close, Pdf and the other aliases below all equal Button. Two items
		/// typed as New and Close differ only in their other configuration, not in this enum.
		/// </summary>
		[XmlEnum("Button"),					Description("Represents a view to be dispayed, but not in a menu, just in the toolbar.")]
		Button,
		/// <summary>
		/// Serialized as "GroupedSubactions", not by the member name.
		/// </summary>
		[XmlEnum("GroupedSubactions"),		Description("A button with a menu connected to it.")]
		GroupedActions,
		/// <summary>
		/// TextLabel, Namespace, User and Text are aliases of Label and share its value.
		/// </summary>
		[XmlEnum("Label"),					Description("Just a label for the user.")]
		Label,
		
		/// <summary>
		/// Right and Left are fillers, not buttons; Right with AlignLeft gives real right
		/// alignment.
		/// </summary>
		[XmlEnum("Right"),					Description("*FILLER* to the right; use with AlignLeft to do 'actual' right alignment.")]
		Right,
		/// <summary>
		/// Left, Right and Spacer are three separate values even though all three describe filler.
		/// </summary>
		[XmlEnum("Left"),					Description("*FILLER* to the left.")]
		Left,
		/// <summary>
		/// HorizontalSpacer, an alias at the end, equals Spacer.
		/// </summary>
		[XmlEnum("Spacer"),					Description("*FILLER*, take the space needed.")]
		Spacer,
		/// <summary>
		/// PageSize, an alias at the end, equals Paging, so a page-size item and the paging buttons
		/// have the same type value.
		/// </summary>
		[XmlEnum("Paging"),					Description("Cross-track paging buttons [new button hits, previous, here, next, last]")]
		Paging,
		/// <summary>
		/// Logout is its own member here, separate from FieldType.Logout. The two enums do not
		/// share numbers.
		/// </summary>
		[XmlEnum("Logout"),					Description("Logout button.")]
		Logout,

		/// <summary>
		/// CompositePicklist, Field, DropDown, DataField, VisibilityPicklist and Column are aliases
		/// of Picklist.
		/// </summary>
		[XmlEnum("Picklist"),				Description("Create a Picklist in the toolbar or on the query for dynamically created pages")]
		Picklist,

		/// <summary>
		/// DateRange and DatePicker are separate values, with no aliases shown for either.
		/// </summary>
		[XmlEnum("DateRange"),				Description("Create date range picker to adjust scope of the track")]
		DateRange,

		/// <summary>
		/// This is a toolbar item value, not the FieldType.DatePicker member. The two are in
		/// different enums with different numbers.
		/// </summary>
		[XmlEnum("DatePicker"),				Description("Create date picker to view an appropriate picklist")]
		DatePicker,

		/// <summary>
		/// Needs a form that inherits IFormSystemFilters, per the description.
		/// </summary>
		[XmlEnum("SystemFilters"),			Description("Restrict results in current track or view using filters provided by the system, the form must inherit IFormSystemFilters")]
		SystemFilters,

		/// <summary>
		/// SystemFiltersCategorized is its own value, so code handling SystemFilters does not match
		/// it unless it checks both.
		/// </summary>
		[XmlEnum("SystemFiltersCategorized"),	Description("System filters, but categorized")]
		SystemFiltersCategorized,

		/// <summary>
		/// LaunchSystemFilter is the last non-alias member. Adding a new member after it, before
		/// the aliases, keeps every existing number unchanged.
		/// </summary>
		[XmlEnum("LaunchSystemFilter"),		Description("A singular system filter button")]
		LaunchSystemFilter,
		// Other names callers give these members.
		TextSearch = Search, Find = Search, SearchPhrase = Search, DefaultFinds = Search, GridSearch = Search, SearchInput = Search,
		/// <summary>
		/// These names are all the Search value. ToString on such a value returns one of the names
		/// that share it, with no guarantee which one.
		/// </summary>
		ElementSearch = Search, GridSearchButton = Search, TEXT_SEARCH_BOX = Search, SearchBox = Search,
		/// <summary>
		/// Because these are constants of the same value, a switch cannot have both case New and
		/// case Button. The compiler rejects them as duplicate case labels.
		/// </summary>
		New = Button, Help = Button, Refresh = Button, EditAndNavigate = Button, AddButton = Button, Pdf = Button,
		Clear = Button, DynamicAction = Button, Close = Button, ViewButton = Button, Action = Button, AddNewButton = Button,
		Tool = Button, Reloader = Button, NewForParent = Button,
		/// <summary>
		/// Toolbar is an alias of Filters, not a separate toolbar kind.
		/// </summary>
		Filter = Filters, ViewFilters = Filters, PicklistFilter = Filters, Toolbar = Filters,
		CompositePicklist = Picklist, Field = Picklist, DropDown = Picklist, DataField = Picklist, VisibilityPicklist = Picklist, Column = Picklist,
		/// <summary>
		/// Seperator, without the trailing space, is an alias of Separator. It is unrelated to the
		/// "Seperator " XmlEnum name.
		/// </summary>
		Seperator = Separator, Hr = Separator, Sep = Separator, Splitter = Separator,
		/// <summary>
		/// ContextMenu, QuickLinks, Menu, BreakDown and GroupedActionButton all take the
		/// GroupedActions value.
		/// </summary>
		ContextMenu = GroupedActions, QuickLinks = GroupedActions, Menu = GroupedActions, BreakDown = GroupedActions, GroupedActionButton = GroupedActions,
		SortLabel = Sort, ResetSort = Sort,
		TextLabel = Label, Namespace = Label, User = Label, Text = Label,
		PageContainer = Launcher, Sidebar = Launcher, ColumnPicker = Launcher, Tab = Launcher,
		HorizontalSpacer = Spacer,
		PageSize = Paging,
		/// <summary>
		/// Empty is 0, the same as None.
		/// </summary>
		Empty = None,
	}
	#endregion

	#region Validation
	/// <summary>
	/// Top is 0, Bottom 1 and AboveCaller 2. Below equals Bottom, 1.
	/// </summary>
	public enum ValidationPositionEnum { Top, Bottom, AboveCaller,
		// Other names callers give these members.
		Below = Bottom,
	}
	#endregion

	#region Grid
	/// <summary>
	/// Value is 0, so an unset column type reads as Value. The order is Button 1, Template 2,
	/// Checkbox 3.
	/// </summary>
	public enum GridColumnType
	{
		Value,
		Button,
		Template,
		Checkbox,
	}
	/// <summary>
	/// None is 0, so an unset option reads as None rather than Show or Hide.
	/// </summary>
	public enum HideShowOption { None, Show, Hide }
	/// <summary>
	/// Hide is 0 and Disable is 1, so an unset security behavior reads as Hide.
	/// </summary>
	public enum SecurityBehaviorType { Hide, Disable,
		// Other names callers give these members.
		Visible = Disable, HardLock = Disable,
		/// <summary>
		/// An alias's meaning is the member it is assigned to, whatever its name suggests. Visible
		/// and HardLock are Disable (1); DenyIfUnauthorized, Normal and
		/// RequiresAtLeastOneSecurityCheckMustPass are Hide (0).
		/// </summary>
		DenyIfUnauthorized = Hide, Normal = Hide, RequiresAtLeastOneSecurityCheckMustPass = Hide,
	}

	/// <summary>
	/// Equal is 0 and is what an unset condition reads as.
	/// </summary>
	public enum ReturnActionConditionEnum { Equal, NotEqual }
	/// <summary>
	/// None is 0, so a row action that is never set does nothing to the row by this value.
	/// </summary>
	public enum LocalBehavior
	{
		/// <summary>
		/// The members run None 0, RemoveRow 1, AddRow 2, DisableRow 3 and ChangeRow 4.
		/// </summary>
		None, RemoveRow, AddRow, DisableRow, ChangeRow //change, disable
	}
	#endregion

	#region Fields
	/// <summary>
	/// SuperSimple is 0, so an unset mode is SuperSimple. The None and TextOnly aliases are that
	/// same value.
	/// </summary>
	public enum HtmlEditorModeEnum
	{
		[Description("Some minor tool buttons")]
		SuperSimple,
		[Description("Basic state functions: Bold, Italic, Underline, Insert URL, Insert Image, Create Bullet List, Create Numbered List")]
		Simple,
		[Description("More than Basics")]
		Intermediate,
		[Description("Super Tool Buttons, Nothing Feels Left Out. The Full HTML Editor enabled")]
		Advanced,
		[Description("Html For Reports feature, the landscape is ready for working with HMTL Tables.")]
		Html_For_Reports,
		// Other names callers give these modes.
		TextOnly = SuperSimple, None = SuperSimple,
		Basic = Simple, Inline = Simple, Message = Simple, JustEditor = Simple, Insert = Simple,
		SimpleButStyling = Intermediate, Toolbar = Intermediate,
		/// <summary>
		/// Full, FullCms, All, AdvancedWithImageUpload and the rest of this group equal Advanced,
		/// 3. Html_For_Reports stays the separate value 4.
		/// </summary>
		Full = Advanced, FullCms = Advanced, FullPowerUser = Advanced, All = Advanced, AllDefaults = Advanced, AdvancedWithImageUpload = Advanced,
		Complex = Advanced, Creator = Advanced, EditMode = Advanced, HtmlSource = Advanced, HtmlHtmlHideHtmlPreview = Advanced,
	}

	/// <summary>
	/// OkCancel is 0 and is the value an unset ConfirmationType reads as. Generic below is the same
	/// value.
	/// </summary>
	public enum ConfirmationType
	{
		OkCancel,
		YesNo,
		Ok,
		Confirm,
		// Other names callers give these members.
		Question = YesNo, Yes = YesNo,
		/// <summary>
		/// Danger and Confirmation equal Confirm, 3.
		/// </summary>
		Danger = Confirm, Confirmation = Confirm,
		Generic = OkCancel,
		/// <summary>
		/// Popup equals Ok, 2.
		/// </summary>
		Popup = Ok,
	}
	/// <summary>
	/// Form is 0, List 1, Fit 2 and Accordion 3. Tree is an alias of List, 1.
	/// </summary>
	public enum LayoutType { Form, List, Fit, Accordion,
		// Other names callers give these members.
		Tree = List,
	}
	/// <summary>
	/// Only three values exist: Form 0, Fit 1 and Column 2. Every alias below maps to one of them;
	/// for example, Grid2x2 and Horizontal are both Column, 2.
	/// </summary>
	public enum FieldSetLayout { Form, Fit, Column,
		// Other names callers give these members.
		Anchor = Form, Vertical = Form, Anchor95 = Form, Anchored = Form, Simple = Form, AnchoredWithLabels = Form,
		FormLayout = Form, Stacked = Form, Block = Form, Plain = Form, Small1st1stAnchor = Form, FieldSet = Form,
		Normal = Form, Fieldset = Form, Standard = Form, anchor = Form, Portrait = Form, vbox = Form,
		Bound = Form, Qtip = Form, FlexStretchyWithControls = Form, Vertically = Form, Basic = Form, VBox = Form,
		OneColumnStacked = Form, Anchorcontainer = Form, Fields = Form, Stack = Form, Anchor95Height400 = Form, SingleColumn = Form,
		AnchorLayout = Form, FormWithVerticalSwinging = Form, Label = Form, VerticalIndent = Form, OnTop = Form, QuickAdd = Form,
		CenterAlign = Form, NoBorder = Form, Anchor100 = Form, SchemaLayout1 = Form, AboveFirst = Form, FormWithLabel = Form,
		StackedFields = Form, VerticalTight = Form, PropertyFields = Form, TopToBottom = Form, Fieldset95 = Form,
		Horizontal = Column, HorizontalWrap = Column, HorizontalMultiColumn = Column, Inline = Column, FlowPanel = Column, Columns2 = Column,
		ThreeColumn = Column, Row = Column, HorizontalRow100 = Column, SideLabels = Column, Column2 = Column, ColumnsAndRows = Column,
		ColumnLayout = Column, Columns12 = Column, ACROSS = Column, FormPerRow = Column, HorizontalContainer = Column, HORIZONTAL = Column,
		FlowHorizontal = Column, HorizontalBox = Column, StretchHorizontal = Column, TwoColumns = Column, InlineTitle = Column, TwoColumn = Column,
		Table = Column, Form2Col = Column, FloatWrap = Column, Hbox = Column, FormRow = Column, HorizontalSplit = Column,
		FlowForm = Column, AutoFlow = Column, HorizontalWrapped = Column, MultiColumn = Column, GridColumns2 = Column, MultipleRow = Column,
		HorizontalAccordionOrdered = Column, VerticalHorizontal = Column, VerticalInline = Column, OneHori = Column, Grid2x2 = Column, FileBrowse = Column,
		ColumnFlow = Column, Grid = Column, GridRow = Column, Grid2 = Column, AnchoredAcross = Column, HzCollapsibleForm = Column,
		HorizontalBottom = Column, Table2Across = Column, Columns = Column, HorizontalSplitAndSelfContained = Column, HorizontalWithRightLabel = Column,
		/// <summary>
		/// Fill, FixedSize, Panel and the rest of this group take Fit's value, 1.
		/// </summary>
		Fill = Fit, AutoFit = Fit, FitHorizontalContentOnly = Fit, FixedSize = Fit, FillVertical = Fit, FitVertical = Fit,
		FitToSearchAndCreate = Fit, WithoutChrome = Fit, Panel = Fit, Full = Fit, Fixed = Fit, OneField = Fit,
		OneCell = Fit, FitTwoLabelAndInput = Fit, HorizontalFill = Fit, ExactFill = Fit,
	}

	/// <summary>
	/// This is not a flags enum. The combined members are separate numbers: Left 0, Top 1, Right 2,
	/// Inner 3, LeftAndInner 4, TopAndInner 5 and RightAndInner 6. Left | Inner gives 3, which is
	/// Inner, not LeftAndInner.
	/// </summary>
	public enum LabelAlign
	{
		Left,			Top,			Right,			Inner,
		LeftAndInner,	TopAndInner,	RightAndInner
	}

	/// <summary>
	/// Static is 0, Dynamic 1, JIT 2 and Finder 3. Alter sits between Dynamic and JIT and equals 1,
	/// and JIT still follows as 2 because the next implicit value counts on from the previous
	/// member.
	/// </summary>
	public enum PicklistMode
	{
		/// <remarks/>
		Static,
		/// <remarks/>
		Dynamic,
		// Items that follow another field (DynamicPropertyName), so asked for when that field changes.
		Alter = Dynamic,
		/// <remarks/>
		JIT,
		/// <remarks/>
		Finder,
		// Other names callers give the Static mode.
		Dropdown = Static, DropDown = Static, Select = Static, Single = Static, Combo = Static, Local = Static,
		/// <summary>
		/// Everything in this long list equals Static, 0, except where a line assigns a different
		/// member.
		/// </summary>
		Required = Static, RecordToPicklist = Static, Editable = Static, Simple = Static, List = Static, Edit = Static,
		SelectList = Static, UserPickable = Static, ForeignKey = Static, SelectIdOnly = Static, ListAndEdit = Static,
		Readonly = Static, Normal = Static, Strict = Static, ByID = Static,
		Selectable = Static, Read = Static, Picklist = Static, PrimaryKey = Static, Override = Static, ForEdit = Static,
		SingleSelect = Static, Fixed = Static, ConfigOverride = Static, DisplayOnly = Static, Picker = Static, Default = Static,
		Selector = Static, ListOnly = Static, OfflineSearchFromEmpty = Static, PickOnly = Static, ComboBox = Static,
		NoSearchNotFreeForm = Static, DropDownList = Static, OnlyExisting = Static, SingleSelectEditable = Static, Free = Static, ChangeOnly = Static,
		Inline = Static, LimitItems = Static, OpenText = Static, QuickAdd = Static, New = Static,
		OneClick = Static, ID = Static, E = Static, ReadWrite = Static, AddLink = Static,
		DISPLAY = Static, ForeignKeyIntKey = Static, GetText = Static, SelectOne = Static, ForeignKeyReadOnlyIfNotNew = Static, Linq = Static,
		Display = Static, ForeignKeyCheck = Static, Admin = Static, Create = Static, ManyToOne = Static, Key = Static,
		MultiSelect = Static, Fill = Static, OnlyPicklist = Static, Type = Static, OpenTextSelect = Static, View = Static,
		ViewOnly = Static, AsDropdownButton = Static, UsingPicklistView = Static, Custom = Static, OneWay = Static, SendKey = Static,
		CanCreateNew = Static, Values = Static, AutoPopulateListOfPicklistOptionsInAutoRenderedField = Static, PopulateOnly = Static, Set = Static, SelectFromPicklist = Static,
		PicklistOrNew = Static, Combobox = Static, Fastchange = Static, Flat = Static, OneToManyChild = Static, DisplayFromTextBox = Static,
		ReferenceField = Static, PickListDivWithInputHidden = Static, Name = Static, TextBoxOnEmpty = Static, Unfiltered = Static, Selection = Static,
		AddOrToggleExisting = Static, Both = Static, OptionsBox = Static, Choose = Static, Partial = Static, Restricted = Static,
		NiceName = Static, DropDownOnly = Static, HardSelect = Static, SingleSelection = Static, PicklistPlus = Static, NotSortable = Static,
		Enumeration = Static, HasNoNew = Static, Verbose = Static, MayCreate = Static, Modify = Static, Limit = Static,
		/// <summary>
		/// Anchored is assigned Dynamic, 1, even though it sits among the Static aliases.
		/// </summary>
		PrimaryKeyShowKeyValue = Static, Anchored = Dynamic, DescriptionValue = Static, GetDescription = Static, EditList = Static, TitleAndIcon = Static,
		ChangeNotAppend = Static, PickFromAllDontAdd = Static, Multiple = Static, ModifyOnly = Static, Light = Static, Able = Static,
		ForeignKeyPicklist = Static, AnchorField = Static, FullStyle = Static, Append = Static, RequiredPKAndNumberOrRequiredPKAndArray = Static, CurrentIfSelectedOrCurrentAs = Static,
		ForceSelection = Static, PrimaryKeyToText = Static, Full = Static, String = Static, Quick = Static, Content = Static,
		Fast = Static, SelectOrCreate = Static, DDLOnly = Static, Add = Static, PageEdit = Static, NoSearch = Static,
		EditableComboBox = Static, Hybrid = Static, Selectonly = Static, Displayed = Static, ForeignKeySingleSelectALL = Static, FrontAndBack = Static,
		RequireExistingSelection = Static, In = Static, EditInPlaceDropDown = Static, Id = Static, ForeignKeyMode = Static, SistirPicklist = Static,
		VisibleRequired = Static, StraightList = Static, EditPicklist = Static, PickListItem = Static, AnEditorIsRequirement = Static, UsePicklistExtension = Static,
		SELECT = Static, Client = Static, ByKey = Static, AsDropDownList = Static, AsReadOnly = Static, KeyAndDisplay = Static,
		RADIO = Static, BoundValueReadOnly = Static, DROPDOWN = Static, OnlyValue = Static, GalsanexPick = Static, HasANew = Static,
		CannotAddNew = Static, MemberOfClassShowForeignKeyValue = Static, AlwaysAdd = Static, NoOp = Static, LOCAL = Static, Enforced = Static,
		OptionGroups = Static, Replace = Static, ViewImmediately = Static, ByField = Static, SelectOnlyOnePickerAndThenClose = Static, NewOnly = Static,
		Individual = Static, Field = Static, ValueAndNameJson = Static, Options = Static, SelectGuidOnly = Static, IdLookBothField = Static,
		CannotCreateNew = Static, Update = Static, Insert = Static, Immutable = Static, WithNull = Static, Value = Static,
		Input = Static, AllowNewValues = Static, DetailStyle = Static, Grid = Static, NoFinder = Static, Sortable = Static,
		NonSortableNonSearchableNonMultipleGrid = Static, MapToCorrespondingReferenceProperty = Static, ValueIsTextNotID = Static, Named = Static, PickList = Static, Many_To_One = Static,
		Object = Static, CreateOnRead = Static, DROPDOWNLIST = Static, SingleOption = Static, EditingOnly = Static, ComboDropdown = Static,
		// Other names callers give the Dynamic mode.
		Optional = Dynamic, DynamicPostback = Dynamic, GridAwareAutoFilter = Dynamic, Master = Dynamic, AjaxWithDynamicProperty = Dynamic, DynamicList = Dynamic, Dependent = Dynamic,
		Tree = Dynamic, PropertyFilter = Dynamic, DataDependent = Dynamic, FilterResults = Dynamic, Hierarchy = Dynamic, Linked = Dynamic,
		OnlyShowRelatedItemsMode = Dynamic, LinkedDynamic = Dynamic, PostBack = Dynamic, DynamicProperty = Dynamic, DynamicFilter = Dynamic, Mastered = Dynamic,
		FilterOnly = Dynamic, Negotiated = Dynamic, HiddenFilterable = Dynamic, Cascade = Dynamic, OnlyShowForeignKeyAfterRetrievingForDisplay = Dynamic, Relational = Dynamic,
		DataSource = Dynamic, WaterfallableAttachToSibling = Dynamic, FilterableSelect = Dynamic, DataAware = Dynamic, DynamicByAnotherProperty = Dynamic, DynamicLoadTypeDown = Dynamic, ChangeGridView = Dynamic,
		/// <summary>
		/// ReadOnly, SelectOnly and DropWithHidden equal Dynamic, 1, despite their names.
		/// </summary>
		ReadOnly = Dynamic, SelectOnly = Dynamic, DropWithHidden = Dynamic,
		// Other names callers give the JIT mode.
		Remote = JIT, Search = JIT, AutoComplete = JIT, Autocomplete = JIT, SearchAndShow = JIT, Lookup = JIT,
		/// <summary>
		/// These aliases all equal JIT, 2.
		/// </summary>
		Auto = JIT, AlwaysQuery = JIT, TransparentQuery = JIT, AutoCompleteOnly = JIT, TypeAheadAndPick = JIT, QueryList = JIT,
		Typeahead = JIT, LookUp = JIT, AutocompleteAndDropDown = JIT, TypeAhead = JIT, SearchableWithIdAccessor = JIT, LookupTable = JIT,
		LookupOnly = JIT, AJAX = JIT, SearchOnFull = JIT, Server = JIT, PicklistAuto = JIT, Automatic = JIT,
		/// <summary>
		/// _server is a valid C# identifier and, like the names around it, equals JIT.
		/// </summary>
		Query = JIT, FinderJIT = JIT, AutocompleteStrict = JIT, _server = JIT, JustInTime = JIT, AutoSuggestSingle = JIT,
		REMOTE = JIT, JITService = JIT, LookupText = JIT, TypeAndPick = JIT, LookupField = JIT, AutoSelectAndSearch = JIT,
		AutocompleteOnly = JIT, DataFetch = JIT, CanSearchNotFreeForm = JIT, OnDemand = JIT, TypeAheadAndCreateNew = JIT, JITDisplay = JIT,
		OfflimitsSearchPageAndFocusJITOutputOnPrimaryKeyUsingTraitsPickList = JIT, Callback = JIT, AttachToEndOfQuery = JIT, ServerSide = JIT, StartWith = JIT, SearchAndView = JIT,
		Progressive = JIT, AutoCompleteJQ = JIT, AutoOneMode = JIT, SearchWithinPicklist = JIT, ShowButtonOrDropdownOrTypeAdvanceSearch = JIT, SearchOnCreate = JIT,
		JITSingle = JIT, Match = JIT, AutocompleteSelect = JIT, HasSearch = JIT, Smart = JIT, EditWithSearch = JIT,
		TypeDownOnlyAllowSelected = JIT, TermSpecified = JIT, SupplyJITCached = JIT, AutoMapFromText = JIT,
		// Other names callers give the Finder mode.
		Find = Finder, FinderOnly = Finder, Popup = Finder, FinderEdit = Finder, Dialog = Finder, AutocompleteWithFinder = Finder,
		/// <summary>
		/// These names equal Finder, 3, the highest PicklistMode value.
		/// </summary>
		Locate = Finder, NewWindow = Finder, SearchViewOnly = Finder, FinderValueOnly = Finder, TextPickAndFind = Finder, PopupWindow = Finder,
		PopUpNew = Finder, AjaxModal = Finder, ListEditModal = Finder, ModalPopupAdd = Finder, UseViewFinder = Finder, AllowSearchPageAndPickListSearch = Finder,
		SelectObjectWithPopup = Finder, AsFinder = Finder, ADDRESSBOOK = Finder, SearchAndCRUD = Finder, ModalPicklist = Finder, ManageLink = Finder,
		FinderAllowSave = Finder, PickThenManage = Finder, ADVANCED = Finder, SearchableListWithModalEditor = Finder, SelectableMustFindSpecified = Finder,
	}

	/// <summary>
	/// The change a data-aware rule applies to a field or container when a property matches a
	/// value.
	/// </summary>
	public enum DataAwareChangeTypeEnum
	{
		/// <remarks/>
		Hide,
		/// <remarks/>
		Show,
		/// <remarks/>
		Disable,
		/// <remarks/>
		Enable,
		/// <remarks/>
		RefreshSubview,
		/// <summary>
		/// The values run Hide 0, Show 1, Disable 2, Enable 3, RefreshSubview 4, ChangeTitle 5,
		/// DisableAndChangeTitle 6 and RefreshField 7. The Fast helpers pick Hide when HideOn is
		/// true and Show otherwise.
		/// </summary>
		ChangeTitle,
		DisableAndChangeTitle,
		RefreshField,
		// Other names callers give these members.
		Visible = Show, Equal = Show, Equals = Show, Visibility = Show, DependentShow = Show, Is = Show, ValueIsEqual = Show,
		/// <summary>
		/// An alias takes the value of the member it is assigned to, whatever its name says.
		/// </summary>
		DisplayWhenPropertyNameEqualsValue = Show, HideIfNotEqual = Show, MakeVisibleIfHaveValueElseMakeInvisible = Show, VisibilityToggle = Show, Value_Chosen_To = Show, LookupMatchValue = Show,
		/// <summary>
		/// HasValue and ShowWhenNotNull are Hide, 0, not Show.
		/// </summary>
		VisibilityIfValueEquals = Show, HasValue = Hide, EqualTo = Show, ShowIf = Show, ShowWhenValueIs = Show, ShowWhenNotNull = Hide,
		ShowWhenEqual = Show, Value = RefreshSubview, Ignore = Hide, DisplayByValue = Show, RequiresMatchingProperty = Show, HideIfNot = Show,
		ShowWhen = Show, ShowItem = Show, IsTruthy = Show, AnswerEqualTo = Show, ShowIfEqual = Show,
		PropertyValue = Show, ShowWhenNull = Show, ShowHide = Show, IsEqualTo = Show, ShowOnlyWhenValue = Show, Matches = Show,
		ShowOrHide = Show, SelfAwareInParent = Show, SHOW_HIDE = Show, FieldValueEquals = Show, PropertyEquals = Show, IfTrue = Show,
		IfHasValue = Hide, ShowFormItem = Show, Dependant = Show, VisibilityIfValueExists = Hide, DoNotChange = Hide, ItemDisplay = Show,
		ChangeVisibilityShow = Show, VisibilityTo = Show, EqualToValue = Show, OnSelected = Show, Shown = Show, ShowIfTrue = Show,
		MeetsCondition = Show, showhide = Show, IfNoValue = Show, CssClassVisibility = Show, ShowOrHideOnChange = RefreshSubview, ShowOnValue = Hide,
		Compare = Show, ShowIfValue = Show, HasAnItem = Hide, IfExists = Show, PropertyHasValue = Hide, VisibleWhenEquals = Show,
		HasValueOrNotEmpty = RefreshSubview, ComparisonResult = Show, MessageBox = Hide, MatchValue = Show, Include = Show, ShowOnEqual = Show,
		/// <summary>
		/// TargetValue is Disable, 2. IsFalsey is Hide, 0.
		/// </summary>
		ValueIsEqualTo = Show, AppearsIfEqual = Show, Bool = Show, IsFalsey = Hide, TargetValue = Disable, OnTrue = Show,
		/// <summary>
		/// ValueIs is ChangeTitle, 5.
		/// </summary>
		valueEquals = Show, GotValidData = RefreshSubview, ContainerIsNull = Show, Exists = Hide, ValueIs = ChangeTitle, MakeVisible = Show,
		HideIfDifferent = Show, Local = Show, DisplayWhenMatch = Show, Empty = Hide, Label = Hide, List = Hide,
		IsMatch = Show, ALL_EXCEPT_AFTER_DELETE = Show, Min = Hide, NotNullValue = Hide, Full = Hide, Container = Hide,
		/// <summary>
		/// None is Show, 1, so it is not the zero value of this enum; Hide is.
		/// </summary>
		None = Show, DataEqualsValue = Show, HaveAValue = RefreshSubview,
		Hidden = Hide, IsNot = Hide, HideWhenEqual = Hide, HideWhenPropertyNameEqualsValue = Hide, DoesntExist = Show, IsNotValue = Hide,
		IsNotIn = Hide, ValueIsNot = Show, HideIfSame = Hide, VisibilityIfValueDoesNotEqual = Hide, HideOnNoValueOrValue = Show, ShowIfNotValue = Hide,
		HideField = Hide, HideWhenValueIs = Hide, NotDisplayWhenPropertyNameEqualsValue = Hide, NotEqual = Hide, DependentHide = Hide, HideFormWhenEmpty = Hide,
		DataNotEqualsValue = Hide, ShowWhenNotEqual = Hide, NotVisible = Hide, NotEqualTo = Hide, HideIfPropertyEquals = Hide, NotEqualTypeEqual = Hide,
		NotEquals = Hide, IsNotEqualTo = Hide, Collapsed = Hide, HideThisElement = Hide, NotExists = Show, ValueIsNotEqual = Hide,
		RemoveWhenMatch = Hide, Remove = Hide, DoesNotEqual = Hide, RemoveFromDom = Hide, NotMatch = Hide, Never = Hide,
		Exclude = Hide, HideOnEqual = Hide, HideOnValue = Hide, ChangeVisibilityHide = Hide, HideByValue = Hide, HIDE = Hide,
		VisibilityOff = Hide, HideAndClear = Hide, Blank = Hide, IsNotNull = Hide, DataIsNotBlank = Hide, IsNotBlank = Hide,
		ReadOnlyUnlessPropertyHasValue = Enable, EnableOn = Enable, Enabled = Enable, EnableDisable = Disable, EnabledWhenOther = Enable, EnableProperty = Enable,
		DependentEnable = Enable,
		ValueChanged = RefreshSubview, Greedy = RefreshSubview, RefreshWhenPropertyNameChanges = RefreshSubview, Change = RefreshSubview, RegularValueChange = Show, Refresh = RefreshSubview,
		OtherPropertyValueChangesTo = Show, RefreshConnectedView = RefreshSubview, Changed = RefreshSubview, ChangedFrom = RefreshSubview, Reload = RefreshSubview, RefreshSubView = RefreshSubview,
		Realization = RefreshSubview, ForceChange = RefreshSubview, AlwaysRefresh = RefreshSubview, DataChangeEnded = RefreshSubview, AppendLine = RefreshSubview, RUN_REACTION = RefreshSubview,
		IsChanged = RefreshSubview, Any = RefreshSubview, AnyChange = RefreshSubview, refresh = RefreshSubview, Update = RefreshSubview, GetNewData = RefreshSubview,
		PropertyCountChanged = RefreshSubview, UpdateUI = RefreshSubview, RefreshAndWaitAny = RefreshSubview, PreferChanges = Hide, ReRender = RefreshSubview, CHANGE = RefreshSubview,
		EmbiggenOnly = RefreshSubview, EnterViewState = Disable, Additive = RefreshSubview, RenderOnChange = RefreshSubview, Merge = RefreshSubview, DependentRefresh = RefreshSubview,
		InstanceOfViewChanges = RefreshSubview, Always = RefreshSubview, Reactive = RefreshSubview, ReloadLocal = RefreshSubview, RenderOnlyIfTheseValues = Show, AlwaysRunOnChange = RefreshSubview,
		BindCompleted = RefreshSubview, Parent_PropertyChanged = RefreshSubview, OnDataFieldChanged = RefreshSubview, HoldChanges = Show,
		PropertyWasSetToValueBySetter = Show, ChangePropertyValue = Show, Reset = RefreshField, Set = RefreshField, Clear = RefreshField, ClearWhenEqual = RefreshField,
		RefreshProperty = RefreshField, SettingTheField = RefreshField, SetValue = RefreshField, SetTo = RefreshField, UnsetTo = RefreshField, ClearPropertyValue = RefreshField,
		FilterByProperty = RefreshField, Nullify = RefreshField, Populate = RefreshField, ClearValue = RefreshField, FilterPicklist = RefreshField,
		/// <summary>
		/// ReadOnly, Disabled and MakeReadOnly (below) are Enable, 3, while DisableOn and
		/// DisableIfEqual are Disable, 2. Go by the assigned member.
		/// </summary>
		ReadOnly = Enable, DisableOn = Disable, DisableOnValue = Disable, Disabled = Enable, Block = Show, DisableFormWhenValue = Disable,
		DisableIfNull = Disable, DisableIfEqual = Disable, ReadOnlyIfEqual = Disable, MakeReadOnly = Enable, NotAvailableIfSame = Disable, DisableFieldset = Disable,
		/// <summary>
		/// ReadonlyButTitled and DisableWithTitle both equal DisableAndChangeTitle, 6.
		/// </summary>
		ReadonlyButTitled = DisableAndChangeTitle, DisableWithTitle = DisableAndChangeTitle,
		ChangeTemplate = ChangeTitle, ChangeTitleContents = ChangeTitle,
	}


	/// <summary>
	/// String is 0, Boolean 1, Integer 2, Float 3, Money 4, Date 5, DateTime 6, Time 7, Guid 8 and
	/// Nil 9.
	/// </summary>
	public enum PrimitiveType
	{
		String,
		Boolean,
		Integer,
		Float,
		Money,
		Date,
		DateTime,
		Time,
		Guid,
		Nil,
		// Other names callers give these members.
		Bool = Boolean, BOOL = Boolean, BooleanAsNumber = Boolean, Bit = Boolean, Boolean_String = Boolean, TBoolean = Boolean,
		BooleanCombo = Boolean, BoolStringTrueIsChecked = Boolean, Trool = Boolean, XBoolType = Boolean, Checkbox = Boolean,
		/// <summary>
		/// Id equals Integer, 2, so an identifier typed as Id is treated like any integer by value.
		/// </summary>
		Int = Integer, IntegerType = Integer, INT = Integer, Int32 = Integer, PrimitiveInteger = Integer, Id = Integer,
		/// <summary>
		/// Unknown, Auto, List and Enum below all equal String, 0, the value an unset PrimitiveType
		/// also reads as.
		/// </summary>
		Unknown = String, Text = String, StringType = String, SHORT_TEXT = String, Auto = String, List = String,
		STRING = String, Type_Char = String, PreJsonString = String, Enum = String,
		GUID = Guid, AnyGuid = Guid,
		/// <summary>
		/// There is no separate decimal value. DECIMAL, Decimal, Number and Numeric all equal
		/// Float, 3, while Money stays 4.
		/// </summary>
		DECIMAL = Float, Decimal = Float, Number = Float, Numeric = Float,
		DATETIME = DateTime,
	}


#endregion

	#region ContainerTypes
	/// <summary>
	/// Kinds of container a layout can nest; Horizontal is the one used for rows above.
	/// </summary>
	public enum ContainerType
	{
		/// <summary>
		/// Container is 0 and Horizontal 1. Fast.Horizontal sets ContainerType.Horizontal in its
		/// constructor.
		/// </summary>
		Container,			Horizontal,			Tabs,		TabItem,
		Fieldset,			Calendar,			Accordion,	Menu,		BoxForm,
		Chat,
		// Other names callers give these members.
		FullFloatingLeft = Container, Vertical = Container,
		/// <summary>
		/// ColumnContainer equals Horizontal, 1. FullFloatingLeft and Vertical above equal
		/// Container, 0.
		/// </summary>
		ColumnContainer = Horizontal,
	}

	/// <summary>
	/// Kinds of item in a layout; the template class above reports itself as Container.
	/// </summary>
	public enum LayoutFieldType
	{
		/// <summary>
		/// Container is 0, so an unset LayoutFieldType reads as Container, the same value
		/// Fast.Fields.Template reports.
		/// </summary>
		Container,			Field,				View,		Grid,		Tree,
		MenuTree,			Map,				List,		Viewport,	IFrame,
		HtmlLayout
	}
	#endregion

	#region Maps
	/// <summary>
	/// BackToPreviousState is the only member, so it is also the zero value.
	/// </summary>
	public enum MapToolbarItemType
	{
		/// <remarks/>
		BackToPreviousState,
	}
	/// <summary>
	/// ShowPopup is 0, so an unset click behavior shows a popup.
	/// </summary>
	public enum MapMarkerClickBehavior
	{
		/// <remarks/>
		ShowPopup,
		/// <remarks/>
		ChangeCommand,
	}

	/// <summary>
	/// Normal is 0, Satellite 1 and Hybrid 2.
	/// </summary>
	public enum MapDisplayType
	{
		/// <remarks/>
		Normal,
		/// <remarks/>
		Satellite,
		/// <remarks/>
		Hybrid,
	}
	#endregion

	#region Icons
	/// <summary>
	/// CSS class names for icons and button styles, used by labels and buttons.
	/// </summary>
	public static class IconSet
	{
		#region Actions: Undos
		/// <summary>
		/// These are const, so each value is copied into the code that uses it at build time.
		/// Changing a string here needs the projects that use it rebuilt. Fast.Horizontal.Clickable
		/// writes "tw-icon-save" as a literal for its Save button, so that button does not follow
		/// this constant.
		/// </summary>
		public const string Save = "tw-icon-save";
		public const string SaveAndClose = "tw-icon-saveandclose";
		public const string SaveAndContinue = "tw-icon-saveandcontinue";
		public const string BigSave = "tw-icon-bigsave";
		public const string SaveAndAddNew = "tw-icon-saveandnew";
		public const string SaveAndNewPerson = "tw-icon-saveandnewperson";
		public const string SaveAndNext = "tw-icon-saveandnext";
		public const string Advanced = "tw-icon-advanced";
		public const string SaveFile = "tw-icon-save-file";
		public const string SaveDisk = "tw-icon-save-disk";
		public const string Download = "tw-icon-download";
		public const string SaveAndUseDefaultTimes = "tw-icon-saveanddefaulttimes";
		public const string SaveAndChangeTimes = "tw-icon-saveandchangetimes";
		public const string Edit = "tw-icon-edit";
		public const string EditRelation = "tw-icon-edit-relation";
		public const string Delete = "tw-icon-delete";
		public const string Undelete = "tw-icon-undelete";
		public const string Copy = "tw-icon-copy";
		public const string Apply = "tw-icon-apply";
		public const string Help = "tw-icon-help";
		public const string Open = "tw-icon-open";
		public const string OpenAlt = "tw-icon-open-alt";
		public const string Close = "tw-icon-close";
		/// <summary>
		/// Fast.Horizontal.Clickable writes "tw-icon-cancel" as a literal for its Cancel button, so
		/// changing this constant leaves that button unchanged.
		/// </summary>
		public const string Cancel = "tw-icon-cancel";
		public const string AddNew = "tw-icon-addnew";
		public const string AttachResource = "tw-icon-attachresource";
		public const string AddToBatch = "tw-icon-addtobatch";
		public const string AddFromTemplate = "tw-icon-addfromtemplate";
		public const string AddPerson = "tw-icon-addperson";
		/// <summary>
		/// The class strings do not always follow the constant names; AttachExistingProduct uses
		/// "tw-icon-addexistingproduct". Search by the class string when finding uses in CSS.
		/// </summary>
		public const string AttachExistingProduct = "tw-icon-addexistingproduct";
		public const string AttachNewProduct = "tw-icon-addnewproduct";
		public const string Logout = "tw-icon-logout";
		public const string Login = "tw-icon-login";
		public const string SendNewEmail = "tw-icon-sendnewemail";
		public const string SendNewEmailAlternate = "tw-icon-sendnewemail-alternate";
		public const string SendNewEmailSquare = "tw-icon-sendnewemail-square";
		public const string SendNow = "tw-icon-sendnow";
		public const string CloudUpload = "tw-icon-cloudupload";
		public const string CloudDownload = "tw-icon-clouddownload";
		public const string SendNowAlternate = "tw-icon-sendnow-alternate";
		public const string Attach = "tw-icon-attach";
		public const string Activate = "tw-icon-activate";
		public const string Deactivate = "tw-icon-deactivate";
		public const string Search = "tw-icon-search";
		public const string Query = "tw-icon-query";
		public const string Go = "tw-icon-go";
		public const string Clear = "tw-icon-clear";
		/// <summary>
		/// RemoveFromBatch below has this same string.
		/// </summary>
		public const string Remove = "tw-icon-remove";
		/// <summary>
		/// Shares its class with Remove, so both show the same icon.
		/// </summary>
		public const string RemoveFromBatch = "tw-icon-remove";
		public const string Minus = "tw-icon-minus";
		public const string MinusSquare = "tw-icon-minus-square";
		public const string MinusSquareAlternate = "tw-icon-minus-square-alternate";
		public const string ToggleOff = "tw-icon-toggle-off";
		public const string ToggleOn = "tw-icon-toggle-on";
		public const string Payment = "tw-icon-payment";
		public const string Merge = "tw-icon-merge";
		public const string Split = "tw-icon-split";
		public const string Transfer = "tw-icon-transfer";

		/// <summary>
		/// AutomaticInstallments and ManualInstallments use the shorter classes "tw-icon-automatic"
		/// and "tw-icon-manual".
		/// </summary>
		public const string AutomaticInstallments = "tw-icon-automatic";
		public const string ManualInstallments = "tw-icon-manual";
		public const string EditPerson = "tw-icon-editperson";
		/// <summary>
		/// EditPersonRelationship maps to "tw-icon-editrelationship", without "person".
		/// </summary>
		public const string EditPersonRelationship = "tw-icon-editrelationship";
		public const string ViewLatest = "tw-icon-viewlatest";
		public const string ViewNotes = "tw-icon-viewnote";
		public const string Refresh = "tw-icon-refresh";
		public const string MoveToNextWorkflowState = "tw-icon-movetonextstate";
		public const string Export = "tw-icon-export";
		public const string ExportSquare = "tw-icon-export-square";
		public const string ExportToYahoo = "tw-icon-export-yahoo";
		public const string ExportToGoogle = "tw-icon-export-google";
		public const string ExportToICS = "tw-icon-export-ics";
		public const string Cancellation = "tw-icon-cancellation";

		public const string First = "tw-icon-first";
		public const string Last = "tw-icon-last";
		/// <summary>
		/// Previous uses "tw-icon-prev", not the full word.
		/// </summary>
		public const string Previous = "tw-icon-prev";
		public const string Next = "tw-icon-next";

		public const string Print = "tw-icon-print";

		public const string MarkComplete = "tw-icon-mark-complete";
		public const string MarkCompleteAuto = "tw-icon-mark-complete-auto";
		public const string MarkCompleteBulk = "tw-icon-mark-complete-bulk";

		/// <summary>
		/// Created maps to "tw-icon-creation".
		/// </summary>
		public const string Created = "tw-icon-creation";
		public const string Ownership = "tw-icon-ownership";

		/// <summary>
		/// Not an icon: this is the button style pair used for the Save and Cancel buttons in
		/// editable rows.
		/// </summary>
		public const string NiceButton = "tw-nice-button btn-minier";

		public const string Map = "tw-icon-map";
		public const string Default = "tw-icon-default";
		public const string Tree = "tw-icon-tree";
		public const string Grid = "tw-icon-grid";

		//Help System
		public const string Feature = "tw-icon-help-feature";
		/// <summary>
		/// The help constants share the "tw-icon-help-feature" prefix, with one extra segment each.
		/// </summary>
		public const string FeatureProcedure = "tw-icon-help-feature-procedure";
		public const string FeatureContent = "tw-icon-help-feature-content";
		public const string FeatureModule = "tw-icon-help-feature-module";
		public const string HelpVideo = "tw-icon-help-video";
		public const string HelpButton = "tw-icon-help-button";

		//Reports
		public const string PrintReport = "tw-print-report";
		public const string MailingLabels = "tw-icon-mailing-labels";
		public const string HouseholdMailingLabels = "tw-icon-household-mailing-labels";
		public const string SalutationMailingLabels = "tw-icon-salutation-mailing-labels";

		//Other
		public const string Checklist = "tw-icon-checklist";
		public const string Tag = "tw-icon-tag";
		public const string MassTag = "tw-icon-mass-tag";
		public const string QuickAdd = "tw-icon-quick-add";
		public const string QuickView = "tw-icon-quick-view";

		//People
		public const string Person = "tw-icon-person";
		public const string People = "tw-icon-people";
		public const string Alumnus = "tw-icon-alumnus";
		public const string Child = "tw-icon-child";
		public const string School = "tw-icon-school";
		public const string Teacher = "tw-icon-teacher";
		public const string Folder = "tw-icon-folder";
		public const string FolderOpen = "tw-icon-folder-open";
		public const string Inquiries = "tw-icon-inquiries";
		public const string Filters = "tw-icon-filters";

		//Large Objects
		public const string Donation = "tw-icon-donation";
		public const string Check = "tw-icon-check";
		public const string OrderEdit = "tw-icon-order-edit";
		public const string Calculator = "tw-icon-calculator";

		//Extras
		public const string Select = "tw-icon-select";
		public const string Globe = "tw-icon-globe";
		public const string Book = "tw-icon-book";
		public const string Bullhorn = "tw-icon-bullhorn";
		public const string Impersonate = "tw-icon-impersonate";
		public const string Chain = "tw-icon-chain";
		
		public const string Launch = "tw-icon-launch";
		public const string Proceed = "tw-icon-proceed";
		public const string ChevronLeft = "tw-icon-chevron-left";
		public const string ChevronRight = "tw-icon-chevron-right";

		public const string Comment = "tw-icon-comment";
		/// <summary>
		/// The "Alternate" constants add "-o" to the base class, for example "tw-icon-comment" and
		/// "tw-icon-comment-o".
		/// </summary>
		public const string CommentAlternate = "tw-icon-comment-o";
		public const string Comments = "tw-icon-comments";
		public const string CommentsAlternate = "tw-icon-comments-o";
		public const string Commenting = "tw-icon-commenting";
		public const string CommentingAlternate = "tw-icon-commenting-o";

		public const string User = "tw-icon-user";
		public const string UserCircle = "tw-icon-user-circle";
		public const string UserCircleAlternative = "tw-icon-user-circle-o";
		public const string UserPlus = "tw-icon-user-plus";
		public const string ThumbsUp = "tw-icon-thumbs-up";
		public const string UserSecret = "tw-icon-user-secret";
		public const string UserTimes = "tw-icon-user-times";

		public const string Truck = "tw-icon-truck";
		public const string Ambulance = "tw-icon-ambulance";
		public const string HeartBeat = "tw-icon-heartbeat";
		public const string Hospital = "tw-icon-hospital";
		public const string Medkit = "tw-icon-medkit";
		public const string Heart = "tw-icon-heart";
		public const string HeartAlternative = "tw-icon-heart-o";
		public const string Stethoscope = "tw-icon-stethoscope";

		public const string AddressCard = "tw-icon-address-card";
		public const string AddressCardAlternative = "tw-icon-address-card-o";
		public const string AddressBook = "tw-icon-address-book";
		public const string AddressBookAlternative = "tw-icon-address-book-o";
		public const string IDcard = "tw-icon-id-card";
		public const string IDcardAlternative = "tw-icon-id-card-o";

		public const string Futbol = "tw-icon-futbol-o";
		/// <summary>
		/// SoccerBall and Futbol are different strings, so they name two classes, not one.
		/// </summary>
		public const string SoccerBall = "tw-icon-soccer-ball-o";
		public const string ShoppingBasket = "tw-icon-shopping-basket";
		public const string ShoppingCart = "tw-icon-shopping-cart";
		public const string ShoppingBag = "tw-icon-shopping-bag";
		public const string Archive = "tw-icon-archive";
		public const string HandShake = "tw-icon-hand-shake-o";
		public const string Diamond = "tw-icon-diamond";
		public const string CreditCard = "tw-icon-credit-card";
		/// <summary>
		/// CreditCardAlternative adds "-alt", not the "-o" used by the other Alternative constants.
		/// </summary>
		public const string CreditCardAlternative = "tw-icon-credit-card-alt";
		public const string Star = "tw-icon-star";
		public const string StarAlternative = "tw-icon-star-o";
		public const string StarHalf = "tw-icon-star-half";
		public const string StarHalfEmpty = "tw-icon-star-half-empty";
		public const string USD = "tw-icon-usd";
		/// <summary>
		/// USD and Dollar are separate classes with different strings.
		/// </summary>
		public const string Dollar = "tw-icon-dollar";
		public const string Money = "tw-icon-money";
		public const string FortAwesome = "tw-icon-fort-awesome";


		public const string Wrench = "tw-icon-wrench";
		public const string Calendar = "tw-icon-calendar";
		public const string CalendarCheck = "tw-icon-calendar-check";
		public const string Household = "tw-icon-household";
		public const string Bullseye = "tw-icon-bullseye";
		public const string Eraser = "tw-icon-eraser";
		/// <summary>
		/// Database is the last constant in the class.
		/// </summary>
		public const string Database = "tw-icon-database";

		#endregion
	}
	#endregion
}
