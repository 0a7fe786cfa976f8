/*
 * Person.Full extends Person with display, contact, enrollment, donor, form and pronoun fields
 * plus join collections. Two pick lists turn the results of Person.App.Search into PickListItem
 * entries: each label is a name followed by contact details, and each value is a PersonID. Both
 * GetItems methods read an optional ParameterDictionary key. "SelectTop" limits the rows from the
 * first one, "Search" matches Name and SearchName, and sorting defaults to Lastname. The second
 * list also filters by PersonID or OtherPersonID when no search is given, and it ignores the
 * short-label flag that the first list honours.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using System.Web.Security;


/* DataContext */
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.SqlClient;

/* Extensions */
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

/* Exceptions */


using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, Data.tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, ITaskable, ITitleExpression<Data.tw_Person>, IParentFinderTitleExpression<Data.tw_Person>
	{
		public partial class Full: Person, IExtend<Person, Full>
		{
			[ DataField ]
			[ NiceName("Heard About") ]
			public string HeardAboutTitle { get; set; }
			
			[ DataField ]
			[ NiceName("Custom Form") ]
			public string MetaDataGroupTitle { get; set; }
			
			[ DataField ]
			public string PictureData { get; set ; }
						
			public string Description { get; set; }
			public string Notes { get; set; }
			public string StartedOn { get; set; }
			
			public string ParentSystemClassTitle { get; set; }
			
			public Guid? DonorProfileID { get; set; }
			public string DonorProfileTitle { get; set; }
			
			
			public Guid? OtherPersonID { get; set; }
			public string SpouseSearchName { get; set; }
			
			public string SearchName { get; set; }
			
			public string UserName { get; set; }
			public bool Default { get; set; }
			public bool HideTags { get; set; }
			public bool HideRoles { get; set; }
			
			public string ClassTeacher { get; set; }
			
			public bool IsPortalPersonDisplay { get; set; }
			
			public Address MappingAddress { get; set ; }
			public string MappingAddressType { get; set; }
			//
			// Join Collections
			//
		
			public List<PhoneNumberJoin.Composite> PhoneNumbers { get; set; }
			public List<AddressJoin.Composite> Addresses { get; set; }
			public List<TagJoin.Composite> Tags { get; set; }
			public List<EmailAddress.Full> EmailAddresses { get; set; }
		
			public List<ApplicationRoleType.Full> ApplicationRoles { get; set; }
			public string TagStringList { get; set; }
			public string ApplicationRolesDescription { get; set; }
			public ApplicationRoleType.App.PersonAppRoleSummary ApplicationRoleSummary { get; set; }
			
			public List<PersonJoin.Full> RelatedPeople { get; set; }
			
			public List<DonorProfileJoin.Full> DonorProfiles { get; set; }
			public List<Donation.Full> Donations { get; set; }
			
			public List<Invoice.Full> Invoices { get; set; }
						
			public List<Guardian.Full> Guardianship { get; set; }
	
			public List<MetaDataGroupItem.Full> MetaDataGroupItems {get; set; }
			
			public List<Employee.Full> Employees { get; set; }
			
			public string AllEmailAddressesWithType {get; set;}
			public string AllEmailAddresses { get; set; }
			
		 	public string Name { get; set;}	
		 	public string Email { get; set; }
		 	
		 	public string LeftStatus { get; set;}
		 	
		 	public string LastEnrollment { get; set; }
		 	
		 	public string CurrentEnrollmentForDirectory { get; set; }
		 	
			public string AddressSalutation { get; set;}
		 	public string Greeting { get; set; }
		 	
		 	public string FamilySalutation { get; set; }
		 	public string SalutationFirstname { get; set; }
		 	public string SalutationLastname { get; set; }
		 	
		 	/// <summary>
		 	/// Derived label that is not written by XML serialization. It prefers "Lastname,
		 	/// Firstname", then falls back to Company, Website and Email in that order, and each
		 	/// fallback is used only when the previous result is blank after trimming.
		 	/// </summary>
		 	[System.Xml.Serialization.XmlIgnore]
		 	public string BuildName 
		 	{
			 	get
			 	{
				 	// Names are used when at least one is non-blank. For example, Firstname "Ann"
				 	// with a null Lastname gives ", Ann", because a null argument formats as
				 	// empty. Only when both names are blank does Company replace the result.
				 	string rg = string.Format("{1}, {0}", Firstname, Lastname);
				 	if(string.IsNullOrWhiteSpace(Firstname) && string.IsNullOrWhiteSpace(Lastname))
				 		rg = Company ?? "";
				 	else
				 		return rg;
				 	
				 	// If Company was null or whitespace, the result is blank here and Website is
				 	// tried next. Email is tried the same way after it, and an empty string is
				 	// returned when all of them are missing.
				 	if(string.IsNullOrEmpty(rg.Trim()))
				 		rg = Website ?? "";
				 	else
				 		return rg;
				 	
				 	if(string.IsNullOrEmpty(rg.Trim()))
				 		rg = Email ?? "";
				 	else
				 		return rg;
				 		
				 	return rg;
			 	}
		 	}
		 	
		 	
		 	public string CurrentProgramTitle { get; set; }
		 	
		 	public string CurrentlyEnrolledProgram { get; set; }
		 	
		 	/// <summary>
		 	/// Both metadata dictionaries are left out of XML serialization along with BuildName.
		 	/// </summary>
		 	[System.Xml.Serialization.XmlIgnore]
		 	public ParameterDictionary MetaDatas { get; set; }
		 	[System.Xml.Serialization.XmlIgnore]
		 	public ParameterDictionary SystemMetaDatas { get; set; }
		 	
			public Address DefaultAddress { get; set; }
			public string DefaultAddressTitle { get; set; }
			public string DefaultAddressTypeTitle { get; set; }
			public Guid? DefaultAddressID { get; set; }
			
			public EmailAddress DefaultEmailAddress { get; set; }
			public Guid? DefaultEmailAddressID { get; set; }
			public string DefaultEmailAddressTitle { get; set; }
			public string DefaultEmailAddressTypeTitle { get; set; }

			public PhoneNumber DefaultPhoneNumber { get; set; }
			public Guid? DefaultPhoneNumberID { get; set; }
			public string DefaultPhoneNumberTitle { get; set; }
			public string DefaultPhoneNumberTypeTitle { get; set; }
			
			public string StudentIdentification { get; set; }
			public Guid? StudentID { get; set; }
			
			public int Confidence { get; set; }
			
			public string MetaDataList { get; set; }			
			
			public string AddressLine1 { get; set; }
			public string AddressLine2 { get; set ;}
			public string City { get; set ;}
			public string Region { get; set; }
			public string PostalCode { get; set; }
			public string CountryCode { get; set; }			
						
			public string CellPhoneNumber { get; set; }

			public string WorkPhoneNumber { get; set; }
			public string HomePhoneNumber { get; set; }
			
			public string ImportLogMaps { get; set; }
			
			/* Online Applications */
			public Guid? MultiPartFormRequestID { get; set; }			
			public string CompletedOn { get; set;}
			public string PublicDisplayTitle { get; set; }
			public string ResponsiblePersonTitle { get; set; }
			
			public Guid? MultiPartFormInstanceID { get; set; }
			public string MultiPartFormTitle { get; set; }			
			
			public bool? HasInvoice { get; set; }
			public bool? PaidInFull {get;set;}
			
			public Guid? ExtendedCareParticipantID { get; set; }
			
			public string AllEnrollmentsForDirectory { get; set; }
			
			public string CurrentDonorRole { get; set; }
			public string CurrentDonorSubRole { get; set; }
			
			public bool HasDeceasedRelative { get; set; }
			
			public Guid GuardianOfPersonID { get; set; }			
			
			public List<HealthInfo.Full> HealthInfos { get; set; }
			
			public string QuickViewType { get; set; }
			public string CommandForAction { get; set; }
			
			public string ViewName { get; set; }
			public bool IsPublic {get; set;}
			public bool ShowReadOnlyMetaData { get; set; }
			
			public bool HasSavedPDFFile { get; set; }
			
			public string PersonalPronounSubject { get; set; }
			public string PersonalPronounVerb { get; set; }
			public string PersonalPronounObject { get; set; }
			public string PossessivePronoun { get; set; }
			public string PossessiveAdjective { get; set; }
		}
		
		/// <summary>
		/// Pick list of people for selection controls. Passing "__ShortNamePlease" as true in the
		/// key shortens labels to the first contact detail found.
		/// </summary>
		public class PersonPickList : PickList
		{
			public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
			{
				var rg = new List<Galsanex.Common.Admin.Views.PickListItem>();
				// The query starts sorted by Lastname unless other sorting is given. Paging and
				// search terms are added below from the parameters.
				var qm = QueryModifier.EnsureDefaultSorting(null, "Lastname");
				
				Galsanex.Common.Lib.PagedResult<Person.Full> registrations = null;
				var wrap = true;				
				
				// A key that is null or not a ParameterDictionary becomes an empty dictionary.
				// Then no paging, search or short labels apply, and the search runs unpaged.
				var parameters = key as ParameterDictionary ?? new ParameterDictionary();
				
				if (parameters != null)
				{
					// For example, SelectTop 20 requests rows 0 to 19. A missing or null value
					// leaves paging untouched.
					var value = parameters.GetValueOr<int?>("SelectTop", null);
					if (value != null)
					{
					    qm.Paging = new Galsanex.Common.Lib.Linq.PageBy()
					    {
					        Start = 0,
					        Limit = value.Value
					    };
					}
									
					if (parameters.ContainsKey("Search"))
					{
						// A non-string Search value turns into a null term. The same text is
						// matched against both Name and SearchName.
						var q = parameters["Search"] as string;							
						qm.Searches = new List<Galsanex.Common.Lib.Linq.SearchTerm> { new Galsanex.Common.Lib.Linq.SearchTerm { PropertyName = "Name", Value = q }, new Galsanex.Common.Lib.Linq.SearchTerm { PropertyName = "SearchName", Value = q } };
					}
				}				
							
				var shortNamePlease = parameters?.GetValueOr<bool>("__ShortNamePlease", false) ?? false;
				
				
				if (wrap != false)
				{
					// wrap is set to true above, so the search always runs before the loop
					// enumerates its results.
					registrations = Person.App.Search(qm);
				}
							
				foreach (var r in registrations)
				{									
					// A null Name falls back to the application's title for the record.
					var name = r.Name ?? Person.App.GetTitle(r);
					
					// Stays true until the first contact detail opens the parenthesis. After that,
					// later details are joined with "/ " instead of opening another one.
					var nonamesofar = true;
					
					var address = r.DefaultAddressTitle;
					var email = r.DefaultEmailAddressTitle;
					var phone = r.DefaultPhoneNumberTitle;
					
					// Email is always appended first, and it opens the parenthesis.
					if(!string.IsNullOrEmpty(email))
					{
						nonamesofar = false;
						name = string.Format("{0} ({1}", name, email);
					}
					
					// In short mode, address and phone are considered only while no detail has
					// been added yet. So at most one detail appears, in the order email, address,
					// phone.
					if(shortNamePlease == false || nonamesofar == true)
					{
						if (!string.IsNullOrEmpty(address))
						{
							// Full mode example: "Doe, Jane (a@x / 1 Main St / 555-0100)". The
							// same record in short mode becomes "Doe, Jane (a@x)".
							name = string.Format("{0} {1}{2}", name, nonamesofar ? "(" : "/ ", address);
							nonamesofar = false;
						}
					
						if(shortNamePlease == false || nonamesofar == true)
						{
							if (!string.IsNullOrEmpty(phone))
							{
								name = string.Format("{0} {1}{2}", name, nonamesofar ? "(" : "/ ", phone);
								nonamesofar = false;
							}
						}
					}
										
					// The parenthesis is closed only when one was opened, so a person with no
					// details keeps the bare name.
					if(!nonamesofar) name += ")";
					
					// The label is what is displayed, and the PersonID string is the value that is
					// selected.
					rg.Add(new Galsanex.Common.Admin.Views.PickListItem(name, r.PersonID.ToString()));
				}
				
				return rg;
			}
			
			/// <summary>
			/// Always reports Person. Assigned values are discarded.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(Person);
				}
				set
				{
				}
			}
			
			/// <summary>
			/// A fresh configuration is built on each access, using the "NEW" state with the quick
			/// person view.
			/// </summary>
			public override FinderConfiguration FinderNew
			{
				get
				{
					var rg = new FinderConfiguration();
					rg.StateCommand = "NEW";
					rg.ViewName = typeof(Galsanex.Platform.Application.Views.QuickPersonView);
					return rg;
				}
			}
			
			/// <summary>
			/// Editing uses the "EDIT" state with the person NiceView. The configuration is rebuilt
			/// on each access, like FinderNew.
			/// </summary>
			public override FinderConfiguration FinderEdit
			{
				get
				{
					var rg = new FinderConfiguration();
					rg.StateCommand = "EDIT";
					rg.ViewName = typeof(Galsanex.Platform.Application.Views.PersonView.NiceView);
					return rg;
				}
			}
		}
		
		
		/// <summary>
		/// Same listing as PersonPickList, but it can be narrowed to a single person by ID. Its
		/// labels always include every non-empty contact detail.
		/// </summary>
		public class PersonPickListWithPersonIDSearch : PickList
		{
			public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
			{
				var rg = new List<Galsanex.Common.Admin.Views.PickListItem>();
				var qm = QueryModifier.EnsureDefaultSorting(null, "Lastname");
				
					
				Galsanex.Common.Lib.PagedResult<Person.Full> registrations = null;
				var wrap = true;				
				
				var parameters = key as ParameterDictionary ?? new ParameterDictionary();
				
				if (parameters != null)
				{
					var value = parameters.GetValueOr<int?>("SelectTop", null);
					if (value != null)
					{
					    qm.Paging = new Galsanex.Common.Lib.Linq.PageBy()
					    {
					        Start = 0,
					        Limit = value.Value
					    };
					}
									
					if (parameters.ContainsKey("Search"))
					{
						var q = parameters["Search"] as string;							
						qm.Searches = new List<Galsanex.Common.Lib.Linq.SearchTerm> { new Galsanex.Common.Lib.Linq.SearchTerm { PropertyName = "Name", Value = q }, new Galsanex.Common.Lib.Linq.SearchTerm { PropertyName = "SearchName", Value = q } };
					}
				}
				
				// The ID filter applies only when no Search key is present. PersonID wins over
				// OtherPersonID when both are given.
				if (parameters != null && !parameters.ContainsKey("Search"))
				{
					object personIDm = null;
					if(parameters.ContainsKey("PersonID"))
						personIDm = parameters["PersonID"];
					else if (parameters.ContainsKey("OtherPersonID"))
						personIDm = parameters["OtherPersonID"];
					
					if(personIDm != null)
						qm.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("PersonID", "System.String", personIDm.ToString()));
				}
						
				if (wrap != false)
				{
					registrations = Person.App.Search(qm);
				}
							
				foreach (var r in registrations)
				{									
					var name = r.Name ?? Person.App.GetTitle(r);
					
					var nonamesofar = true;
					
					var address = r.DefaultAddressTitle;
					var email = r.DefaultEmailAddressTitle;
					var phone = r.DefaultPhoneNumberTitle;
					
					if(!string.IsNullOrEmpty(email))
					{
						nonamesofar = false;
						name = string.Format("{0} ({1}", name, email);
					}

					// Unlike PersonPickList, this has no short mode: address and phone are
					// appended whenever they are non-empty.
					if (!string.IsNullOrEmpty(address))
					{
						name = string.Format("{0} {1}{2}", name, nonamesofar ? "(" : "/ ", address);
						nonamesofar = false;
					}

					if (!string.IsNullOrEmpty(phone))
					{
						name = string.Format("{0} {1}{2}", name, nonamesofar ? "(" : "/ ", phone);
						nonamesofar = false;
					}
										
					if(!nonamesofar) name += ")";
					
					rg.Add(new Galsanex.Common.Admin.Views.PickListItem(name, r.PersonID.ToString()));
				}
				
				return rg;
			}
			
			/// <summary>
			/// Fixed to Person, matching PersonPickList. Assigned values are ignored.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(Person);
				}
				set
				{
				}
			}
			
			/// <summary>
			/// Same "NEW" finder and quick person view as PersonPickList.
			/// </summary>
			public override FinderConfiguration FinderNew
			{
				get
				{
					var rg = new FinderConfiguration();
					rg.StateCommand = "NEW";
					rg.ViewName = typeof(Galsanex.Platform.Application.Views.QuickPersonView);
					return rg;
				}
			}
			
			/// <summary>
			/// Same "EDIT" finder and NiceView as PersonPickList.
			/// </summary>
			public override FinderConfiguration FinderEdit
			{
				get
				{
					var rg = new FinderConfiguration();
					rg.StateCommand = "EDIT";
					rg.ViewName = typeof(Galsanex.Platform.Application.Views.PersonView.NiceView);
					return rg;
				}
			}
		}
	}
}
