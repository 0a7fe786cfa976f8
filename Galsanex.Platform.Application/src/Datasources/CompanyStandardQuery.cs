/*
 * Builds flat company rows for a reporting datasource. GetRawData runs a company search shaped by
 * the modifier and projects each company with its default address, its tag names and its note
 * records. It optionally narrows the rows to the selected IDs, then formats the notes into one
 * string after the rows are loaded. The remaining overrides supply the view type, a fixed
 * datasource ID, a title and the property that links metadata to each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Datasources
{
    public class CompanyStandardQuery : GalsanexDatasourceBase<Company, CompanyStandardQuery, CompanyStandardQuery>
    {

        public override List<CompanyStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // The base company search is built first, then the modifier's searches are layered
                // on, before any projection.
                var q = Company.App.search_query(ctx, modifier);
                q = q.PrepareQueryWithSearches<Company.Full>(ctx, modifier);

                // The default address is the first address linked to this company with Default
                // set. Tag names are sorted before joining, so tags "b" and "a" give "a,b". Note
                // authors are found by matching CreatedBy against user IDs, which are cast to
                // Guid? for the comparison.
                var qq = q.Select(c => new { c, addr = ctx.tw_Addresses.Join(ctx.tw_AddressJoins, a => a.AddressID, aj => aj.AddressID, (a, aj) => new { a, aj }).Where(h => h.aj.ParentID == c.CompanyID && h.aj.Default).Select(h => h.a).FirstOrDefault() }).Select(x => new CompanyStandardQuery { CompanyID = x.c.CompanyID, Title = x.c.Title, Website = x.c.Website, Latitude = x.c.Latitude, Longitude = x.c.Longitude, DoNotSolicit = x.c.DoNotSolicit, DefaultEmailAddressTitle = x.c.DefaultEmailAddressTitle, DefaultPhoneNumberTitle = x.c.DefaultPhoneNumberTitle, DefaultAddressTitle = x.c.DefaultAddressTitle, Address1 = x.addr.Address1, Address2 = x.addr.Address2, City = x.addr.City, Region = x.addr.Region, PostalCode = x.addr.PostalCode, CountryCode = x.addr.CountryCode, TagStringList = string.Join(",", ctx.tw_Tags.Join(ctx.tw_TagJoins, t => t.TagID, tj => tj.TagID, (t, tj) => new { t, tj }).Where(h => h.tj.ParentID == x.c.CompanyID).OrderBy(h => h.t.Name).Select(h => h.t.Name).ToArray()), NoteRecords = ctx.tw_Notes.Where(n => n.ParentID == x.c.CompanyID).Select(n => new Note.Full(n) { UserTitle = ctx.tw_Users.Where(u => (Guid?)u.UserID == n.CreatedBy).Select(u => u.UserName).FirstOrDefault() }).ToList() } );

                // Filtering is added before ToList, so it becomes part of the query; a null or
                // empty Selected returns every matched company.
                if (Selected != null && Selected.Count > 0)
                    qq = qq.Where(x => Selected.Contains(x.CompanyID));


                var res = qq.ToList();

                // Runs in memory after ToList, so the timezone helper and string.Format run there;
                // each note appears as text, then the user name and a short date in parentheses,
                // and notes are separated by ", ".
                foreach (var r in res)
                {
                    if(r.NoteRecords != null)
                        r.Notes = string.Join(", ", r.NoteRecords.Select(n => string.Format("{0} ({1}, {2:d})", n.NoteText, n.UserTitle, ClientSettingsHelper.NormalizeToClientTimezone(n.Created))));
                }

                return res;

            }
        }

        public override Type ViewName()
        {
            return typeof(Galsanex.Platform.Application.Views.CompanyView);
        }

        public override Guid DatasourceID()
        {
            // A constant, so this datasource always reports the same ID.
            return new Guid("A72491EB-F4BE-467F-AE3E-9DA37AF8E09C");
        }

        public override string DatasourceTitle()
        {
            return "Company Basic";
        }

        public override string MetaDataParentPropertyName()
        {
            // Points to CompanyID below as the property that ties metadata to its parent record.
            return "CompanyID";
        }

        public Guid CompanyID { get; set; }
        [NiceName("Company Name")]
        public string Title { get; set; }
        public string Website { get; set; }
        public bool DoNotSolicit { get; set; }
        [NiceName("Address Full")]
        public string DefaultAddressTitle { get; set; }
        [NiceName("Email Address")]
        public string DefaultEmailAddressTitle { get; set; }
        [NiceName("Phone Number")]
        public string DefaultPhoneNumberTitle { get; set; }
        [NiceName("Tags")]
        public string TagStringList { get; set; }

        public string CountryCode { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public decimal? Longitude { get; set; }
        public decimal? Latitude { get; set; }
        /// <summary>
        /// Kept out of exports; the Notes string carries the same content in text form.
        /// </summary>
        [DoNotExport]
        public List<Note.Full> NoteRecords { get; set; }
        public string Notes { get; set; }


    }
}
