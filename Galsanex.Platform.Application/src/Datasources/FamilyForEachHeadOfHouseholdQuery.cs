/*
 * Declares a family datasource for FamilyView. It has the same property list, default sort and
 * metadata parent as FamilyStandardQuery and differs only in its ID and title. When the caller
 * gives no sort, SortIfNone orders rows by AccountTitle ascending. Each money amount is held
 * twice, as a nullable decimal and as a matching Formatted string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Datasources
{
    public class FamilyForEachHeadOfHouseholdQuery : GalsanexDatasourceBase<Family, FamilyForEachHeadOfHouseholdQuery, FamilyForEachHeadOfHouseholdQuery>
    {
        #region Implementation of abstract members
        /// <summary>
        /// Returns its own constant. It differs from FamilyStandardQuery's ID even though both
        /// datasources share the same shape.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("EC76FAE6-4969-431E-851F-B16E2D70DDEA");
        }

        public override Type ViewName()
        {
            return typeof(FamilyView);
        }

        public override string DatasourceTitle()
        {
            return "Family Standard Query Per Head of Household";
        }
        /// <summary>
        /// Used only when no sort is supplied. A sort the caller gives takes precedence.
        /// </summary>
        public override SortBy SortIfNone()
        {
            // "AccountTitle" refers to the property by string, so renaming the property means
            // updating this string.
            return new SortBy { PropertyName = "AccountTitle", Direction = SortDirection.Ascending };
        }

        public override string MetaDataParentPropertyName()
        {
            // Must match the FamilyID property name below.
            return "FamilyID";
        }
        #endregion
        #region Properties
        public Guid FamilyID { get; set; }
        public string FamilyName { get; set; }
        public string FamilyGreetingPrimary { get; set; }
        public string FamilyGreetingAll { get; set; }
        public bool Active { get; set; }
        public string AccountTitle { get; set; }
        /// <summary>
        /// Each nullable amount has a string twin. Null means no value, which is distinct from
        /// zero.
        /// </summary>
        public decimal? AccountTotal { get; set; }
        public string AccountTotalFormatted { get; set; }
        public decimal? AmountPaid { get; set; }
        public string AmountPaidFormatted { get; set; }
        public decimal? Balance { get; set; }
        public string BalanceFormatted { get; set; }
        public decimal? CurrentDue { get; set; }
        public string CurrentDueFormatted { get; set; }
        public decimal? PastDue { get; set; }
        public string PastDueFormatted { get; set; }
        public decimal? FutureDue { get; set; }
        public string FutureDueFormatted { get; set; }
        public decimal? TotalDue { get; set; }
        public string TotalDueFormatted { get; set; }
        public string NextDueDate { get; set; }
        public decimal? NextAmount { get; set; }
        public string NextAmountFormatted { get; set; }
        /// <summary>
        /// NoFamily is a plain bool and defaults to false on every row.
        /// </summary>
        public bool NoFamily { get; set; }
        public string Status { get; set; }
        public string FamilyEmails { get; set; }
        public bool IsPaidInFull { get; set; }
        public bool IsCurrent { get; set; }
        public bool IsOutstanding { get; set; }
        public bool IsPastDue { get; set; }
        /// <summary>
        /// The counts are non-nullable ints, so a family with nothing to count shows 0.
        /// </summary>
        public int FamilyMemberCount { get; set; }
        public int InvoiceCount { get; set; }
        public bool HasInvoices { get; set; }
        public string TodaysDate { get; set; }

        /// <summary>
        /// The DefaultFamilyMember fields describe one member's name, email, address and greeting.
        /// They appear only in these two family datasources.
        /// </summary>
        public string DefaultFamilyMemberFirstName { get; set; }
        public string DefaultFamilyMemberLastName { get; set; }
        public string DefaultFamilyMemberEmail { get; set; }
        public string DefaultFamilyMemberAddress1 { get; set; }
        public string DefaultFamilyMemberAddress2 { get; set; }
        public string DefaultFamilyMemberCity { get; set; }
        public string DefaultFamilyMemberRegion { get; set; }
        public string DefaultFamilyMemberPostalCode { get; set; }
        public string DefaultFamilyMemberCountry { get; set; }
        public string DefaultFamilyMemberSalutationFirstname { get; set; }
        public string DefaultFamilyMemberSalutationLastname { get; set; }
        public string DefaultFamilyMemberFamilySalutation { get; set; }
        public string DefaultFamilyMemberGreeting { get; set; }
        #endregion


        #region Methods
        #endregion


    }
}
