/*
 * Sets up the base email-sending view for families. Rows come from
 * FamilyForEachHeadOfHouseholdQuery, and selections and return targets are keyed by FamilyID. Each
 * address comes from DefaultFamilyMemberEmail and is titled with that member's name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    /*<ProtectedSource>*/

    #region [Supporting Types]

    #endregion [Supporting Types]

    #region [Constructor]

    #endregion [Constructor]

    public partial class FamilySendEmailView
        : SendEmailViewBase<FamilyForEachHeadOfHouseholdQuery>
    {
        /*</ProtectedSource>*/
        #region class: SendEmailViewBase impl

        public override string FormTitle
        { get { return "Send Email to Family"; } }

        /// <summary>
        /// Property names are passed as strings, so they must match the query's property names
        /// exactly or the lookup fails at run time.
        /// </summary>
        public override string PropertyNameToGetSelectionIDsOn
        { get { return "FamilyID"; } }

        public override string PropertyNameToGetEmailAddressFrom
        { get { return "DefaultFamilyMemberEmail"; } }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        { get { return "FamilyID"; } }

        public override Func<FamilyForEachHeadOfHouseholdQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                return (p) =>
                {
                    // Joins first and last name with one space, for example "Ann" and "Lee" give
                    // "Ann Lee"; a null part becomes empty, leaving a stray space.
                    return string.Format("{0} {1}", p.DefaultFamilyMemberFirstName, p.DefaultFamilyMemberLastName);
                };
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            // No follow-up work after a send; it just reports success.
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName {get {return "FamilyID";} }

        /// <summary>
        /// Creates a throwaway Family only to read its system class ID.
        /// </summary>
        public override int ParentSystemClassID { get { return (new Family()).GetSystemClassId(); } }

        public override Type ViewTypeForTemplateHints{get{return typeof(FamilyView);}}

        #endregion

        /*<ProtectedSource>*/
    }
}
