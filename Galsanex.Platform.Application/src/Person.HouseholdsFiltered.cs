/*
 * Lists household addresses that are marked to receive mail for a set of people, as paged
 * Address.Full results sorted by FamilySalutation. Addresses are matched through an AddressID
 * subquery over tw_AddressJoins, so an address appears once however many people share it. For
 * example, two parents who share one address yield one row. Each method builds and pages its query
 * inside one data context.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person
        : GalsanexPlatformObject<Person, tw_Person>
        , ITitleExpression<tw_Person>
        , IParentFinderTitleExpression<tw_Person>
        , ITaskable
        , IEmailable
        , IInvoiceOwner
        , IFilterQualifier
        , IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Full, Guid, App>
        {
            /// <summary>
            /// Keeps only joins flagged both ReceiveMail and Default, so each person contributes
            /// only their default mailing address.
            /// </summary>
            public static PagedResult<Address.Full> GetHouseholdsThatReceiveMailForParentsInDefaultAddressOnly( List<Guid> ParentIDs, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, bool? HasUser, QueryModifier modifier = null )
            {
                using ( PlatformDataContext ctx = NewDataContext )
                {
                    if ( ParentIDs == null )
                    {
                        // With no ParentIDs, the people come from BuildFullQuery, filtered by the
                        // role code, role type and HasUser arguments.
                        var person_query = BuildFullQuery( ctx, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser );
                        var query = Address.App.search_query( ctx, modifier )
                            .Where( a => ( from aj in ctx.tw_AddressJoins
                                           join p in person_query on aj.ParentID equals p.PersonID
                                           where aj.ReceiveMail && aj.Default
                                           select aj.AddressID ).Contains( a.AddressID ) )
                            .OrderBy( a => a.FamilySalutation )
                            .Apply( ctx, null );

                        return query;
                    }
                    else
                    {
                        // With ParentIDs given, the role, HasUser and modifier arguments are not
                        // used: search_query gets null, and the joins are matched directly on
                        // ParentID.
                        var query = Address.App.search_query( ctx, null )
                            .Where( a => ctx.tw_AddressJoins
                                .Where( aj => ParentIDs.Contains( aj.ParentID ) && aj.ReceiveMail && aj.Default )
                                .Select( aj => aj.AddressID )
                                .Contains( a.AddressID ) )
                            .OrderBy( a => a.FamilySalutation )
                            .Apply( ctx, null );

                        return query;

                    }

                }
            }


            /// <summary>
            /// Differs from the default-only method by keeping every ReceiveMail join, not only
            /// Default ones, and by always applying the role and HasUser filters.
            /// </summary>
            public static PagedResult<Address.Full> GetHouseholdsThatReceiveMailForParentsConsiderDoNotSolicit( List<Guid> ParentIDs, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, bool? HasUser, QueryModifier modifier = null )
            {
                using ( PlatformDataContext ctx = NewDataContext )
                {
                    // People must pass both the BuildFullQuery filters and membership in
                    // ParentIDs.
                    var person_query = BuildFullQuery( ctx, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser )
                        .Where( x => ParentIDs.Contains( x.PersonID ) );


                    // The same modifier filters both the people and the addresses.
                    var query = Address.App.search_query( ctx, modifier )
                        .Where( a => ( from aj in ctx.tw_AddressJoins
                                       join p in person_query on aj.ParentID equals p.PersonID
                                       where aj.ReceiveMail
                                       select aj.AddressID ).Contains( a.AddressID ) )
                        .OrderBy( a => a.FamilySalutation )
                        .Apply( ctx, null );

                    return query;

                }
            }
        }
    }
}
