/*
 * Provides two static person queries: the people who supervise at least one activity, and the
 * paged addresses flagged to receive mail for a set of parent people, sorted by family salutation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Linq.Expressions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
	public partial class Person :	GalsanexPlatformObject<Person, tw_Person> ,
		IParentFinderTitleExpression<tw_Person>,
		IEmailable,
		IFilterable,
		IFilterQualifier,
		IInvoiceOwner,
		ITaskable,
		ITitleExpression<tw_Person>
	{


		public	partial class App: GalsanexCrudApplicationLogic<Person,tw_Person, Person.Full, System.Guid, Person.App>
		{



			/// <summary>
			/// Membership is tested with Contains on a subquery instead of a join, so someone
			/// supervising three activities still appears once.
			/// </summary>
			public static List<Person> GetVolunteerSupervisors()
			{
				using( var ctx = Person.NewDataContext)
				{

					//manually perform distinct because the expression doesn't know how to do it.
					var supervisors = from p in ctx.tw_Persons
									 where (from a in ctx.tw_Activities
										   where a.SupervisorPersonID != null
										   select a.SupervisorPersonID.Value).Contains(p.PersonID)
									 select new Person(p);


					// ToList runs the query before the using block disposes the context.
					return supervisors.ToList();
				}
			}


	public static PagedResult<Address.Full> GetHouseholdsThatReceiveMailForParents(
	System.Collections.Generic.List<Guid> ParentIDs,
	string ApplicationRoleCode,
	Guid? ApplicationRoleTypeID,
	bool? HasUser,	Galsanex.Common.Lib.QueryModifier modifier
	)
	{
        
		using (var ctx = Person.NewDataContext)
		{
			// A null list means parents are chosen by role code, role type, user flag and modifier
			// through BuildFullQuery.
			if (ParentIDs == null)
			{
				var person_query = BuildFullQuery(ctx, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser);
				
				// An address qualifies when any join row with ReceiveMail set links it to a person
				// from person_query.
				var aj = 
					Address.App.search_query(ctx, modifier)
					.Where(a => 
						(from a1 in ctx.tw_AddressJoins
						join p1 in person_query on a1.ParentID equals p1.PersonID
						where a1.ReceiveMail
						select a1.AddressID).Contains(a.AddressID)
					).OrderBy(a => a.FamilySalutation);
					return aj
					.Apply(ctx, null);
			}
			else
			{
				// An explicit parent list matches join rows whose ParentID is in the list and
				// whose ReceiveMail is set.
				var aj = 
					Address.App.search_query(ctx, null)
					.Where(a => 
						(from a1 in ctx.tw_AddressJoins
						where ParentIDs.Contains(a1.ParentID) && a1.ReceiveMail
						select a1.AddressID).Contains(a.AddressID)
					).OrderBy(a => a.FamilySalutation);
					return aj
					.Apply(ctx, null);
			}

		}
	}
	
		}




	}
}
