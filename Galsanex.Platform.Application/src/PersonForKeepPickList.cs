/*
 * Pick list providers for selection fields, each overriding GetItems to return PickListItem pairs
 * of display text and stored value. Some return fixed lists whose stored values are public
 * constants, so other code can compare saved values against them. Others build items from data
 * calls for people, emails, phones, addresses, programs, terms, relative types and assessment
 * periods. In those, a key that is a ParameterDictionary supplies filter values such as PersonID
 * or TermID. A key of any other type, null included, is swapped for an empty dictionary, so each
 * lookup falls back to its default.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using Galsanex.Common.Lib.Linq;
using System.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Returns the inherited person list minus the person named by DeletePersonID, so one person
    /// cannot be picked as the one to keep in place of itself.
    /// </summary>
    public class PersonForKeepPickList : Person.PersonPickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // The base list gets the original key, not the substituted dictionary below, so its
            // own filtering sees whatever the caller passed.
            List<PickListItem> personList = base.GetItems(key);
            ParameterDictionary info = key as ParameterDictionary ?? new ParameterDictionary();
            // With no DeletePersonID, or a null value, keepPerson stays null and the base list is
            // returned unchanged.
            Guid? keepPerson = info.GetValueOr<Guid?>("DeletePersonID", null);

            if (keepPerson.HasValue)
            {
                // The comparison is an ordinal string match on Value, so an item is removed only
                // if its Value has exactly the text Guid.ToString produces, the lowercase
                // hyphenated form.
                string id = keepPerson.Value.ToString();
                personList = personList.Where(x => x.Value != id).ToList();
            }

            return personList;
        }
    }

    public class MaritalStatusPickList : PickList
    {
        /// <summary>
        /// Text and stored value are the same string, so a saved value can be compared directly
        /// with these constants.
        /// </summary>
        public const string Single = "Single";
        public const string Married = "Married";
        public const string Divorced = "Divorced";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>() { new PickListItem(Single, Single),
                                                                  new PickListItem(Married, Married),
                                                                  new PickListItem(Divorced, Divorced) };
            return items;
        }
    }

    public class EthnicityPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // Entries keep the order the call returns them in; null or empty strings are skipped,
            // so a blank ethnicity never shows up as an option.
            List<string> ethnicities = Inquiry.App.GetUniqueEthnicities();
            foreach (var ethnicity in ethnicities)
            {
                if (!string.IsNullOrEmpty(ethnicity))
                    items.Add(new PickListItem(ethnicity, ethnicity));
            }

            return items;
        }

         /// <summary>
        /// Set default configuration values in this method.
        /// For inheriting field level pick lists, the values will
        /// contain what was entered for the field's pick list
        /// configuration.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            // The config passed in is changed in place and the same instance is returned.
            config.AllowNew = true;
            return config;
        }
    }

    public class GenderPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            // Display text is the full word while the stored value is the short code, so saved
            // data holds "M" or "F" rather than "Male" or "Female".
            items.Add(new PickListItem("Male", "M"));
            items.Add(new PickListItem("Female", "F"));

            // The Non-Binary option, stored as "NB", is read from the client setting on each call,
            // so the list follows the setting as soon as it changes.
            if (ClientSettings.EnableNonBinaryGenderOption.GetValue())
            {
                items.Add(new PickListItem("Non-Binary", "NB"));
            }

            return items;
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            // Sets the mode on the passed config and returns that same instance.
            config.Mode = PicklistMode.Select;
            return config;
        }
    }

    public class NamePrefixPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // Each prefix is stored exactly as it is shown, period included.
            items.Add(new PickListItem("Mr.", "Mr."));
            items.Add(new PickListItem("Mrs.", "Mrs."));
            items.Add(new PickListItem("Ms.", "Ms."));
            items.Add(new PickListItem("Dr.", "Dr."));

            return items;
        }
    }

    public class CurrentUserAddressPickList : PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // With no logged-in person, the method returns an empty list and makes no address
            // call.
            Person currentUser = Person.App.GetLoggedInPerson();
            if (currentUser != null)
            {
                PagedResult<AddressJoin.Full> results = AddressJoin.App.GetByParentID(currentUser.PersonID);

                if (results != null)
                {
                    foreach (var joinedAddress in results.PagedData)
                    {
                        // Shows the address title but stores the AddressID as a string, so the
                        // saved value refers to the address record, not its text.
                        items.Add(new PickListItem(joinedAddress.AddressTitle, joinedAddress.AddressID.ToString()));
                    }
                }
            }

            return items;
        }
    }

    public class PersonEmailAddressPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // Items are built only when the dictionary has a PersonID entry holding a Guid; a
            // missing key or a null value yields an empty list.
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();

            if (param != null && param.ContainsKey("PersonID"))
            {

                Guid? _PersonID = param.GetValueOr<Guid?>("PersonID",null);

                if (_PersonID != null)
                {
                    // Sorting by Email ascending is handed to the search, so the items come out in
                    // that order.
                    QueryModifier qm = QueryModifier.SingleSort("Email", SortDirection.Ascending);

                    PagedResult<EmailAddress.Composite> results;

                    results = EmailAddress.App.SearchComposites(_PersonID.Value, qm);

                    if (results != null)
                    {
                        foreach (var emailAddress in results.PagedData)
                        {
                            items.Add(new PickListItem(emailAddress.Email, emailAddress.EmailAddressID.ToString()));
                        }
                    }
                }
            }

            return items;
        }
    }

    public class PersonPhoneNumberPickList : PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();

            if (param != null && param.ContainsKey("PersonID"))
            {

                // GetValueOr returns null when the entry is missing, so an absent PersonID gives
                // an empty list.
                Guid? _PersonID = param.GetValueOr<Guid?>("PersonID",null);

                if (_PersonID != null)
                {
                    QueryModifier qm = QueryModifier.SingleSort("PhoneNumber", SortDirection.Ascending);

                    PagedResult<PhoneNumberJoin.Composite> results;

                    results = PhoneNumberJoin.App.SearchComposites(_PersonID.Value);

                    if (results != null)
                    {
                        foreach (var phoneNumber in results.PagedData)
                        {
                            // Shows the phone number text and stores PhoneNumberID as a string.
                            items.Add(new PickListItem(phoneNumber.Number, phoneNumber.PhoneNumberID.ToString()));
                        }
                    }
                }
            }

            return items;
        }
    }

    public class ProgramHasParentPickList : PickList
    {
        /// <summary>
        /// Always reports true; the setter discards any assigned value.
        /// </summary>
        public override bool IsPublic { get { return true; } set { } }
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
            
            QueryModifier modifier = new QueryModifier();
            SortBy sort = new SortBy(){PropertyName = "Order",Direction = SortDirection.Ascending};
            // The search is sorted by Order, so items keep program order.
            modifier.Sorts = new List<SortBy>() { sort };

            PagedResult<Program.Full> programs = Program.App.Search(modifier);

            if(programs != null && programs.PagedData != null)
            {
                foreach (Program.Full result in programs.PagedData)
                {
                    if (result.Active)
                    {
                        // Keeps active programs that no other program in the same result page
                        // names as its parent, unless flagged DontShowInPortal. If A is the parent
                        // of B and C, only B and C are listed. The check scans the whole page once
                        // per program, so its cost grows with the square of the program count.
                        if(programs.PagedData.Where(x=> x.ParentProgramID == result.ProgramID).Count() == 0 && !result.DontShowInPortal)
                            items.Add(new PickListItem(result.Title, result.ProgramID.ToString()));
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Ties this list to the Program type; the setter discards any assigned value.
        /// </summary>
        public override Type OperatingOnType { get { return typeof(Program); } set { } }
    }

    public class ProgramNoParentPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
            
            QueryModifier modifier = new QueryModifier();
            SortBy sort = new SortBy(){PropertyName = "Order",Direction = SortDirection.Ascending};
            modifier.Sorts = new List<SortBy>() { sort };

            PagedResult<Program.Full> programs = Program.App.Search(modifier);

            if(programs != null && programs.PagedData != null)
            {
                foreach (Program result in programs.PagedData)
                {
                    // Keeps only active top-level programs, those with no ParentProgramID; unlike
                    // the leaf list, DontShowInPortal is not checked here.
                    if(!result.ParentProgramID.HasValue && result.Active)
                        items.Add(new PickListItem(result.Title, result.ProgramID.ToString()));
                }
            }
            return items;
        }


        public override Type OperatingOnType { get { return typeof(Program); } set { } }
    }

    public class ProgramsInTermPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();

            if(parameters != null)
            {
                List<PickListItem> items = new List<PickListItem>();

                // TermID wins, and GatherTermID is used only when TermID is missing or null. With
                // TermID absent and GatherTermID set, the programs of the gather term are listed.
                Guid? termid = parameters.GetValueOr<Guid?>("TermID", parameters.GetValueOr<Guid?>("GatherTermID", null));

                if (!termid.HasValue)
                {
                    // With no term at all, the whole list from the general program pick list is
                    // returned, built with a null key.
                    return new Program.ProgramPickList().GetItems(null);
                }

                else
                {
                    PagedResult<TermJoinProgram.Full> joins = TermJoinProgram.App.GetByTermID(termid.Value);

                    if (joins != null)
                    {
                        // Joins are ordered by their Order value within the term; a null result
                        // gives an empty list.
                        foreach (var join in joins.OrderBy(x => x.Order))
                        {
                            items.Add(new PickListItem(join.ProgramTitle, join.ProgramID.ToString()));
                        }
                    }

                    return items;

                }
            }

            return null;
        }
    }

    public class RelativeTypeTextPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            QueryModifier modifier = new QueryModifier();
            SortBy sort = new SortBy(){PropertyName = "Title",Direction = SortDirection.Ascending};
            modifier.Sorts = new List<SortBy>() { sort };
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
            // RelativeType and then RelationType from the key go at the top of the list, in that
            // order, so a value already saved stays selectable even if it no longer matches a
            // public type.
            string relativeType = param.GetValueOr<string>("RelativeType", null);
            if (!string.IsNullOrEmpty(relativeType))
                items.Add(new PickListItem(relativeType, relativeType));

            string relationType = param.GetValueOr<string>("RelationType", null);
            if (!string.IsNullOrEmpty(relationType))
                items.Add(new PickListItem(relationType, relationType));

            PagedResult<RelativeType.Full> results = RelativeType.App.Search(modifier);

            if(results != null && results.PagedData != null)
            {
                // The search is sorted by Title, and then this stable in-memory OrderBy on Order
                // means Order decides the final order, with Title breaking ties.
                foreach (RelativeType.Full result in results.PagedData.OrderBy(x => x.Order))
                {
                    // Types not marked public are left out entirely.
                    if (!result.IsPublic)
                        continue;
                    // The check compares Title with the text already present, while the items
                    // added carry FemaleTitle and MaleTitle. So a type is skipped only when some
                    // earlier item's text equals its Title.
                    if(items.Where(x => x.Text == result.Title).Count() > 0)
                        continue;
                    items.Add(new PickListItem(result.FemaleTitle, result.FemaleTitle));
                    // When both titles match, one item is added for the type; otherwise the female
                    // title comes first and then the male title.
                    if(result.MaleTitle != result.FemaleTitle)
                        items.Add(new PickListItem(result.MaleTitle, result.MaleTitle));
                }
            }

            return items;
        }

    }

    public class AllReportsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Donation reports and the reports from the category pick list are merged into one
            // list, then ordered by display text.
            List<PickListItem> results = DonationReports.GetDonationReportsFlat();

            results.AddRange(new ReportsForCategoryPickList().GetAllReports());


            return results.OrderBy(x => x.Text).ToList();
        }
    }

    public class AssessmentReportSchoolAddressStylePickList : PickList
    {
        /// <summary>
        /// Each style is stored as its own display text, so saved settings compare directly with
        /// these constants.
        /// </summary>
        public const string CITY_STATE = "City State";
        public const string FULL = "Full";
        public const string ONLY_STREET = "Only Street Address";
        public const string ONLY_CITY = "Only City";
        public const string CITY_STATE_ZIP = "City, State, and Zip";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>
            {
                new PickListItem(CITY_STATE, CITY_STATE),
                new PickListItem(FULL, FULL),
                new PickListItem(ONLY_STREET, ONLY_STREET),
                new PickListItem(ONLY_CITY, ONLY_CITY),
                new PickListItem(CITY_STATE_ZIP, CITY_STATE_ZIP),
            };

            return results;
        }
    }

    /// <summary>
    /// Provides assessment periods for the current super term
    /// </summary>
    public class AssessmentPeriodsInCurrentSuperTermForReportsPicklist : PickList
    {
        /// <summary>
        /// Lists every assessment period of every term under the current super term, ordered by due
        /// date and then by period type title.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>();

            List<PickListItem> periods = new AssessmentPeriod.AssessmentPeriodPickList().GetItems(null);

            // When no current super term is set, Guid.Empty is passed to the term lookup.
            Guid currenTerm = ClientSettings.CurrentSuperTerm.GetValue() ?? Guid.Empty;
            PagedResult<Term.Full> terms = Term.App.GetBySuperTermID(currenTerm);

            List<AssessmentPeriod.Full> types = new List<AssessmentPeriod.Full>();
            if (terms != null)
            {
                foreach (Term.Full term in terms)
                {
                    // Each term's periods are copied through the Full constructor into one
                    // combined list before sorting.
                    PagedResult<AssessmentPeriod.Full> periods2 = AssessmentPeriod.App.GetByTermID(term.TermID);
                    foreach (AssessmentPeriod.Full p in periods2)
                        types.Add(new AssessmentPeriod.Full(p));
                }

            }

            if (types != null)
            {
                // Sorting by due date and then by type title orders periods across all terms
                // together, not term by term.
                types = types.OrderBy(x => x.AssessmentDueDate).ThenBy(x => x.AssessmentPeriodTypeTitle).ToList();
            }

            if (types != null)
            {
                foreach (AssessmentPeriod.Full type in types)
                {
                    // The period type is fetched once per period, so the number of calls matches
                    // the number of periods.
                    AssessmentPeriodType.Full type2 = AssessmentPeriodType.App.GetFull(type.AssessmentPeriodTypeID);

                    // Text is the type title, the term code or the term title when the code is
                    // empty, and the due date as a short date in the current culture; for example
                    // "Quarter - Fall (a date)". The stored value is the AssessmentPeriodID.
                    results.Add(new PickListItem(string.Format("{0} - {1} ({2})", type2.Title, !string.IsNullOrEmpty(type.TermCode) ? type.TermCode : type.TermTitle, type.AssessmentDueDate.ToShortDateString()), type.AssessmentPeriodID.ToString()));
                }
            }

            return results;
        }

    }
        /// <summary>
        /// Builds the same items as the period list, but each stores the AssessmentPeriodTypeID. A
        /// type that recurs across terms therefore gives several items with different text and the
        /// same value.
        /// </summary>
        public class AssessmentPeriodTypesInCurrentSuperTermForReportsPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> results = new List<PickListItem>();

                List<PickListItem> periods = new AssessmentPeriod.AssessmentPeriodPickList().GetItems(null);

                Guid currenTerm = ClientSettings.CurrentSuperTerm.GetValue() ?? Guid.Empty;
                PagedResult<Term.Full> terms = Term.App.GetBySuperTermID(currenTerm);

                List<AssessmentPeriod.Full> types = new List<AssessmentPeriod.Full>();
                if (terms != null)
                {
                    foreach (Term.Full term in terms)
                    {
                        PagedResult<AssessmentPeriod.Full> periods2 = AssessmentPeriod.App.GetByTermID(term.TermID);
                        foreach(AssessmentPeriod.Full p in periods2)
                            types.Add(new AssessmentPeriod.Full(p));
                    }

                }

                if(types != null)
                {
                    types = types.OrderBy(x => x.AssessmentDueDate).ThenBy(x => x.AssessmentPeriodTypeTitle).ToList();
                }

                if (types != null)
                {
                    foreach (AssessmentPeriod.Full type in types)
                    {
                        AssessmentPeriodType.Full type2 = AssessmentPeriodType.App.GetFull(type.AssessmentPeriodTypeID);

                        // Only the stored value differs from the period list, so picking any of
                        // these items selects the period type, not one dated period.
                        results.Add(new PickListItem(string.Format("{0} - {1} ({2})", type2.Title, !string.IsNullOrEmpty(type.TermCode) ? type.TermCode : type.TermTitle, type.AssessmentDueDate.ToShortDateString()), type2.AssessmentPeriodTypeID.ToString()));
                    }
                }

                return results;
            }

        }
    /// <summary>
    /// Attendance Group Types
    /// </summary>
    public class AttendanceGroupTypesPickList : PickList
    {
        /// <summary>
        /// The stored values differ from the display text ("Arrivals" is shown as "Arrivals Only"),
        /// so saved values should be compared with these constants, not with the labels.
        /// </summary>
        public const string ArrivalsOnly = "Arrivals";
        public const string Both = "Both";
        public const string DeparturesOnly = "Departures";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>
            {
                new PickListItem("Arrivals Only", ArrivalsOnly),
                new PickListItem("Departures and Arrivals", Both),
                new PickListItem("Departures Only", DeparturesOnly),
            };

            return results;
        }
    }
    public class DisplayAssessmentValuesAsPickList : PickList
    {
        /// <summary>
        /// Each mode's stored value is a constant that differs from its longer display label.
        /// </summary>
        public const string COURSEASSESSMENTENTRYTYPE = "Use Course Assessment Entry Type";
        public const string LETTERGRADE = "Letter Grade";
        public const string PERCENTAGE = "Percentage";
        public const string DEFAULTTHENLETTERGRADE = "As Entered then Letter Grades for Averages";
        public const string DEFAULTTHENPERCENTAGE = "As Entered then Percentages for Averages";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>
            {
                new PickListItem("Use 'Course Assessment Entry Type' for Grades & Averages", COURSEASSESSMENTENTRYTYPE),
                new PickListItem("Use 'Letter Grades' for Grades & Averages", LETTERGRADE),
                new PickListItem("Use 'Percentages' for Grades & Averages", PERCENTAGE),
                new PickListItem("As Entered for Grades then 'Letter Grades' for Averages", DEFAULTTHENLETTERGRADE),
                new PickListItem("As Entered for Grades then 'Percentages' for Averages", DEFAULTTHENPERCENTAGE),
            };

            return results;
        }
    }

    public class ByProgramGatherDateChoicePickList : PickList
    {
        /// <summary>
        /// Stored values are these identifier-style constants; only the display text is meant for
        /// people to read.
        /// </summary>
        public const string AcademicYearSchoolDates = "AcademicYearSchoolDates";
        public const string AcademicYearWorkDates = "AcademicYearWorkDates";
        public const string FiscalYearDates = "FiscalYearDates";
        public const string OtherDates = "OtherDates";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>
            {
                new PickListItem("Academic Year School Dates", AcademicYearSchoolDates),
                new PickListItem("Academic Yea rWork Dates", AcademicYearWorkDates),
                new PickListItem("Fiscal Year Dates", FiscalYearDates),
                new PickListItem("Custom Dates", OtherDates),

            };

            return results;
        }
    }

    public class ByProgramRelativesThatCountChoicePickList : PickList
    {

        /// <summary>
        /// The stored value picks which relatives count, and code checks it against these
        /// constants, not against the shown text.
        /// </summary>
        public const string GuardiansOnly = "GuardiansOnly";
        public const string GuardiansOrStudents = "GuardiansOrStudents";
        public const string AnyRelative = "AnyRelative";
        public const string AnyRelativeOrStudents = "AnyRelativeOrStudents";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>
            {
                new PickListItem("Guardians Only", GuardiansOnly),
                new PickListItem("Guardians Or Students", GuardiansOrStudents),
                new PickListItem("Any Relative", AnyRelative),
                new PickListItem("Any Relative Or Students", AnyRelativeOrStudents),
            };

            return results;
        }
    }
}
