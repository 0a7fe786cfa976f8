/*
 * Declares the inquiry record's data fields and adds admission-scoped and class-of-scoped screen
 * states to the inquiry view. The attributes on each field drive the grid, forms, picklists,
 * search and the defaults for new records. Each scoped configuration starts from a base
 * configuration (Grid, GridForm, New, NewForm, Edit, EditForm or Delete) passed through
 * RunAdjustment, then sets its own Command or LayoutCommand. The LayoutCommand strings pair each
 * state with its form: for example, ForAdmission sets "FORADMISSIONFORM", which ForAdmissionForm
 * also sets. The admission grid points its toolbar, context menu and double-click at the other
 * ForAdmission members, so those names must stay in step.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System;
using System.Text.RegularExpressions;
using Galsanex.Common.Lib.Security;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using static Galsanex.Common.Lib.Application.NewValue;

namespace Galsanex.Platform.Application.Views
{
	public partial class InquiryView : CrudViewBaseSimple<
		Inquiry, Inquiry.Full, Inquiry.App, tw_Inquiry, Guid>
    {
        [DataField, Sortable, Searchable, NiceName("Custom Form")]
        public string MetaDataGroupTitle { get; set; }

		/// <summary>
		/// SpecialValue.Now fills new records with the current time, and DoNotConvertDateTime is
		/// set so the stored value is not converted.
		/// </summary>
		[DataField, NiceName("Date Of Inquiry"), Sortable, NewValue(SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime), DoNotConvertDateTime, DoNotEncode, IsRequired]
		public virtual System.DateTime DateOfInquiry { get; set; }

		/// <summary>
		/// The picklist is in ReadOnly mode but has AllowNew, so a category outside
		/// InquiryTypePickList can be typed and confirmed with Enter, as EmptyText says. The value
		/// is limited to 50 characters.
		/// </summary>
		[DataField, NiceName("Inquiry Category"), Sortable, Searchable, NewValue(""), DoNotEncode, StringLength( 50 ), PicklistField(PicklistName = typeof(InquiryTypePickList), Tooltip = "List of Inquiry Types", EmptyText="Select from list or Type a new name and hit 'Enter'", Mode=PicklistMode.ReadOnly, AllowNew = true), IsRequired]
		public virtual System.String InquiryType { get; set; }

        /// <summary>
        /// This field is a non-nullable, required Guid. The ForeignKey attribute shows the
        /// Program's Title through InquiryForTitle. FinderEditMapJSON maps this field onto
        /// ProgramID when the program finder is used.
        /// </summary>
        [DataField, Sortable, PicklistField(PicklistName = typeof(Program.ProgramPickList), AllowNew = false, FinderEditMapJSON = @"{""InquiryFor"":""ProgramID""}", JITDisplayPropertyName="InquiryForTitle", EmptyText="Select a program from list or create new", Tooltip = "List of Programs", ListWidth = 150), ForeignKey( typeof( Program ), "Title", "InquiryForTitle", "Inquiry For" ), NiceName("Program Inquiring About"), DoNotEncode, IsRequired]
		public virtual Guid InquiryFor { get; set; }

		/// <summary>
		/// This is the display partner of InquiryFor, named as the third ForeignKey argument there.
		/// The other *Title properties below pair with their *ID fields in the same way.
		/// </summary>
		[DataField, Sortable, Searchable]
		[NiceName("Inquiry For")]
		public String InquiryForTitle { get; set; }

		[DataField, NiceName("Source of Inquiry"), Sortable, Searchable, NewValue(""), DoNotEncode, StringLength( 50 ), PicklistField(PicklistName = typeof(InquiryMethodPickList), Tooltip = "List of Inquiry Sources", EmptyText="Select from list or Type a new name and hit 'Enter'", Mode=PicklistMode.ReadOnly, AllowNew = true), IsRequired]
		public virtual System.String InquiryMethod { get; set; }

		/// <summary>
		/// New inquiries default to "Active". AllowNew is false, so only statuses from
		/// InquiryStatusPickList can be chosen.
		/// </summary>
		[DataField, NiceName("Inquiry Status"), Sortable, DoNotEncode, NewValue("Active"), PicklistField(PicklistName = typeof(InquiryStatusPickList), AllowNew = false, EmptyText="Select an inquiry status from list")]
		public virtual System.String InquiryStatus { get; set; }

		[DataField, NiceName("Firstname"), Sortable, Searchable, NewValue(""), DoNotEncode, StringLength( 100 ), IsRequired]
		public virtual System.String Firstname { get; set; }

		[DataField, NiceName("Lastname"), Sortable, Searchable, NewValue(""), DoNotEncode, StringLength( 100 ), IsRequired]
		public virtual System.String Lastname { get; set; }

		[DataField, NiceName("Gender"), Sortable, NewValue(""), DoNotEncode, GenderPickList]
		public virtual System.String Gender { get; set; }

		/// <summary>
		/// Only workflows from WorkflowsWithoutChildrenPickList are offered. The finder maps this
		/// field onto WorkflowID.
		/// </summary>
		[DataField, NiceName("Workflow Group"), Sortable, ForeignKey(typeof(Workflow), "Title", "ParentWorkflowTitle", "ParentWorkflow"), DoNotEncode, PicklistField(PicklistName = typeof(WorkflowsWithoutChildrenPickList), Mode = PicklistMode.ReadOnly, FinderType = typeof(WorkflowView), FinderEditMapJSON = @"{""ParentWorkflowID"":""WorkflowID""}")]
		public virtual Guid? ParentWorkflowID { get; set; }

		[DataField, Sortable, Searchable]
		[NiceName("Parent Workflow")]
		public String ParentWorkflowTitle { get; set; }

		[DataField, NiceName("Heard About"), Sortable, ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "HeardAbout"), DoNotEncode, PicklistField(PicklistName = typeof(HeardAbout.HeardAboutPickList), Mode = PicklistMode.ReadOnly, FinderType = typeof(HeardAboutView), Tooltip = "List of Sources")]
		public virtual Guid? HeardAboutID { get; set; }

		[DataField, Sortable, Searchable]
		[NiceName("Heard About")]
		public String HeardAboutTitle { get; set; }

		[DataField, NiceName("Heard About Other"), Sortable, NewValue(""), DoNotEncode]
		public virtual System.String HeardAboutOther { get; set; }

		[DataField, NiceName("Heard About Date"), Sortable, DoNotConvertDateTime, DoNotEncode]
		public virtual System.DateTime? HeardAboutDate { get; set; }

		[DataField, NiceName("Class Of"), Sortable, ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of"), DoNotEncode, PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.ReadOnly)]
		public virtual Guid? ClassOfID { get; set; }

		[DataField, Sortable, Searchable]
		[NiceName("Class Of")]
		public String ClassOfTitle { get; set; }

		[DataField, NiceName("Student"), Sortable, ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student"), DoNotEncode, PicklistField(PicklistName = typeof(AllStudentsPickList), Mode = PicklistMode.ReadOnly)]
		public virtual Guid? StudentID { get; set; }

		[DataField, Sortable, Searchable]
		[NiceName("Student")]
		public String StudentTitle { get; set; }

		/// <summary>
		/// DynamicPropertyName ties the admission picklist to StudentID. The title shown is the
		/// Admission's AdmittedDate. ForAdmission matches rows on this field, and the
		/// admission-scoped new and edit forms remove it.
		/// </summary>
		[DataField, NiceName("Use Existing Admission"), Sortable, ForeignKey(typeof(Admission), "AdmittedDate", "UseExistingAdmissionTitle", "Use Existing Admission"), DoNotEncode, PicklistField(PicklistName = typeof(AdmissionsForInquiryPickList), Mode = PicklistMode.ReadOnly, DynamicPropertyName = "StudentID")]
		public virtual Guid? UseExistingAdmissionID { get; set; }

		[DataField, Sortable, Searchable]
		[NiceName("Use Existing Admission")]
		public String UseExistingAdmissionTitle { get; set; }

		[DataField, NiceName("Academic Year Interested In"), Sortable, ForeignKey(typeof(SuperTerm), "Code", "SuperTermTitle", "Academic Year"), DoNotEncode, PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.ReadOnly)]
		public virtual Guid? SuperTermID { get; set; }

		[DataField, Sortable, Searchable]
		[NiceName("Academic Year")]
		public String SuperTermTitle { get; set; }

		/// <summary>
		/// Created and Modified default to the current time and are Disabled, so the form shows
		/// them but does not let the user edit them.
		/// </summary>
		[DataField, NiceName("Created"), Sortable, DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime), NewValue(SpecialValue.Now), DoNotEncode, Disabled, IsRequired]
		public virtual System.DateTime Created { get; set; }

		[DataField, NiceName("Created By"), Sortable, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[DataField, NiceName("Modified"), Sortable, DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime), NewValue(SpecialValue.Now), DoNotEncode, Disabled, IsRequired]
		public virtual System.DateTime Modified { get; set; }

		[DataField, NiceName("Modified By"), Sortable, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		[DataField, NiceName("Date Of Birth"), Sortable, DoNotEncode, DoNotConvertDateTime]
		public virtual System.DateTime? DateOfBirth { get; set; }

		[DataField, NiceName("Tracking Data"), Searchable, NewValue(""), IsTextArea, DoNotEncode]
		public virtual System.String TrackingData { get; set; }

        /// <summary>
        /// The template reads AdmittedDate from the __view context, giving the header the
        /// admission's date. NewForAdmissionForm puts this header at the top of its form.
        /// </summary>
        [TemplateField]
		public string NewForAdmissionTemplate { get { return "<div class='tw-info-header'>Add Inquiry to Admission <b>{{#with __view}}{{AdmittedDate}}{{/with}}</b></div>"; } }

		public virtual StateConfiguration ForAdmission
		{
			get
			{
				// Starts from the normal grid state and changes only the command, the layout and
				// the data method.
				var c = RunAdjustment( Grid );
				c.Command = "FORADMISSION";
				c.LayoutCommand = "FORADMISSIONFORM";
				// Rows come from Inquiry.App.GetByUseExistingAdmissionID, with
				// UseExistingAdmissionID as the property matched against the type being operated
				// on.
				c.Method = MethodConfiguration.MethodInvoke( typeof(Inquiry.App), "GetByUseExistingAdmissionID");
				c.OperatingOnTypeMatchPropertyName = "UseExistingAdmissionID";
				return c;
			}
		}
		public virtual LayoutConfiguration ForAdmissionForm
		{
			get
			{
				var c = RunAdjustment( GridForm );
				c.LayoutCommand = "FORADMISSIONFORM";
				// Only items that are GridConfiguration are changed. Any other layout items pass
				// through unchanged.
				c.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						var b = a as GridConfiguration;
						// The UseExistingAdmissionTitle column is dropped from this
						// admission-scoped grid.
						b.ColumnSetup.RemoveBy( "UseExistingAdmissionTitle" );
						// The context-menu Delete now calls DeleteForAdmission and is titled
						// "Remove", the same label DeleteForAdmission itself uses.
						b.ContextMenu.ChangeBy (x => x.PropertyName == "Delete", x => { 
							x.PropertyName = "DeleteForAdmission";
							x.Title = "Remove";
							return x;
						});
						b.DoubleClickPropertyName = "EditForAdmission";
						// The new EditForAdmission entry goes in right after the existing Edit
						// entry. Its PropertyName is not "Edit", so the ChangeBy below retitles
						// only the original Edit item.
						b.ContextMenu.InsertAfter( x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAdmission", Title="Edit " } );
						b.ContextMenu.ChangeBy (x => x.PropertyName == "Edit", x => { 
							x.Title="Edit Relationship to ";
							return x;
						});
						return b;
					}
				);
				// The toolbar New button is pointed at the admission-scoped state.
				c.TopToolbar.ChangePropertyName( "New", "NewForAdmission" );
				// A default sort is applied only when the adjusted form has no InitialSort of its
				// own.
				if (c.InitialSort == null) AdjustGridSort(c);
				c.TopToolbar.ChangePropertyName( "Delete", "DeleteForAdmission" );
				c.Label = LabelConfiguration.TextOnly( "Inquiries" );
				// Some layouts have no bottom toolbar, so it is checked for null before the Tree
				// button is removed.
				if (c.BottomToolbar != null) c.BottomToolbar.RemoveBy( "Tree" );
				// Focus is worked out only after all item changes, so it reflects the final
				// layout.
				c.FocusPropertyName = FirstFocusableField(c.Items);
				return c;
			}
		}
		public virtual StateConfiguration NewForAdmission
		{
			get
			{
				var c = RunAdjustment( New );
				c.Command = "NEWFORADMISSION";
				c.LayoutCommand = "NEWFORADMISSIONFORM";
				// A null label text leaves only the add-new icon on the button.
				c.Label = LabelConfiguration.TextAndIcon( null, "tw-icon-addnew" );
				return c;
			}
		}
		public virtual LayoutConfiguration NewForAdmissionForm 
		{ 
			get 
			{ 
				var c = RunAdjustment( NewForm ); 
				c.LayoutCommand = "NEWFORADMISSIONFORM";
				// The UseExistingAdmissionID field is removed from this form.
				c.Items.RemoveBy( "UseExistingAdmissionID" );
				c.Label.Text = "Add Inquiry to Admission";
				// Inserting at index 0 puts the admission header above every other field. It is
				// inserted before FirstFocusableField runs at the end of this getter.
				c.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAdmissionTemplate") );
				var propMap = new ParameterMap("InquiryTitle", "InquiryTitle");
				c.Items.ReplaceBy( x => x.PropertyName == "InquiryID", new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly( "Find an existing Inquiry or create a new one..." ),
					Layout = FieldSetLayout.Fieldset,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("InquiryID")
							.WithSize( SizeConfiguration.Anchor95 )
					}
				} );
				// SaveNewAndContinue becomes SaveNewAndNew, and Enter is bound to it, so pressing
				// Enter saves and opens another blank form for the next inquiry.
				c.TopToolbar.ChangePropertyName( "SaveNewAndContinue", "SaveNewAndNew" );
				c.TopToolbar.SetEnter( "SaveNewAndNew" );
				c.FocusPropertyName = FirstFocusableField(c.Items);
				return  c;
			} 
		}
		public virtual StateConfiguration EditForAdmission
		{
			get
			{
				var c = RunAdjustment( Edit );
				c.Command = "EDITFORADMISSION";
				c.LayoutCommand = "EDITFORADMISSIONFORM";
				// Like NewForAdmission, this state keeps only an icon with no label text.
				c.Label = LabelConfiguration.TextAndIcon( null, "tw-icon-edit" );
				return c;
			}
		}
		public virtual LayoutConfiguration EditForAdmissionForm
		{
			get
			{
				var c = RunAdjustment( EditForm );
				c.LayoutCommand = "EDITFORADMISSIONFORM";
				// As in the new form, the admission link field is removed from this form.
				c.Items.RemoveBy( "UseExistingAdmissionID" );
				// This form marks its first focus field with MarkFirstFocusField instead of
				// setting FocusPropertyName as the grid and new forms do.
				MarkFirstFocusField(c.Items);
				return  c;
			}
		}
		public virtual ActionConfiguration DeleteForAdmission
		{
			get
			{
				// This is the target of the renamed Delete entries in the grid's context menu and
				// top toolbar.
				var c = RunAdjustment( Delete );
				c.Command = "DELETEFORADMISSION";
				c.Label.Text = "Remove";
				return c;
			}
		}
		public virtual StateConfiguration ForClassOf
		{
			get
			{
				var c = RunAdjustment( Grid );
				c.Command = "FORCLASSOF";
				c.LayoutCommand = "FORCLASSOFFORM";
				// The class-of grid follows the ForAdmission pattern: rows come from
				// GetByClassOfID and are matched on ClassOfID.
				c.Method = MethodConfiguration.MethodInvoke( typeof(Inquiry.App), "GetByClassOfID");
				c.OperatingOnTypeMatchPropertyName = "ClassOfID";
				return c;
			}
		}
    }
}
