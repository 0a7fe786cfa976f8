/*
 * Five email-sending views set up the shared send-email base for report rows: three donor-profile
 * report wrappers (LYBUNT, recency, SYBUNT), top donors by donor profile, and top donors by
 * person. Each class only supplies overrides. These give the names of the row properties that hold
 * the selection ID, email address and return-target ID, a delegate that builds the display title
 * for each address, the parent property and system class ID, and the view type used for template
 * hints. The four donor-profile views differ only in row type and form title, and the person view
 * keys on PersonID instead. None keeps state.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.MailChimp;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources.ReportWrappers;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Datasources;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Every ID lookup is keyed on DonorProfileID, so selections, returned targets and the parent
    /// link all point at the donor profile rather than at a single report row. The names are plain
    /// string literals, so renaming a wrapper property is not caught at compile time.
    /// </summary>
    public class DonorProfileLYBUNTEmailViewVersion2 : SendEmailViewBase<DonorProfileLYBUNTExpensiveQueryWrapperVersion2>
    {
        public override string FormTitle
        {
            get { return "Send Email to Donor Profiles"; }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get { return "DonorProfileID"; }
        }

        /// <summary>
        /// The address comes from the donor profile's default email property on the row, not from
        /// any other address the profile may hold.
        /// </summary>
        public override string PropertyNameToGetEmailAddressFrom
        {
            get { return "DonorProfileDefaultEmailAddress"; }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get { return "DonorProfileID"; }
        }

        /// <summary>
        /// The title shown beside each address is the profile's giving name, read directly from the
        /// row.
        /// </summary>
        public override Func<DonorProfileLYBUNTExpensiveQueryWrapperVersion2, string> BuildEmailAddressTitleFunction
        {
            get { return c => c.DonorProfileGivingName; }
        }

        /// <summary>
        /// Send results are accepted as they are. The view does no follow-up per recipient and
        /// reports success whatever the individual results contain.
        /// </summary>
        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName
        {
            get { return "DonorProfileID"; }
        }

        /// <summary>
        /// A new DonorProfile instance is built on each read only to ask for its system class ID.
        /// That ID pairs with ParentIDPropertyName to identify the parent record type.
        /// </summary>
        public override int ParentSystemClassID
        {
            get { return new DonorProfile().GetSystemClassId(); }
        }

        /// <summary>
        /// Template hints come from the donor profile view, not from the report wrapper type.
        /// </summary>
        public override Type ViewTypeForTemplateHints
        {
            get { return typeof(DonorProfileView); }
        }
    }

    /// <summary>
    /// Same configuration as the LYBUNT view, bound to the recency wrapper as its row type.
    /// </summary>
    public class DonorProfileRecencyEmailViewVersion2 : SendEmailViewBase<DonorProfileRecencyExpensiveQueryWrapperVersion2>
    {
        public override string FormTitle
        {
            get { return "Send Email to Donor Profiles"; }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get { return "DonorProfileID"; }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get { return "DonorProfileDefaultEmailAddress"; }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get { return "DonorProfileID"; }
        }

        public override Func<DonorProfileRecencyExpensiveQueryWrapperVersion2, string> BuildEmailAddressTitleFunction
        {
            get { return c => c.DonorProfileGivingName; }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName
        {
            get { return "DonorProfileID"; }
        }

        public override int ParentSystemClassID
        {
            get { return new DonorProfile().GetSystemClassId(); }
        }

        public override Type ViewTypeForTemplateHints
        {
            get { return typeof(DonorProfileView); }
        }
    }

    /// <summary>
    /// Same configuration as the LYBUNT view, bound to the SYBUNT wrapper as its row type.
    /// </summary>
    public class DonorProfileSYBUNTEmailViewVersion2 : SendEmailViewBase<DonorProfileSYBUNTExpensiveQueryWrapperVersion2>
    {
        public override string FormTitle
        {
            get { return "Send Email to Donor Profiles"; }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get { return "DonorProfileID"; }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get { return "DonorProfileDefaultEmailAddress"; }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get { return "DonorProfileID"; }
        }

        public override Func<DonorProfileSYBUNTExpensiveQueryWrapperVersion2, string> BuildEmailAddressTitleFunction
        {
            get { return c => c.DonorProfileGivingName; }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName
        {
            get { return "DonorProfileID"; }
        }

        public override int ParentSystemClassID
        {
            get { return new DonorProfile().GetSystemClassId(); }
        }

        public override Type ViewTypeForTemplateHints
        {
            get { return typeof(DonorProfileView); }
        }
    }

    /// <summary>
    /// Differs from the other donor-profile views only in its row type and its form title.
    /// </summary>
    public class TopDonorsByDonorProfileEmailViewVersion2 : SendEmailViewBase<TopDonorsByDonorProfileQueryWrapperVersion2Complex>
    {
        public override string FormTitle
        {
            get { return "Send Email to Top Donor Profiles"; }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get { return "DonorProfileID"; }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get { return "DonorProfileDefaultEmailAddress"; }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get { return "DonorProfileID"; }
        }

        public override Func<TopDonorsByDonorProfileQueryWrapperVersion2Complex, string> BuildEmailAddressTitleFunction
        {
            get { return c => c.DonorProfileGivingName; }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName
        {
            get { return "DonorProfileID"; }
        }

        public override int ParentSystemClassID
        {
            get { return new DonorProfile().GetSystemClassId(); }
        }

        public override Type ViewTypeForTemplateHints
        {
            get { return typeof(DonorProfileView); }
        }
    }

    /// <summary>
    /// Selections, return targets and the parent link are keyed on PersonID. The address is read
    /// from DonorEmailAddress rather than from a donor-profile default address.
    /// </summary>
    public class TopDonorsByPersonEmailViewVersion2 : SendEmailViewBase<TopDonorsByPersonQueryWrapperVersion2Complex>
    {
        public override string FormTitle
        {
            get { return "Send Email to Top Person Donors"; }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get { return "PersonID"; }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get { return "DonorEmailAddress"; }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get { return "PersonID"; }
        }

        public override Func<TopDonorsByPersonQueryWrapperVersion2Complex, string> BuildEmailAddressTitleFunction
        {
            // First and last name are joined with one space. A null part becomes empty in
            // interpolation, so a row with DonorFirstname "Ann" and a null last name gives "Ann "
            // with a trailing space.
            get { return c => $"{c.DonorFirstname} {c.DonorLastname}"; }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName
        {
            get { return "PersonID"; }
        }

        public override int ParentSystemClassID
        {
            // The parent class ID comes from Person, matching PersonID as the parent property.
            get { return new Person().GetSystemClassId(); }
        }

        public override Type ViewTypeForTemplateHints
        {
            // Template hints use the person view rather than the donor profile view.
            get { return typeof(PersonView); }
        }
    }
}
