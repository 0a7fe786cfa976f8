/*
 * Defines the record that links a donor profile to a parent record, identified by ParentID plus
 * ParentSystemClassID, and the App logic around it. App builds on the inherited Search, New, Get,
 * Update and Delete, and adds lookups by each key column. It also builds composites that join each
 * link to its DonorProfile row, and computed giving totals and contact titles through
 * AdditionalSelections. Writes that change a link are usually followed by
 * DonorProfile.App.RecalcSalutationsAndGivingName for the affected profile. Several multi-step
 * writes run in a read-committed transaction that is completed only when every step succeeded.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using WhereExtensions = Galsanex.Common.Lib.WhereExtensions;

namespace Galsanex.Platform.Application
{
	// The join trait ties this type to the donor profile trait through DonorProfileID, and the
	// default flag is kept per DonorProfileID.
	[JoinTrait(typeof(tw_DonorProfileJoin),typeof(DonorProfilesTrait), "DonorProfileID")]
	[HasDefaultTrait(DefaultPerPropertyName = "DonorProfileID")]
	#region Object
	[SystemApplicationRole("DONOR","Donor")]
	[DonorProfileJoin.CascadingDelete]
	public partial class DonorProfileJoin
		: GalsanexPlatformObject<DonorProfileJoin, tw_DonorProfileJoin>
	{		
		#region Primary Key Field(s)
		/// <summary>
		/// The key is generated as a random Guid when a new object is created.
		/// </summary>
		[Disabled]
		[Hidden]
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Donor Profile Join")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Random)]
		[PrimaryKey]
		public Guid DonorProfileJoinID {get;set;}
		#endregion

		#region Fields
		/// <summary>
		/// The picker and foreign-key attributes make the DonorProfile's CalculatedGivingName
		/// available as the DonorProfileTitle column.
		/// </summary>
		[DataField]
		[Sortable]
		[NiceName("Donor Profile")]
		[IsRequired]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(DonorProfile.DonorProfilePickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(Galsanex.Platform.Application.DonorProfile),"CalculatedGivingName", "DonorProfileTitle", "Donor Profile")]
		public Guid DonorProfileID {get;set;}
 // FOREIGN KEY

		[DataField]
		[Sortable]
		[NiceName("Parent")]
		[IsRequired]
		[DoNotEncode]
		[UniqueValue(UniqueOnPropertyName="DonorProfileID"
		)]
		public Guid ParentID {get;set;}
		/// <summary>
		/// Together with ParentID this identifies the parent, and CanSolicit and SearchName use it
		/// to decide whether the parent is a Person or a Company.
		/// </summary>
		[DataField]
		[Sortable]
		[NiceName("Type of Parent")]
		[IsRequired]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(Galsanex.Platform.Application.SystemClass),"Title", "ParentSystemClassTitle", "Type of Parent")]
		public int ParentSystemClassID {get;set;}
 // FOREIGN KEY

		[DataField]
		[Sortable]
		[NiceName("Type")]
		[IsRequired]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(DonorApplicationRoleTypePicklist), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(ApplicationRoleType),"Title", "ApplicationRoleTypeTitle", "Application Role Type")]
		public Guid ApplicationRoleTypeID {get;set;}
 // FOREIGN KEY

		[DataField]
		[Sortable]
		[NiceName("Receive Communication")]
		[NewValue(true)]
		[DoNotEncode]
		[BoolDisplayAttribute("Yes","No","unknown")]
		public bool ReceiveCommunication {get;set;}
		/// <summary>
		/// Marks the link a parent or profile treats as its default; GetDefaultForParent and
		/// GetDefaultMember read it, and the merge and move methods keep it from being duplicated.
		/// </summary>
		[DataField]
		[Sortable]
		[NiceName("Default")]
		[NewValue(false)]
		[DoNotEncode]
		[BoolDisplayAttribute("Yes","No","unknown")]
		public bool Default {get;set;}
		[Disabled]
		[DataField]
		[Sortable]
		[NiceName("Created")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
		[DoNotEncode]
		public DateTime Created {get;set;}
		[Disabled]
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Created By")]
		public Guid? CreatedBy {get;set;}
		[Disabled]
		[DataField]
		[Sortable]
		[NiceName("Modified")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
		[DoNotEncode]
		public DateTime Modified {get;set;}
		[Disabled]
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Modified By")]
		public Guid? ModifiedBy {get;set;}
		#endregion

		public DonorProfileJoin() : base() { }
		public DonorProfileJoin(tw_DonorProfileJoin obj) : base(obj) { }
		/// <summary>
		/// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		
		}

		/// <summary>
		/// Each access creates a new context, so callers wrap it in a using block to dispose it.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return new DonorProfileJoin().GetDataContext() as PlatformDataContext; }
		}

		#region Common Utilities
		/// <summary>
		/// Throws on every call, so no system class id can be obtained for this type through this
		/// method.
		/// </summary>
		public override int GetSystemClassId() 
		{  
			throw new Exception("The type DonorProfileJoin does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "DonorProfileJoin"; }
		}
		#endregion
		#region DonorProfileJoin.App
		public class App : GalsanexCrudApplicationLogic<DonorProfileJoin, tw_DonorProfileJoin, Full, Guid, App>
		{
			/// <summary>
			/// Adds an equality column filter to the caller's modifier, or to a new one when none
			/// is passed, and runs the inherited Search; the By-methods below follow the same
			/// pattern.
			/// </summary>
			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Passes the value through New's parameter dictionary so it is applied with the other
			/// new-object defaults.
			/// </summary>
			public static DonorProfileJoin NewWithParentSystemClassID(int ParentSystemClassID)
			{
				var _obj = New(new ParameterDictionary().AddTo("ParentSystemClassID",ParentSystemClassID));
				return _obj;
			}

			public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
				return Search(modifier);
			}

			public static DonorProfileJoin NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
			{
				var _obj = New(new ParameterDictionary().AddTo("ApplicationRoleTypeID",ApplicationRoleTypeID));
				return _obj;
			}

			public static PagedResult<Full> GetByDonorProfileID(Guid DonorProfileID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DonorProfileID", "System.Guid", DonorProfileID.ToString()));
				return Search(modifier);
			}

			public static DonorProfileJoin NewWithDonorProfileID(Guid DonorProfileID)
			{
				var _obj = New(new ParameterDictionary().AddTo("DonorProfileID",DonorProfileID));
				return _obj;
			}

			/// <summary>
			/// Returns an unsaved link with the parent fields set; the caller sets DonorProfileID
			/// and saves it.
			/// </summary>
			public static DonorProfileJoin New(Guid ParentID, int ParentSystemClassID)
			{
				var _obj = New();
				_obj.ParentID = ParentID;
				_obj.ParentSystemClassID = ParentSystemClassID;
				return _obj;
			}

			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Saves a new link only when the parent has no link to this profile yet, so repeated
			/// calls with the same pair add nothing and return Success.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid DonorProfileID, Guid ParentID, int ParentSystemClassID, bool MakeDefault = false)
			{
				var is_already_added = false;
				var profiles_per_parent = GetByParentID(ParentID, null);
				if (profiles_per_parent != null && profiles_per_parent.TotalRecords > 0)
				{
					foreach (var profile in profiles_per_parent)
					{
						if (profile.DonorProfileID == DonorProfileID)
						{
							is_already_added = true;
							break;
						}
					}
				}					
				if (!is_already_added)
				{
					var join = DonorProfileJoin.App.New(ParentID, ParentSystemClassID);
					join.DonorProfileID = DonorProfileID;
					join.Default = MakeDefault;
					return DonorProfileJoin.App.Update(join);
				}
				return ValidationResultCollection.Success;
			}

			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				// Deletes every link of the parent in one transaction, stops at the first failed
				// delete, and commits only if every delete succeeded.
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					var result = ValidationResultCollection.Success;
					var join = GetByParentID(ParentID, null);
					if(join != null)
					{
						foreach(var j in join)
						{
							var join_result = App.Delete(j, true);
							result += join_result;
							if(!join_result.WasSuccessful)
							{
								break;
							}
						}
					}
					if(result.WasSuccessful)
						ts.Complete();
					return result;
				}
			}

			/// <summary>
			/// Lists the other parents sharing this donor profile, skipping the given parent; for
			/// example, a profile linked to parents A and B returns only B when called with A.
			/// </summary>
			public static List<AlsoUsedBy> GetAlsoUsedBy(Guid ParentID, Guid DonorProfileID)
			{
				var list = new List<AlsoUsedBy>();
				var modifier = new QueryModifier();
				var query = GetByDonorProfileID(DonorProfileID, modifier);
				foreach(var join in query)
				{
					if(join.ParentID != ParentID)
						list.Add(new AlsoUsedBy() {
							ParentID = join.ParentID,
							ParentSystemClassID = join.ParentSystemClassID,
							ParentTitle = join.ParentTitle,
							ParentSystemClassTitle = join.ParentSystemClassTitle,
						});
				}
				return list;
			}

			/// <summary>
			/// Returns the first composite of the parent whose Default flag is true, or null when
			/// none is marked.
			/// </summary>
			public static Composite GetDefaultForParent(Guid ParentID)
			{
				var modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				modifier.AddColumnFilter(new ColumnFilter("Default", "System.Boolean", "true"));
				var search = SearchComposites(ParentID, modifier);
				if (search != null && search.TotalRecords > 0) return search.PagedData[0];
				return null;
			}

			/// <summary>
			/// Only sets the flag on the named link; other links of the parent keep their flags,
			/// and an unknown ID returns Success.
			/// </summary>
			public static ValidationResultCollection SetDefaultFor(Guid ParentID, Guid DonorProfileJoinID)
			{
				var join = App.Get(DonorProfileJoinID);
				if(join != null)
				{
					join.Default = true;
					return App.Update(join);
				}
				return ValidationResultCollection.Success;
			}

			/// <summary>
			/// Saves the target profile first and the link only if that succeeded, so both are
			/// committed together or not at all.
			/// </summary>
			public static ValidationResultCollection Update(Composite comp)
			{
				var final_result = ValidationResultCollection.Success;
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					final_result += DonorProfile.App.Update(comp.Target);
					if(final_result.WasSuccessful)
					{
						final_result += DonorProfileJoin.App.Update(comp.Join);
					}
					if(final_result.WasSuccessful)
						ts.Complete();
				}
				return final_result;
			}

			/// <summary>
			/// The same modifier filters and pages both the join and the profile queries before the
			/// parent filter is added.
			/// </summary>
			public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using(var ctx = DonorProfileJoin.NewDataContext)
				{
					var data = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
					return data.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Inner join on DonorProfileID, so links whose profile is absent from the profile
			/// query produce no composite; link columns come from obj and profile columns from t.
			/// </summary>
			public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
			{
				var join = DonorProfileJoin.App.search_query(ctx, modifier);
				var donor_profile = DonorProfile.App.search_query(ctx, modifier);
				var result = join.Join(donor_profile
						, obj => obj.DonorProfileID
						, t => t.DonorProfileID
						, (obj, t) => new Composite() {
							DonorProfileJoinID = obj.DonorProfileJoinID,
							DonorProfileID = obj.DonorProfileID,
							ParentID = obj.ParentID,
							ParentSystemClassID = obj.ParentSystemClassID,
							ApplicationRoleTypeID = obj.ApplicationRoleTypeID,
							ReceiveCommunication = obj.ReceiveCommunication,
							Default = obj.Default,
							Created = obj.Created,
							CreatedBy = obj.CreatedBy,
							Modified = obj.Modified,
							ModifiedBy = obj.ModifiedBy,
							CalculatedGivingName = t.CalculatedGivingName,
							CalculatedGreeting = t.CalculatedGreeting,
							OverrideAddressID = t.OverrideAddressID,
							OverrideEmailAddressID = t.OverrideEmailAddressID,
							OverridePhoneNumberID = t.OverridePhoneNumberID,
							GivingNameOverride = t.GivingNameOverride,
							GreetingOverride = t.GreetingOverride,
							DonateAnonymously = t.DonateAnonymously,
							ParentSystemClassTitle = obj.ParentSystemClassTitle,
							ApplicationRoleTypeTitle = obj.ApplicationRoleTypeTitle,
							DonorProfileTitle = obj.DonorProfileTitle,
							OverrideAddressTitle = t.OverrideAddressTitle,
							OverrideEmailAddressTitle = t.OverrideEmailAddressTitle,
							OverridePhoneNumberTitle = t.OverridePhoneNumberTitle,
							ParentTitle = obj.ParentTitle,
						});
				return result;
			}

			/// <summary>
			/// Returns the single composite for this profile and parent pair, or null when they are
			/// not linked.
			/// </summary>
			public static Composite Get(Guid DonorProfileID, Guid ParentID)
			{
				var modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				modifier.AddColumnFilter(new ColumnFilter("DonorProfileID", "System.Guid", DonorProfileID.ToString()));
				using(var ctx = DonorProfileJoin.NewDataContext)
				{
					var data = search_query_composite(ctx, modifier).Select(s => s);
					return data.Apply(ctx, modifier).FirstOrDefault();
				}
			}

			/// <summary>
			/// Creates an unsaved profile and link that share the new profile's DonorProfileID;
			/// nothing is written until UpdateComposite or Update runs.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID) 
			{
				var new_profile = DonorProfile.App.New();
				var join = DonorProfileJoin.App.New(ParentID, ParentSystemClassID);
				join.DonorProfileID = new_profile.DonorProfileID;
				var composite = new Composite(new_profile, join);
				return composite;
			}

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From) 
			{
				var composite = NewComposite(ParentID, ParentSystemClassID);
				// When DonorProfile carries an expands trait, the From text is expanded into
				// values that are applied to the new composite.
				var expands = TraitAttribute.CreateOn<ExpandsTrait, DonorProfile>(composite.Target);
				if (expands != null)
					composite.ApplyDictionary(expands.Expand(From));
				return composite;
			}

			/// <summary>
			/// Splits the composite into a new DonorProfile and DonorProfileJoin by copying
			/// matching properties, then saves the profile first and the link second.
			/// </summary>
			public static ValidationResultCollection UpdateComposite(Composite obj) 
			{  
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					var donor_profile = new DonorProfile();
					donor_profile.CopyProperties(obj);
					var donor_profile_join = new DonorProfileJoin();
					donor_profile_join.CopyProperties(obj);
					var final_result = ValidationResultCollection.Success;
					try {
						final_result += DonorProfile.App.Update(donor_profile);
					} catch(FoundSimilar fs) {
						donor_profile_join.DonorProfileID = fs.SimilarObject.GetValue<Guid>("DonorProfileID");
					}
					if (final_result.WasSuccessful) final_result += DonorProfileJoin.App.Update(donor_profile_join);
					if(final_result.WasSuccessful)
						ts.Complete();
					return final_result;
				}
			}

			/// <summary>
			/// Supplies named expressions that the search evaluates for each row; their keys match
			/// the computed properties of Full.
			/// </summary>
			public override Dictionary<string, Expression<Func<tw_DonorProfileJoin, object>>> AdditionalSelections(DataContext Context)
			{
				var start_site_day = ClientSettingBase<string,Galsanex.Platform.Application.ClientSettings.FiscalYearStart>.GetValue();
				// With no fiscal-year setting, today's month and day serve as the start.
				var start_site_day_dt = String.IsNullOrEmpty(start_site_day) ? DateTime.Now : Convert.ToDateTime(start_site_day);
				var starter = new DateTime(DateTime.Now.Year, start_site_day_dt.Month, start_site_day_dt.Day);
				// Moves the start back when this year's date is still ahead; for a start in month
				// 7 and today in month 3, the year that began in month 7 of last year is used.
				if(starter > DateTime.Now)
					starter = starter.AddYears(-1);
				// Windows are compared as ToProperString strings, inclusive at both ends: this
				// year is start to start+1, last year is start-1 to start, and the previous three
				// years are start-4 to start-1.
				var start_string = starter.ToProperString();
				var enddate = starter.AddYears(1).ToProperString();
				var lastyear_start = starter.AddYears(-1).ToProperString();
				var lastyear_end = starter.ToProperString();
				var previousthree_start = starter.AddYears(-4).ToProperString();
				var previousthree_end = starter.AddYears(-1).ToProperString();

				// Each donation total sums AmountDue of payment schedules due in the window whose
				// invoice belongs to a donation of this link's DonorProfileID.
				var expressions = new Dictionary<string, Expression<Func<tw_DonorProfileJoin, object>>>() {
					{ "DonatedYearToDate", dpj => Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.PaymentDueDate.CompareTo(start_string) >= 0 && ps.PaymentDueDate.CompareTo(enddate) <= 0)
									.Where(ps => Context.GetTable<tw_Donation>().Any(d => d.DonorProfileID == dpj.DonorProfileID && d.InvoiceID == ps.InvoiceID))
									.Select(ps => ps.AmountDue)
								.Sum(x => x) },
					{ "DonatedLastYear", dpj => Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.PaymentDueDate.CompareTo(lastyear_start) >= 0 && ps.PaymentDueDate.CompareTo(lastyear_end) <= 0)
									.Where(ps => Context.GetTable<tw_Donation>().Any(d => d.DonorProfileID == dpj.DonorProfileID && d.InvoiceID == ps.InvoiceID))
									.Select(ps => ps.AmountDue)
								.Sum(x => x) },
					{ "DonatedPreviousThreeYears", dpj => Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.PaymentDueDate.CompareTo(previousthree_start) >= 0 && ps.PaymentDueDate.CompareTo(previousthree_end) <= 0)
									.Where(ps => Context.GetTable<tw_Donation>().Any(d => d.DonorProfileID == dpj.DonorProfileID && d.InvoiceID == ps.InvoiceID))
									.Select(ps => ps.AmountDue)
								.Sum(x => x) },
					{ "SearchName", dpj =>
								// Person
								Context.GetTable<tw_Person>().Where(p => p.PersonID == dpj.ParentID).Select(p => (p.Firstname + " " + p.Lastname)).FirstOrDefault()
								??
								// Company
								Context.GetTable<tw_Company>().Where(p => p.CompanyID == dpj.ParentID).Select(p => (p.Title)).FirstOrDefault()
						},
					{ "AddressTitle", dpj =>
							Context.GetTable<tw_AddressJoin>()
								.Where(aj => aj.ParentID == dpj.ParentID)
								.Where(aj => aj.Default)
								.Select(aj => aj.tw_Address)
								.Select(a => a.Address1 + (a.Address2 == null || a.Address2 == "" ? "" : (" " + a.Address2)) + ", " + (a.City ?? "") + ", " + (a.Region ?? "") + " " + (a.PostalCode ?? "") + " (" + (a.SalutationFirstnameOverride ?? a.SalutationFirstname) + " " + (a.SalutationLastnameOverride ?? a.SalutationLastname) + ")")
								.FirstOrDefault()
						},
					{ "PhoneNumberTitle", dpj =>
							Context.GetTable<tw_PhoneNumberJoin>()
								.Where(aj => aj.ParentID == dpj.ParentID)
								.Where(aj => aj.Default)
								.Select(aj => aj.tw_PhoneNumber.Number)
								.FirstOrDefault()
						},
					{ "EmailAddressTitle", dpj =>
							Context.GetTable<tw_EmailAddress>()
								.Where(aj => aj.ParentID == dpj.ParentID)
								.Where(aj => aj.Default)
								.Select(aj => aj.Email)
								.FirstOrDefault()
						},
					{ "ActualGivingName", dpj => (
							(dpj.tw_DonorProfile.GivingNameOverride != null && dpj.tw_DonorProfile.GivingNameOverride != "") ?
								dpj.tw_DonorProfile.GivingNameOverride
							:
								dpj.tw_DonorProfile.CalculatedGivingName
						) },
					{ "CanSolicit", dpj => (
							(dpj.ParentSystemClassID == new Person().GetSystemClassId()) ?
								(
									Context.GetTable<tw_Person>()
									.Where(p => p.PersonID == dpj.ParentID)
									.Select(p => !p.DoNotSolicit)
									.FirstOrDefault()
								)
							:
								(
									(dpj.ParentSystemClassID == new Company().GetSystemClassId()) ?
										(
											Context.GetTable<tw_Company>().Where(p => p.CompanyID == dpj.ParentID)
												.Select(p => !p.DoNotSolicit)
												.FirstOrDefault()
										)
									: false
								)
						) },
				};
				return expressions;
			}

			/// <summary>
			/// Assigns the DONOR application role type, created on demand, matching the role named
			/// on this class.
			/// </summary>
			public static DonorProfileJoin ApplyAdditionalNewValues(DonorProfileJoin join)
			{
				join.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("DONOR", "Donor");
				return join;
			}

			/// <summary>
			/// Returns the link marked Default for the profile, or null when none is marked.
			/// </summary>
			public static Full GetDefaultMember(Guid DonorProfileID)
			{
				using(var ctx = DonorProfileJoin.NewDataContext)
				{
					return App.search_query(ctx, null).Where(x => x.DonorProfileID == DonorProfileID).Where(x => x.Default).FirstOrDefault();
				}
			}

			/// <summary>
			/// Hides the inherited Update so that a successful change reloads the link and
			/// recalculates its profile's salutations and giving name.
			/// </summary>
			public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var result = GalsanexCrudApplicationLogic<DonorProfileJoin, tw_DonorProfileJoin, Full, Guid, App>.Update(PrimaryKeyID, Changes); // Call base Update(...)
				if(result.WasSuccessful)
				{
					var join = GalsanexCrudApplicationLogic<DonorProfileJoin, tw_DonorProfileJoin, Full, Guid, App>.Get(PrimaryKeyID);
					if(join != null)
					{
						result += DonorProfile.App.RecalcSalutationsAndGivingName(new List<Guid>() { join.DonorProfileID });
					}
				}
				return result;
			}

			/// <summary>
			/// Please run these types of methods in a transaction, so everything is rolled back if there was a problem!
			/// </summary>
			public static ValidationResultCollection MergeMembersIntoProfiles(Guid FromMemberID, Guid ToMemberID)
			{
				var result = ValidationResultCollection.Success;
				var from_join = DonorProfileJoin.App.GetByParentID(FromMemberID, null).PagedData;
				var to_join = DonorProfileJoin.App.GetByParentID(ToMemberID, null).PagedData;
				foreach(var from_dpj in from_join)
				{
					var matched_dpj = to_join.Where(x => x.DonorProfileID == from_dpj.DonorProfileID).FirstOrDefault();
					if(matched_dpj == null)
					{
						from_dpj.Default = false;
						from_dpj.ParentID = ToMemberID;
						result += DonorProfileJoin.App.Update(from_dpj);
						if (result.WasSuccessful) result += DonorProfile.App.RecalcSalutationsAndGivingName(new List<Guid>() { from_dpj.DonorProfileID });
					} else {
						result += App.Delete(from_dpj, true);
						matched_dpj.ParentID = ToMemberID;
						if (from_dpj.Default) matched_dpj.Default = true;
						if (result.WasSuccessful) result += DonorProfileJoin.App.Update(matched_dpj);
						if (result.WasSuccessful) result += DonorProfile.App.RecalcSalutationsAndGivingName(new List<Guid>() { matched_dpj.DonorProfileID });
					}
					if (!result.WasSuccessful) break;
				}
				return result;
			}

			/// <summary>
			/// Returns the logged-in person's links sorted by DonorProfileTitle, or null when
			/// nobody is logged in.
			/// </summary>
			public static PagedResult<Full> GetLoggedIn()
			{
				var person = Person.App.GetLoggedInPerson();
				if (person != null)
				{
					var modifier = QueryModifier.EnsureDefaultSorting(null, "DonorProfileTitle");
					using (var ctx = DonorProfileJoin.NewDataContext)
					{
						var data = search_query(ctx, modifier).Where(djp => djp.ParentID == person.PersonID);
						return data.Apply(ctx, modifier);
					}
				}
				return null;
			}

			/// <summary>
			/// Creates the link only when the pair is not yet linked, then recalculates the
			/// profile; an existing link returns Success untouched.
			/// </summary>
			public static ValidationResultCollection Reconcile(Guid DonorProfileID, Guid ParentID, int ParentSystemClassID)
			{
				var final_result = ValidationResultCollection.Success;
				var previous_donor_profile_join = Get(DonorProfileID, ParentID);
				if(previous_donor_profile_join == null)
				{
					var donor_profile_join = New();
					donor_profile_join.DonorProfileID = DonorProfileID;
					donor_profile_join.ParentID = ParentID;
					donor_profile_join.ParentSystemClassID = ParentSystemClassID;
					final_result += DonorProfileJoin.App.Update(donor_profile_join);
					if(final_result.WasSuccessful)
					{
						var recalc_result = DonorProfile.App.RecalcSalutationsAndGivingName(new List<Guid>() { DonorProfileID });
					}
				}
				return final_result;
			}

			/// <summary>
			/// Re-points every link of the source profile to the target profile. A source link
			/// whose parent is already linked to the target is deleted as a duplicate. Otherwise
			/// the link is moved, with its Default flag cleared when the target already has a
			/// default. Failures are accumulated but do not stop the loop.
			/// </summary>
			public static ValidationResultCollection Move(Guid SourceDonorProfileID, Guid TargetDonorProfileID)
			{
				ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>(SourceDonorProfileID, "SourceDonorProfileID", "Move", true);
				ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>(TargetDonorProfileID, "TargetDonorProfileID", "Move", true);
				var result = ValidationResultCollection.Success;
				var source_djs = DonorProfileJoin.App.GetByDonorProfileID(SourceDonorProfileID, null);
				if(source_djs != null && source_djs.Count > 0)
				{
					var target_djs = DonorProfileJoin.App.GetByDonorProfileID(TargetDonorProfileID, null);
					DonorProfileJoin.Full target_default = (target_djs != null ? target_djs.Where(x => x.Default).FirstOrDefault() : null);
					foreach(var join in source_djs)
					{
						var matched_join = (target_djs != null ? target_djs.Where(x => x.ParentID == join.ParentID).FirstOrDefault() : null);
						if(matched_join == null)
						{
							if (target_default != null) join.Default = false;
							join.DonorProfileID = TargetDonorProfileID;
							result += DonorProfileJoin.App.Update(join);
						} else
						{
							result += DonorProfileJoin.App.Delete(join, true);
						}
					}
				}
				return result;
			}
		} // END: DonorProfileJoin.App
		#endregion // DonorProfileJoin.App
		#region System Filters
		public class SystemFilters
		{
		}
		#endregion // System Filters
		#region DonorProfileJoin.Composite
		/// <summary>
		/// Adds the donor profile's own columns to the link's Full view; Target and Join hold the
		/// two objects it was built from.
		/// </summary>
		[XmlTypeAttribute("DonorProfileComposite", Namespace = "https://www.jalmevo.com/schemas/DonorProfileComposite")]
		public class Composite : Full, IComposite<DonorProfile,DonorProfileJoin> 
		{ 
			public Composite() : base() { }
			/// <summary>
			/// Copies both rows onto the composite's properties and wraps each row in its own
			/// object for Target and Join.
			/// </summary>
			public Composite(tw_DonorProfile obj, tw_DonorProfileJoin join) 
			{ 
				ApplicationCommon.Apply(this, obj, join); 
				Target = new DonorProfile(obj);
				Join = new DonorProfileJoin(join);
			}
			public Composite(DonorProfile obj, DonorProfileJoin join) 
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = obj;
				Join = join;
			}
			public DonorProfile Target { get; set; }
			public DonorProfileJoin Join { get; set; }
			
			// BEGIN UNIQUE
			public string CalculatedGivingName { get; set; }
			public string CalculatedGreeting { get; set; }
			public Guid? OverrideAddressID { get; set; }
			public Guid? OverrideEmailAddressID { get; set; }
			public Guid? OverridePhoneNumberID { get; set; }
			public string GivingNameOverride { get; set; }
			public string GreetingOverride { get; set; }
			public bool DonateAnonymously { get; set; }
			public string OverrideAddressTitle { get; set; }
			public string OverrideEmailAddressTitle { get; set; }
			public string OverridePhoneNumberTitle { get; set; }
			// END UNIQUE
		} // END: DonorProfileJoin.Composite
		#endregion
		#region CascadingDelete
		/// <summary>
		/// Runs around deletes of a link.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Returns Success whether or not the object is a DonorProfileJoin.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var result = ValidationResultCollection.Success;
				var join = to_delete as DonorProfileJoin;
				if (join == null) return result;
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					if (result.WasSuccessful)
						ts.Complete();
					return result;
				}
			}

			/// <summary>
			/// After a link is removed, its profile's salutations and giving name are recalculated.
			/// </summary>
			public override ValidationResultCollection OnAfterDelete(object object_deleted)
			{
				var join = object_deleted as DonorProfileJoin;
				return DonorProfile.App.RecalcSalutationsAndGivingName(new List<Guid>() { join.DonorProfileID });
			}
		}
		#endregion
		#region DonorProfileJoin.Full
		/// <summary>
		/// Adds title columns and the computed values filled from AdditionalSelections to the base
		/// link.
		/// </summary>
		[XmlTypeAttribute("DonorProfileJoinFull", Namespace = "https://www.jalmevo.com/schemas/DonorProfileJoinFull")]
		public class Full : DonorProfileJoin, IExtend<DonorProfileJoin, DonorProfileJoin.Full>
		{
			public Full() : base() { }
			/// <summary>
			/// Fills matching properties from any object or argument array through
			/// ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }
			[DataField]
			[NiceName("Parent System Class")]
			public string ParentSystemClassTitle { get; set; }
			[DataField]
			[NiceName("Application Role Type")]
			public string ApplicationRoleTypeTitle { get; set; }
			[DataField]
			[NiceName("Donor Profile")]
			public string DonorProfileTitle { get; set; }
			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }
			// BEGIN UNIQUE
			public string SearchName { get; set; }
			/// <summary>
			/// Totals are nullable.
			/// </summary>
			public decimal? DonatedYearToDate { get; set; }
			public decimal? DonatedLastYear { get; set; }
			public decimal? DonatedPreviousThreeYears { get; set; }
			public string AddressTitle { get; set; }
			public string EmailAddressTitle { get; set; }
			public string PhoneNumberTitle { get; set; }
			public string ActualGivingName { get; set; }
			public Address.Full Address { get; set; }
			public bool? CanSolicit { get; set; }
			// END UNIQUE
		} // END: DonorProfileJoin.Full
		#endregion
	} // END: DonorProfileJoin
	#endregion // DonorProfileJoin
} // END: namespace Galsanex.Platform.Application
