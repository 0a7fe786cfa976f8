/*
 * Builds report rows for people linked to term and program records, pairing each link record with
 * the person's name, gender, default address, default email address and default phone number.
 * GetRawData starts from a search query shaped by the query modifier and joins it to persons. It
 * filters to the selected IDs when a list is given, then turns each joined row into an instance of
 * this same class through Apply and returns its PagedData. The remaining overrides supply the view
 * type, a fixed datasource ID, a display title and the name of the property that links metadata.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// GetRawData returns instances of this same class, each holding one result row in the
    /// properties below.
    /// </summary>
    public class AssociatesBasicQueryDatasource : GalsanexDatasourceBase<TermJoinProgramJoinPerson, AssociatesBasicQueryDatasource, AssociatesBasicQueryDatasource>
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Role { get; set; }
        public string Term { get; set; }
        public string Program { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// These four flags are copied straight from the link record for each row.
        /// </summary>
        public bool ViewReports { get; set; }
        public bool EditReports { get; set; }
        public bool CanEmailStudents { get; set; }
        public bool CanEmailParents { get; set; }
        /// <summary>
        /// Stays null when the person has no default address.
        /// </summary>
        public string Address { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }

        public override List<AssociatesBasicQueryDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The result list is built inside this using block, so every query runs while the
            // context is still open.
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // The modifier's searches are applied here, before the joins, so they act on the
                // link records and not on the person or contact data.
                var qry = TermJoinProgramJoinPerson.App.search_query(ctx, null).PrepareQueryWithSearches(ctx, modifier);
                                                                         
                // This is an inner join on PersonID, so link records with no matching person are
                // dropped. Each contact subquery keeps only rows marked Default for this person.
                // FirstOrDefault takes one value if several are marked Default and gives null if
                // none are.
                var pgdata = qry.Join(ctx.tw_Persons, tjpjp => tjpjp.PersonID, p => p.PersonID, (tjpjp, p) => new
                                {
                                    TermJoinProgramJoinPersonID = tjpjp.TermJoinProgramJoinPersonID,
                                    FirstName = p.Firstname,
                                    LastName = p.Lastname,
                                    Gender = p.Gender,
                                    TJP = tjpjp,                                     
                                    AddressRecord = ctx.tw_Addresses.Join(ctx.tw_AddressJoins, a => a.AddressID, aj => aj.AddressID, (a, aj) => new
                                    {
                                        a,
                                        aj
                                    }).Where(x => x.aj.ParentID == p.PersonID && x.aj.Default).Select(x => new Address(x.a)).FirstOrDefault(),
                                    EmailAddress = ctx.tw_EmailAddresses.Where(e => e.ParentID == p.PersonID && e.Default).Select(e => e.Email).FirstOrDefault(),                               
                                    PhoneNumber = ctx.tw_PhoneNumbers.Join(ctx.tw_PhoneNumberJoins, ph => ph.PhoneNumberID, pj => pj.PhoneNumberID, (ph, pj) => new
                                    {
                                        ph,
                                        pj
                                    }).Where(x => x.pj.ParentID == p.PersonID && x.pj.Default).Select(x => x.ph.Number).FirstOrDefault(),                           
                                });

                // Can only apply paging once from base class implementations, it seems
                // So since we've applied the paging once, we make it null now to get all the results
                if (modifier != null)
                    modifier.Paging = null;

                // A null list means no filtering. An empty list matches no IDs, so no rows are
                // returned.
                if (Selected != null)
                    pgdata = pgdata.Where(x => Selected.Contains(x.TermJoinProgramJoinPersonID));

                // A null modifier is passed because the paging was already applied above.
                // PagedData is the mapped list.
                return pgdata.Apply(ctx, null, obj =>
                                                {
                                                    // Address is set after this initializer because it
                                                    // needs a null check and formatting. Role comes from
                                                    // the link record's role-type title.
                                                    AssociatesBasicQueryDatasource ds = new AssociatesBasicQueryDatasource()
                                                                                        {
                                                                                            FirstName = obj.FirstName,
                                                                                            LastName = obj.LastName,
                                                                                            Gender = obj.Gender,
                                                                                            Program = obj.TJP.ProgramTitle,
                                                                                            Term = obj.TJP.TermTitle,
                                                                                            Title = obj.TJP.Title,                    
                                                                                            CanEmailParents = obj.TJP.CanEmailParents,
                                                                                            CanEmailStudents = obj.TJP.CanEmailStudents,
                                                                                            ViewReports = obj.TJP.ViewReports,
                                                                                            EditReports = obj.TJP.EditReports,
                                                                                            Role = obj.TJP.ApplicationRoleTypeTitle,
                                                                                            EmailAddress = obj.EmailAddress,
                                                                                            PhoneNumber = obj.PhoneNumber,
                                                                                        };                                                    

                                                    Address address = obj.AddressRecord;
                                                    // Without this check, reading the parts of a missing
                                                    // default address would throw for any person who
                                                    // lacks one.
                                                    if (address != null)
                                                    {
                                                        // The helper combines the six stored address parts
                                                        // into the single string shown in the report.
                                                        ds.Address = AddressHelper.MakeAddressForReportNoCrLf(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode);
                                                    }                                                   
                                                    return ds;
                                                }).PagedData;
            }
        }

        public override Type ViewName()
        {
            return typeof(TermJoinProgramJoinPersonView);
        }
        public override Guid DatasourceID()
        {
            // The same constant is returned on every call, so anything keyed on this value sees a
            // stable identity.
            return new Guid("BE1DADF6-0FDF-4413-97FE-EA544C5B49C7");
        }

        public override string DatasourceTitle()
        {
            return "Associates Basic Query";
        }

        public override string MetaDataParentPropertyName()
        {
            // This matches the TermJoinProgramJoinPersonID key that the Selected filter also uses.
            return "TermJoinProgramJoinPersonID";
        }
    }
}
