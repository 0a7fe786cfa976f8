/*
 * Defines three system filters for people. Each reads optional values from a parameter dictionary
 * and returns a query of person IDs built against the given data context, so the query runs only
 * when the caller enumerates it. Alumni narrows alumnus rows by role type and by a class-of range
 * bounded by graduation dates. HasApplicationRole unions person IDs from several role tables for
 * one role type. HasUser splits people by whether any user row refers to them.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Galsanex.Common;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using System.Web;
using JalmeVo.Common;


//AutoGen=false
//AssemblyRef=Galsanex.Platform.Application
//CodeFileName=Person.cs
//DataFileName=Person.App.cs
//UIFileName=Person.Admin.cs

namespace Galsanex.Platform.Application {
	[HumanName("Person", "People")]
	[TagsTrait()]
	[EmailAddressesTrait()]
	[AddressesTrait()]
	[PhoneNumbersTrait()]
	[PaymentsTrait()]
	[TasksTrait()]
	[EventsTrait()]
	[DonationsTrait()]
	[DonorProfilesTrait()]
	[ContactsTrait()]
	[DocumentsTrait(typeof(Person.App), "GetDocumentMetaData")]
	[MultiPartFormRequestsTrait()]
	[RecurringGiftTrait()]
	[CanRegisterTrait()]
	[Person.SimilarTrait()]
	[GenerateNiceView()]
	[GenerateOrder("PersonID", "Firstname", "MiddleName", "Lastname", "NamePrefix", "NameSuffix", "Title", "BodyHTML", "Website", "Company", "Gender", "DateOfBirth", "Ethnicity", "HeardAboutID", "HeardAboutOther", "HeardAboutDate", "MetaDataGroupID", "SystemMetaDataGroupID", "DonorProfileID", "Active", "DoNotSolicit")]
	[Person.CascadingDelete()]
	public partial class Person : GalsanexPlatformObject<Person, tw_Person> , IEmailable, IFilterQualifier, ITitleExpression<tw_Person>, Galsanex.Common.Lib.Application.IParentFinderTitleExpression<tw_Person>, IInvoiceOwner, ITaskable , IFilterable {
		public partial class SystemFilters {
			/// <summary>
			/// Filter over alumnus rows. Role type and class-of range are each optional, and when
			/// neither is given every alumnus's person ID is returned.
			/// </summary>
			[SystemFilter(typeof(Person), CategoryTitle="Alumni")]
			[Parameter("StartClassOfID", "Guid", Order=0, PickListType=typeof(ClassOf.ClassOfPickList))]
			[Parameter("EndClassOfID", "Guid", Order=1, PickListType=typeof(ClassOf.ClassOfPickList))]
			[Parameter("ApplicationRoleTypeID", "Guid", Order=2, PickListType=typeof(AlumnusApplicationRoleTypePicklist), Title="Type of Alumni")]
			public static IQueryable<Guid> Alumni(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters) {
				IQueryable<tw_Alumnus> res = Context.GetTable<tw_Alumnus>();

				// A missing start class gives null, which skips both the check below and, if the
				// end class is also missing, the range step.
				var sclid = Parameters.GetValueOr<Guid?>("StartClassOfID", null);

				// The range step compares graduation dates, so a chosen class without one is
				// rejected with an error naming it. If ClassOf.App.Get finds no class, nothing is
				// thrown.
				if(sclid != null) {
					ClassOf soc =ClassOf.App.Get((Guid)sclid);
					if(soc != null && string.IsNullOrEmpty(soc.GraduationDate)) {
						throw new Exception("The Start Class Of " + soc.Title + " does not have a Graduation date so it cannot be used with this filter.");
					}
				}

				var ecid= Parameters.GetValueOr<Guid?>("EndClassOfID", null);
				if(ecid != null) {
					ClassOf eoc = ClassOf.App.Get((Guid)ecid);
					if(eoc != null && string.IsNullOrEmpty(eoc.GraduationDate)) {
						throw new Exception("The End Class Of " + eoc.Title + " does not have a Graduation date so it cannot be used with this filter.");
					}
				}

				Guid? aprtypeid = Parameters.GetValueOr<Guid?>("ApplicationRoleTypeID", null);

				// Role type narrows the alumni before the range is applied; both conditions must
				// hold.
				if(aprtypeid != null)
					res = res.Where(a => a.ApplicationRoleTypeID == aprtypeid);

				// Either bound may be null here. The bounding dates come from the classes GetRange
				// returns, not from the two chosen classes directly.
				if(sclid != null || ecid != null) {
					var ays = ClassOf.App.GetRange(sclid, ecid);
					// sdate is the first graduation date in the returned order. The list is then
					// reversed in place, so edate is the last one. For example, if the list holds
					// classes graduating 2019, 2020 and 2021, sdate is 2019's date and edate is
					// 2021's.
					var sdate = ays.Count > 0 ? ays.Where(x => x.GraduationDate != null).FirstOrDefault().GraduationDate : null;
					ays.Reverse();
					var edate = ays.Count > 0 ? ays.Where(x => x.GraduationDate != null).FirstOrDefault().GraduationDate : null;

					// GraduationDate is compared with CompareTo, as ordinal text, not as a parsed
					// date. An alumnus matches when its ClassOfID is any class whose date lies
					// between sdate and edate inclusive.
					res = res.Where(e => Context.GetTable<tw_ClassOf>()
						.Where(x => x.GraduationDate.CompareTo(sdate) >= 0 && x.GraduationDate.CompareTo(edate) <= 0)
						.Select(x => x.ClassOfID).Contains(e.ClassOfID.Value));
				}

				return res.Select(x => x.PersonID);
			}
			
			[SystemFilter(typeof(Person), CategoryTitle="Misc", DescriptionTemplate="Has Role {ApplicationRoleTypeID}")]
			[Parameter("ApplicationRoleTypeID", "Guid", Order=0, PickListType=typeof(AllApplicationRoleTypesPickList))]
			[Parameter("IncludeInactive", "Boolean", Order=1)]
			public static IQueryable<Guid> HasApplicationRole(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters) {
					// IncludeInactive defaults to false, and only the teacher, employee and
					// alumnus tables check Active. Rows in the other tables match regardless of
					// it.
					bool inactive = Parameters.GetValueOr<bool>("IncludeInactive", false);
					Guid? ApplicationRoleTypeID = Parameters.GetValueOr<Guid?>("ApplicationRoleTypeID", null);
					// Union removes duplicates, so a person holding the role in several tables
					// appears once. The donor profile join contributes its ParentID, not a
					// PersonID. With no role type the method returns null instead of a query.
					if(ApplicationRoleTypeID != null)
						return Context.GetTable<tw_Guardian>()
							.Where(x => x.ApplicationRoleTypeID==ApplicationRoleTypeID)
							.Select(x => x.PersonID)
							.Union(Context.GetTable<tw_Student>()
							.Where(x => x.ApplicationRoleTypeID==ApplicationRoleTypeID)
							.Select(x => x.PersonID))
							.Union(Context.GetTable<tw_DonorProfileJoin>()
							.Where(x => x.ApplicationRoleTypeID==ApplicationRoleTypeID)
							.Select(x => x.ParentID))
							.Union(Context.GetTable<tw_Teacher>()
							.Where(x => x.ApplicationRoleTypeID==ApplicationRoleTypeID && (x.Active || inactive))
							.Select(x => x.PersonID))
							.Union(Context.GetTable<tw_Employee>()
							.Where(x => x.ApplicationRoleTypeID==ApplicationRoleTypeID && (x.Active || inactive))
							.Select(x => x.PersonID))
							.Union(Context.GetTable<tw_Alumnus>()
							.Where(x => x.ApplicationRoleTypeID==ApplicationRoleTypeID && (x.Active || inactive))
							.Select(x => x.PersonID))
							.Union(Context.GetTable<tw_TermJoinProgramJoinPerson>()
							.Where(x => x.ApplicationRoleTypeID==ApplicationRoleTypeID)
							.Select(x => x.PersonID));
						else
							return null;
				
			}
			
			[SystemFilter(typeof(Person), CategoryTitle="Users", DescriptionTemplate="Has User")]
			[Parameter("DoesNotHaveUser", "Boolean", Order=1)]
			public static IQueryable<Guid> HasUser(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters) {
					// The flag defaults to false, which returns people with at least one user row.
					// Setting it to true returns people with none.
					bool donthaveuser = Parameters.GetValueOr<bool>("DoesNotHaveUser", false);
					if(donthaveuser) {
						return Context.GetTable<tw_Person>().Where(x => !Context.GetTable<tw_User>().Select(u => u.PersonID).Contains(x.PersonID)).Select(x => x.PersonID);
					} else {
						return Context.GetTable<tw_Person>().Where(x => Context.GetTable<tw_User>().Select(u => u.PersonID).Contains(x.PersonID)).Select(x => x.PersonID);
					}
				
			}
			
		}
	}
	
} // end of namespace Galsanex.Platform.Application
