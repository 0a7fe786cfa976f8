/*
 * The Person entity supplies the data that email, filter-count and invoicing callers ask for, and
 * names its editor view and securable. Its nested App class adds four lookups that list people not
 * yet linked to a given department, course, term-program pairing or lead. Each lookup opens its
 * own data context and builds the standard search query from the optional modifier. It then drops
 * any person whose PersonID appears in the join table for the given key, and applies the modifier
 * before the context is disposed.
 */
using System;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Common.Admin;



namespace Galsanex.Platform.Application
{
    using Galsanex.Common.Admin.Views;

    
    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person>
    {
        ParameterDictionary IEmailable.GetParentAsDictionary(System.Guid ParentID, string ToEmailAddress, ParameterDictionary Parameters)
        {
            // Only ParentID is used: the entity loaded through App.Get becomes the dictionary,
            // while ToEmailAddress and the incoming Parameters are ignored.
            return new ParameterDictionary(App.Get(ParentID));
        }

        int IFilterable.GetFilterCount(System.Guid FilterIDOrFilterConditionID)
        {
            // A fresh modifier carrying only the given Guid as FilterID, so the count reflects
            // that filter and no caller paging or sorting.
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var db = NewDataContext)
            {
                var search = App.search_query(db, modifier);
                // The count is taken inside the using block, while the data context is still open.
                var count = search.Apply(db, modifier).Count();
                return count;
            }
        }
        string IInvoiceOwner.GetInvoiceDescription()
        {
            // Joins first and last name with one space, so "Ada" and "Lovelace" give "Ada
            // Lovelace"; string.Format writes a null part as an empty string.
            return string.Format("{0} {1}", this.Firstname, this.Lastname);
        }

        string IInvoiceOwner.GetBillingFirstName()
        {
            return this.Firstname;
        }

        string IInvoiceOwner.GetBillingLastName()
        {
            return this.Lastname;
        }

        Address IInvoiceOwner.GetBillingAddress()
        {
            // Reads the person's default billing join and returns null when none exists, instead
            // of loading an address.
            var defaultBilling = AddressJoin.App.GetDefaultBillingFor(this.PersonID);
            if (defaultBilling != null)
                return Address.App.Get(defaultBilling.AddressID);
            return null;

        }
        public override Type GetEditorViewType()
        {
            return typeof(Views.PersonView);
        }

        public override int GetSystemClassId()
        {
            return 10;
        }
        public override string SecurableName { get { return "Person"; } }

        /// <summary>
        ///   <para>Contains methods for accessing Person data as well allowing for inheriting
        /// custom methods in implementations.</para>
        /// <para>If you are familiar with Ruby on Rails, it is analogous to a Person Active Record Controller.</para>
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>
        {
            public static PagedResult<Person.Full> GetNotInDepartment(Guid DepartmentID, QueryModifier modifier = null)
            {
              
                using (var db = NewDataContext)
                {
                    var table = DepartmentJoinPerson.App.table(db);
                    var search = App.search_query(db, modifier);
                    // Translates to a NOT IN subquery. A person is dropped when any
                    // DepartmentJoinPerson row for DepartmentID carries their PersonID, so someone
                    // linked twice is still dropped once. The modifier, possibly null, passes
                    // unchanged to both search_query and Apply.
                    var result = search.Where(a => !table.Where(b => b.DepartmentID == DepartmentID).Select(b => b.PersonID).Contains(a.PersonID));
                    return result.Apply(db, modifier);
                }
            }

            public static PagedResult<Person.Full> GetNotInCourse(Guid CourseID, QueryModifier modifier = null)
            {
              
                using (var db = NewDataContext)
                {
                    var table = CourseJoinPerson.App.table(db);
                    var search = App.search_query(db, modifier);
                    // Same exclusion pattern as the department lookup, keyed on CourseJoinPerson
                    // rows for CourseID.
                    var result = search.Where(a => !table.Where(b => b.CourseID == CourseID).Select(b => b.PersonID).Contains(a.PersonID));
                    return result.Apply(db, modifier);
                }
            }

            public static PagedResult<Person.Full> GetNotInTermJoinProgram(Guid TermJoinProgramID, QueryModifier modifier = null)
            {
               
                using (var db = NewDataContext)
                {
                    var table = TermJoinProgramJoinPerson.App.table(db);
                    var search = App.search_query(db, modifier);
                    // Excludes people already joined to this TermJoinProgramID through
                    // TermJoinProgramJoinPerson.
                    var result = search.Where(a => !table.Where(b => b.TermJoinProgramID == TermJoinProgramID).Select(b => b.PersonID).Contains(a.PersonID));
                    return result.Apply(db, modifier);
                }
            }

            public static PagedResult<Person.Full> GetNotInLead(Guid LeadID, QueryModifier modifier = null)
            {
                
                using (var db = NewDataContext)
                {
                    var table = LeadJoinPerson.App.table(db);
                    var search = App.search_query(db, modifier);
                    // Excludes people already joined to this LeadID through LeadJoinPerson.
                    var result = search.Where(a => !table.Where(b => b.LeadID == LeadID).Select(b => b.PersonID).Contains(a.PersonID));
                    return result.Apply(db, modifier);
                }
            }
        }

    }

}
