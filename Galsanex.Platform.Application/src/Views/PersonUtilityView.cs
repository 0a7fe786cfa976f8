/*
 * Describes an admin utilities screen for people, addresses, students, donors and filters as
 * configuration properties, and each getter builds a new object on every read. State properties
 * pair a command with a layout command. The layout properties at the end carry the same layout
 * command strings, which is how a state reaches its form. Action properties call a method on a
 * nested App type by name. Link properties open a command on another view in a window. The general
 * form's buttons refer to these properties by name as strings, so a renamed property needs its
 * button renamed too.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Linq;
using System.Web.Script.Serialization;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Inherits ViewConfiguration. The DataField properties hold the values that the two forms list
	/// in their DataFields and show through template placeholders; the command and layout
	/// properties keep no state between reads.
	/// </summary>
	public class PersonUtilityView : ViewConfiguration
	{

		/// <summary>
		/// Shown below the title in the compare-filters template through the {{FilterID}}
		/// placeholder, and listed in that form's DataFields.
		/// </summary>
		[DataField]
		public Guid FilterID
		{
			get;
			set;
		}

		/// <summary>
		/// The only field here marked DoNotEncode; the compare-filters template places it inside an
		/// h3 element.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string Title
		{
			get;
			set;
		}

		/// <summary>
		/// Shown in its own div at the end of the compare-filters template; nothing in this class
		/// assigns it.
		/// </summary>
		[DataField]
		public string ErrorMessage
		{
			get;
			set;
		}

		/// <summary>
		/// Count and Milliseconds fill the template line '{{Count}} results in {{Milliseconds}}ms',
		/// so a Count of 12 and Milliseconds of 340 display as '12 results in 340ms'.
		/// </summary>
		[DataField]
		public int Count
		{
			get;
			set;
		}

		/// <summary>
		/// The template prints this with an 'ms' suffix; as an int it tops out at 2,147,483,647,
		/// roughly 24.8 days.
		/// </summary>
		[DataField]
		public int Milliseconds
		{
			get;
			set;
		}

		/// <summary>
		/// Every read returns PermissionHelper.CurrentUserName. The empty setter accepts
		/// assignments but discards them, so the next read still returns the helper's value. This
		/// is the only entry in the general utilities form's DataFields.
		/// </summary>
		[DataField]
		public string UserName {
			get {
				return PermissionHelper.CurrentUserName;
			}
			set {
			}
		}

		

		#region State Commands
			
		/// <summary>
		/// State that opens the general utilities form. The lambda hands back its argument
		/// unchanged, so unlike CompareFilters no method on an App type is named here.
		/// </summary>
		public StateConfiguration PersonGeneralUtilities
		{
			get
			{
				StateConfiguration config = new StateConfiguration();
				config.Command = "PERSONGENERALUTILITIES";
				// Must stay equal to the LayoutCommand in PersonGeneralUtilitiesForm, since the
				// state and its form are tied only by this string.
				config.LayoutCommand = "PERSONGENERALUTILITIESFORM";
				config.Label = LabelConfiguration.TextOnly("General Person Utilities");
				config.Method =  MethodConfiguration.LambdaMethod((p) =>p);
				
				
				
				
				return config;
			}
		}

		/// <summary>
		/// State whose layout is CompareFiltersForm, matched by 'COMPAREFILTERSFORM', and whose
		/// method is TestFiltersAgainstEachOther on Filter.App.
		/// </summary>
		public StateConfiguration CompareFilters
		{
			get
			{
				StateConfiguration config = new StateConfiguration();
				config.Command = "COMPAREFILTERS";
				config.LayoutCommand = "COMPAREFILTERSFORM";
				config.Label = LabelConfiguration.TextOnly("Compare TPA Filters to JalmeVo Filters");
				// The method is named by a plain string, so the compiler will not flag a rename of
				// TestFiltersAgainstEachOther.
				config.Method =  MethodConfiguration.MethodInvoke(typeof(Filter.App),"TestFiltersAgainstEachOther");
				
				
				
				
				return config;
			}
		}

		#endregion // State Commands
		


		
		#region Action Commands
			

		/// <summary>
		/// Action behind the 'Remove Unused Addresses' button. It calls DeleteUnused on
		/// Address.App, sets CausesDataChange, lists Address as its operated-on type and gives a
		/// wait message as its mask.
		/// </summary>
		public ActionConfiguration UnusedAddresses
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "UNUSEDADDRESSES";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Address.App),"DeleteUnused");
				
				
					// Set to true on every action property in this class.
					config.CausesDataChange = true;
			
			
				// A one-element list; each action here declares exactly one type.
				config.OperatingOnTypes = new List<Type>(new Type[] { 
					typeof(Address)
				});	
				config.Mask = "Removing Unused Addresses, Please Wait...";
				
				return config;
			}
		}

		

		/// <summary>
		/// Calls FixUnordered on Guardian.App for the 'Order Guardians lacking Order' button, with
		/// Guardian as its declared type.
		/// </summary>
		public ActionConfiguration UnorderedGuardians
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "UNORDEREDGUARDIANS";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Guardian.App),"FixUnordered");
				
				
					config.CausesDataChange = true;
			
			
				config.OperatingOnTypes = new List<Type>(new Type[] { 
					typeof(Guardian)
				});	
				config.Mask = "Ordering Guardians...";
				
				return config;
			}
		}

		

		/// <summary>
		/// The command string 'UNUSEDPHONES' differs from the property name; the general form's
		/// button refers to the property name UnusedPhoneNumbers, not to this command.
		/// </summary>
		public ActionConfiguration UnusedPhoneNumbers
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "UNUSEDPHONES";
				config.Method = MethodConfiguration.MethodInvoke(typeof(PhoneNumber.App),"DeleteUnused");
				
				
					config.CausesDataChange = true;
			
			
				config.OperatingOnTypes = new List<Type>(new Type[] { 
					typeof(PhoneNumber)
				});	
				config.Mask = "Removing Unused Phone Numbers, Please Wait...";
				
				return config;
			}
		}

		

		/// <summary>
		/// Calls FixMissingAddresses on InquiryJoin.App while declaring Address as the operated-on
		/// type; the method's owner and OperatingOnTypes are set separately.
		/// </summary>
		public ActionConfiguration FixMissingInquiryAddresses
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "FIXMISSINGINQUIRYADDRESSES";
				config.Method = MethodConfiguration.MethodInvoke(typeof(InquiryJoin.App),"FixMissingAddresses");
				
				
					config.CausesDataChange = true;
			
			
				config.OperatingOnTypes = new List<Type>(new Type[] { 
					typeof(Address)
				});	
				config.Mask = "Fixing Missing Inquiry Addresses, Please Wait...";
				
				return config;
			}
		}

		

		/// <summary>
		/// Calls AssignAddressesForThoseLacking on Student.App and declares AddressJoin, not
		/// Address, as its type. Its command 'STUDENTMISSINGADDRESS' is singular while the property
		/// name is plural.
		/// </summary>
		public ActionConfiguration StudentsMissingAddress
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "STUDENTMISSINGADDRESS";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Student.App),"AssignAddressesForThoseLacking");
				
				
					config.CausesDataChange = true;
			
			
				config.OperatingOnTypes = new List<Type>(new Type[] { 
					typeof(AddressJoin)
				});	
				config.Mask = "Assigning Addresses to Students w/o Address.....";
				
				return config;
			}
		}

		

		/// <summary>
		/// The only action whose command string is mixed case and identical to its property name;
		/// it calls RecalcSalutations on Address.App.
		/// </summary>
		public ActionConfiguration AddressesRecalcSalutations
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "AddressesRecalcSalutations";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Address.App),"RecalcSalutations");
				
				
					config.CausesDataChange = true;
			
			
				config.OperatingOnTypes = new List<Type>(new Type[] { 
					typeof(Address)
				});	
				config.Mask = "Fixing missing Address Salutations.....";
				
				return config;
			}
		}

		

		/// <summary>
		/// Calls FullReconcileOfGuardiansAndPersonJoins on PersonJoin.App and declares PersonJoin.
		/// Here Method is assigned last, after Mask, instead of right after Command.
		/// </summary>
		public ActionConfiguration ReconcileGuardiansAndPersonJoins
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "RECONCILEGUARDIANSANDPERSONJOINS";
				
				
					config.CausesDataChange = true;
			
			
				config.OperatingOnTypes = new List<Type>(new Type[] { 
					typeof(PersonJoin)
				});	
				config.Mask = "Reconciling Guardians and Related People";
				config.Method = MethodConfiguration.MethodInvoke(typeof(PersonJoin.App),"FullReconcileOfGuardiansAndPersonJoins");
				return config;
			}
		}

		

		#endregion // Action Commands
		
		
		#region Composed State Commands
		
		/// <summary>
		/// Link to the 'MERGESTUDENTS' command of AdmissionAndEnrollmentUtilityView; it is the only
		/// link here that also sets a LayoutCommand, 'MERGESTUDENTSFORM'.
		/// </summary>
		public ViewLinkConfiguration MergeStudents
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.AdmissionAndEnrollmentUtilityView);
				config.Command = "MERGESTUDENTS";
				config.LayoutCommand = "MERGESTUDENTSFORM";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		/// <summary>
		/// Opens the 'DUPLICATES' command of DonorProfileView in a window; like every link here it
		/// sets no label, method or mask.
		/// </summary>
		public ViewLinkConfiguration DuplicateDonorProfiles
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.DonorProfileView);
				config.Command = "DUPLICATES";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		/// <summary>
		/// One of four links to DonationUtilityView, each choosing a different command:
		/// SETDONORPROFILEGREETINGS, ADDSPOUSES, DERIVEOLDPLEDGES and RECALCULATEALLDONORPROFILES.
		/// </summary>
		public ViewLinkConfiguration SetDonorProfileGreetings
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.DonationUtilityView);
				config.Command = "SETDONORPROFILEGREETINGS";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		public ViewLinkConfiguration AddSpouses
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.DonationUtilityView);
				config.Command = "ADDSPOUSES";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		/// <summary>
		/// Targets MergeView nested in PersonView with command 'POSSIBLES'; the 'Find Duplicate
		/// People' button refers to this property.
		/// </summary>
		public ViewLinkConfiguration PersonDuplicates
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.PersonView.MergeView);
				config.Command = "POSSIBLES";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		public ViewLinkConfiguration MergeTypes
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.TypesUtilityView);
				config.Command = "TYPEMERGES";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		public ViewLinkConfiguration MergeAddresses
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.APEUtilityView);
				config.Command = "DUPLICATEADDRESSES";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		/// <summary>
		/// StudentActiveReconcile, SetActiveStudents, CreateAlumni and CloseWorkflows all target
		/// StudentUtilityView and differ only in Command.
		/// </summary>
		public ViewLinkConfiguration StudentActiveReconcile
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.StudentUtilityView);
				config.Command = "ACTIVERECONCILE";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		/// <summary>
		/// The command is 'SETINACTIVE' and its button is labelled 'Make Students Inactive',
		/// although the property name says SetActive.
		/// </summary>
		public ViewLinkConfiguration SetActiveStudents
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.StudentUtilityView);
				config.Command = "SETINACTIVE";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		public ViewLinkConfiguration CreateAlumni
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.StudentUtilityView);
				config.Command = "CREATEALUMNI";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		public ViewLinkConfiguration CloseWorkflows
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.StudentUtilityView);
				config.Command = "CLOSEWORKFLOWS";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		public ViewLinkConfiguration DeriveOldPledges
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.DonationUtilityView);
				config.Command = "DERIVEOLDPLEDGES";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		
		public ViewLinkConfiguration RecalculateAllDonorProfiles
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(Galsanex.Platform.Application.Views.DonationUtilityView);
				config.Command = "RECALCULATEALLDONORPROFILES";
				config.Launch = LaunchConfiguration.Window;
				return config;
			}
		}
		#endregion

		#region Layouts

					
			
	/// <summary>
	/// Form reached from CompareFilters through 'COMPAREFILTERSFORM'. It lists five data fields and
	/// renders them through a single template field inside an inline list.
	/// </summary>
	public LayoutConfiguration CompareFiltersForm
	{
		get
		{
			FormConfiguration config = new FormConfiguration();
			config.LayoutCommand = "COMPAREFILTERSFORM";
			config.Label = LabelConfiguration.TextOnly("Compare TPA Filters to JalmeVo Filters");
			// Each name matches a DataField property and a {{...}} placeholder in the template
			// below.
			config.DataFields = new List<string>(new [] {"Title","ErrorMessage","Count","Milliseconds","FilterID"});
			config.CssClass = "tw-dashboard-container clearfix";
			config.Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
			{
				new InlineListConfiguration()
				{
					// Title goes in an h3 and FilterID in a paragraph, followed by the
					// count-and-time line and then the error message.
					Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
					FieldConfiguration.TemplateField("<h3>{{Title}}</h3><p>{{FilterID}}</p><div>{{Count}} results in {{Milliseconds}}ms</div><div>{{ErrorMessage}}</div>")
				}				
				)} 
			});
			
			return config;
		}
	}
				
			
	/// <summary>
	/// Form reached from PersonGeneralUtilities through 'PERSONGENERALUTILITIESFORM'. It groups
	/// buttons into six non-collapsible fieldsets: general, address, student, teacher, donor and
	/// filter. Each fieldset holds one horizontal container at Anchor100 with WithAutoFlex(3).
	/// </summary>
	public LayoutConfiguration PersonGeneralUtilitiesForm
	{
		get
		{
			FormConfiguration config = new FormConfiguration();
			config.LayoutCommand = "PERSONGENERALUTILITIESFORM";
			config.Label = LabelConfiguration.TextOnly("General People Utilities");
			// UserName is the only data field this form lists.
			config.DataFields = new List<string>(new [] {"UserName"});
			config.CssClass = "tw-dashboard-container clearfix";
			// Buttons refer to command properties by name, such as 'UnusedPhoneNumbers' or
			// 'MergeStudents', so a button and its property must be renamed together. The label
			// and CSS class set only the button's text, icon and styling.
			config.Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
			{
				new FieldSetConfiguration()
				{
					// In the general fieldset, the person-duplicates and type-merge buttons name
					// link properties that open other views. The phone-number, guardian
					// reconciliation and guardian ordering buttons name action properties of this
					// class.
					Label = LabelConfiguration.TextOnly("General Utilities"), 
					Collapsed = false, 
					Collapsible = false,
					Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
					{
					FieldConfiguration.Button("PersonDuplicates", LabelConfiguration.TextAndIcon("Find Duplicate People","icon-book")).WithCssClass("btn-primary tw-metro-button longtxt")	,
					FieldConfiguration.Button("UnusedPhoneNumbers", LabelConfiguration.TextAndIcon("Remove Unused Phone Numbers","icon-book")).WithCssClass("btn-pink tw-metro-button longtxt")	,
					FieldConfiguration.Button("MergeTypes", LabelConfiguration.TextAndIcon("Merge Types","icon-book")).WithCssClass("btn-info tw-metro-button longtxt")	,
					FieldConfiguration.Button("ReconcileGuardiansAndPersonJoins", LabelConfiguration.TextAndIcon("Reconcile Related People and Guardians","icon-book")).WithCssClass("btn-purple tw-metro-button longtxt")	,
					FieldConfiguration.Button("UnorderedGuardians", LabelConfiguration.TextAndIcon("Order Guardians lacking Order","icon-book")).WithCssClass("btn-success tw-metro-button longtxt")	
					})
					).WithAutoFlex(3)
				}				
				)} 
				,
				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Address Utilities"), 
					Collapsed = false, 
					Collapsible = false,
					Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
					{
					FieldConfiguration.Button("MergeAddresses", LabelConfiguration.TextAndIcon("Merge Addresses","icon-book")).WithCssClass("btn-pink tw-metro-button longtxt")	,
					FieldConfiguration.Button("AddressesRecalcSalutations", LabelConfiguration.TextAndIcon("Assign Saluations and Greetings to Addresses","icon-book")).WithCssClass("btn-purple tw-metro-button longtxt")	,
					FieldConfiguration.Button("UnusedAddresses", LabelConfiguration.TextAndIcon("Remove Unused Addresses","icon-book")).WithCssClass("btn-success tw-metro-button longtxt")	,
					FieldConfiguration.Button("FixMissingInquiryAddresses", LabelConfiguration.TextAndIcon("Fix Missing Inquiry Addresses","icon-book")).WithCssClass("btn-primary tw-metro-button longtxt")	
					})
					).WithAutoFlex(3)
				}				
				)} 
				,
				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Student Utilities"), 
					Collapsed = false, 
					Collapsible = false,
					Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
					{
					FieldConfiguration.Button("MergeStudents", LabelConfiguration.TextAndIcon("Merge Duplicate Students","icon-book")).WithCssClass("btn-info tw-metro-button longtxt")	,
					FieldConfiguration.Button("SetActiveStudents", LabelConfiguration.TextAndIcon("Make Students Inactive","icon-book")).WithCssClass("btn-danger tw-metro-button longtxt")	,
					FieldConfiguration.Button("StudentActiveReconcile", LabelConfiguration.TextAndIcon("Reconcile Student Active-ness","icon-book")).WithCssClass("btn-pink tw-metro-button longtxt")	,
					FieldConfiguration.Button("CreateAlumni", LabelConfiguration.TextAndIcon("Create Alumni from Students","icon-book")).WithCssClass("btn-purple tw-metro-button longtxt")	,
					FieldConfiguration.Button("StudentsMissingAddress", LabelConfiguration.TextAndIcon("Assign Addresses to Students w/o Address","icon-book")).WithCssClass("btn-warning tw-metro-button longtxt")	
					})
					).WithAutoFlex(3)
				}				
				)} 
				,
				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Teacher Utilities"), 
					Collapsed = false, 
					Collapsible = false,
					Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
					{
					FieldConfiguration.Button("AssignCoreTeachers", LabelConfiguration.TextAndIcon("Assign Core Teachers","icon-book")).WithCssClass("btn-info tw-metro-button longtxt")	
					})
					).WithAutoFlex(3)
				}				
				)} 
				,
				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Donor Utilities"), 
					Collapsed = false, 
					Collapsible = false,
					Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
					{
					FieldConfiguration.Button("DuplicateDonorProfiles", LabelConfiguration.TextAndIcon("Find Duplicate Donor Profiles","icon-book")).WithCssClass("btn-info tw-metro-button longtxt")	,
					FieldConfiguration.Button("RecalculateAllDonorProfiles", LabelConfiguration.TextAndIcon("Recalc All Donor Profile Greetings and Giving Name","icon-book")).WithCssClass("btn-info tw-metro-button longtxt")	,
					FieldConfiguration.Button("AddSpouses", LabelConfiguration.TextAndIcon("Add Spouses to Donor Profiles","icon-book")).WithCssClass("btn-success tw-metro-button longtxt")	,
					FieldConfiguration.Button("DeriveOldPledges", LabelConfiguration.TextAndIcon("Derive Old Pledge Information","icon-book")).WithCssClass("btn-success tw-metro-button longtxt")	
					})
					).WithAutoFlex(3)
				}				
				)} 
				,
				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Filter Utilities"), 
					Collapsed = false, 
					Collapsible = false,
					Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
					{
					FieldConfiguration.Button("CompareFilters", LabelConfiguration.TextAndIcon("Compare Filters","icon-book")).WithCssClass("btn-info tw-metro-button longtxt")	
					})
					).WithAutoFlex(3)
				}				
				)} 
			});
			
			// A new FormConfiguration, with a new tree of fieldsets and buttons, is returned on
			// each read of this property.
			return config;
		}
	}
	
		#endregion // Layouts
	}
}
