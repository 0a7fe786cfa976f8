/*
 * Searches people who can be added as new extended-care participants and skips anyone who already
 * is one. The key may carry SelectTop to cap the count, Search for a name search, or
 * PersonID/OtherPersonID to narrow the list to one person. Results are sorted by Lastname by
 * default. Each label is the name followed by any email, address and phone, in that order, inside
 * one pair of parentheses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareParticipantPersonPicklist : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // These IDs are loaded first because both the page size and the exclusion check below
            // depend on them.
            List<Guid> existing_benfactors = ExtendedCareParticipant.App.GetAllPersonIDs();

            List<PickListItem> results = new List<PickListItem>();

            // The query starts with default sorting on Lastname, and the paging, searches and
            // filter below are added to it.
            QueryModifier query = QueryModifier.EnsureDefaultSorting(null, "Lastname");

            PagedResult<Person.Full> people = null;

            bool load = true;

            int? limit = null;

            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
            if (param != null)
            {
                limit = param.GetValueOr<int?>("SelectTop", null);
                if (limit.HasValue)
                {
                    // The page is widened by the number of existing participants because those
                    // rows are skipped later. With SelectTop 10 and 4 existing participants, 14
                    // rows are fetched, so at least 10 remain whenever all 14 come back.
                    query.Paging = new Galsanex.Common.Lib.Linq.PageBy() { Start = 0, Limit = limit.Value + existing_benfactors.Count };
                }

                if (param.ContainsKey("Search"))
                {
                    string search = param["Search"] as string;

                    // The same search text is matched against both Name and SearchName.
                    query.Searches = new List<Galsanex.Common.Lib.Linq.SearchTerm>();

                    query.Searches.Add(new Galsanex.Common.Lib.Linq.SearchTerm() { PropertyName = "Name", Value = search });
                    query.Searches.Add(new Galsanex.Common.Lib.Linq.SearchTerm() { PropertyName = "SearchName", Value = search });
                }
            }

            // The single-person filter applies only when there is no Search. PersonID takes
            // precedence over OtherPersonID, and the value is compared as a string.
            if (param != null && !param.ContainsKey("Search"))
            {
                object TheKey = null;
                if (param.ContainsKey("PersonID")) TheKey = param["PersonID"];
                else if (param.ContainsKey("OtherPersonID")) TheKey = param["OtherPersonID"];

                if (TheKey != null) query.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("PersonID", typeof(string).FullName, TheKey.ToString()));
            }
            
            if (load)
            {
                people = Person.App.Search(query);

            }
            

            foreach (Person.Full person in people)
            {


                // The loop stops once the requested number of non-excluded rows is collected.
                // Without SelectTop, every returned row is considered.
                if (limit.HasValue && results.Count >= limit.Value) break;

                if (existing_benfactors.Contains(person.PersonID)) continue;

                // When the row carries no Name, the computed title is used instead.
                string title = person.Name ?? Person.App.GetTitle(person);

                // This flag stays true until a detail is appended. It decides whether the next
                // detail opens the parenthesis or is added after "/ ", and whether a closing
                // parenthesis is needed.
                bool do_nothing = true;

                string address = person.DefaultAddressTitle;
                string email_address = person.DefaultEmailAddressTitle;
                string phone_number = person.DefaultPhoneNumberTitle;

                if (!String.IsNullOrEmpty(email_address))
                {
                    do_nothing = false;
                    title = String.Format("{0} ({1}",
                        title,
                        email_address);

                }

                if (!String.IsNullOrEmpty(address))
                {
                    title = String.Format("{0} {1}{2}",
                        title,
                        do_nothing ? "(" : "/ ",
                        address);
                    do_nothing = false;
                }

                if (!String.IsNullOrEmpty(phone_number))
                {
                    title = String.Format("{0} {1}{2}",
                        title,
                        do_nothing ? "(" : "/ ",
                        phone_number);
                    do_nothing = false;
                }

                // The closing parenthesis is added only when at least one detail opened it, so a
                // person with no details keeps a bare name.
                if (!do_nothing) title += ")";

                results.Add(new PickListItem(title, person.PersonID.ToString()));
            }

            return results;
        }

        public override Type OperatingOnType
        {
            get
            {
                return typeof(ExtendedCareParticipant);
            }
            set
            {
            }
        }

        public override Type FinderType
        {
            get
            {
                return typeof(ExtendedCareParticipantView);
            }
        }
    }
}
