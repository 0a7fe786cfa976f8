/*
 * Turns a fixed set of payment profile log types into pick-list items whose label and stored value
 * are the same string, and provides two static helpers that work on those strings.
 * GetFromAuthneteCheckReturnCode maps an R-prefixed eCheck return code to a description from the
 * nested eCheckReturnCodes class. Because the Insufficient Funds description is also offered by
 * GetItems, the text returned for R01 is itself a selectable log type. GetDynamicButtonInfo takes
 * a log type string and returns a DynamicButton naming the view, command and caption used to
 * resolve it. Nothing here keeps state between calls.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
    using Galsanex.Platform.Application.Views;

    /// <summary>
    /// GetItems is the only instance member. The helpers are static and the nested types stand
    /// alone, so they can be used without creating the pick list.
    /// </summary>
    public class ExternalPaymentProfileLogTypePickList : PickList {

        /// <summary>
        /// Each constant serves as both label and value, so changing a value changes what GetItems
        /// offers and what GetDynamicButtonInfo matches against, as it does for Expired.
        /// </summary>
        public const string UnresolveTransactionForPaymentProfile = "Unresolved Transaction For Payment Profile";
        public const string PaymentProfileUpdated = "User Updated Payment Profile";
        public const string CVV2ExpirationUpdated = "User Updated CVV2/Expiration Date";
        public const string UnresolvedTransactionAttached = "Unresolved Transaction Attached to Invoice";
        public const string FundsAdded = "Funds Added";
        public const string TransactionReRunForProfile = "Transaction Re Run for Profile";
        public const string ProfileDeactivated = "Profile Deactivated";
        public const string Replaced = "Replaced";
        public const string ReplacedBy = "Replaced By";
        public const string PaymentPlanError = "Error While Running Payment Plan";
        public const string Expired = "Expired";
        public const string Resolved = "User Marked Profile Resolved";
        public const string PaymentProfileSetAsPrimary = "Payment Method Set as Primary for Payment Plan";

        /// <summary>
        /// The key is not read. A new list is built on every call, so a caller may modify the
        /// returned list without affecting later calls.
        /// </summary>
        public override List<PickListItem> GetItems(object key) {

            // Thirteen items in this fixed order: twelve of the constants above, then the
            // Insufficient Funds return description, which makes that description selectable as a
            // log type like the others.
            var items = new List<PickListItem>() {
                new PickListItem(UnresolveTransactionForPaymentProfile, UnresolveTransactionForPaymentProfile),
                new PickListItem(PaymentProfileUpdated, PaymentProfileUpdated),
                new PickListItem(UnresolvedTransactionAttached, UnresolvedTransactionAttached),
                new PickListItem(FundsAdded, FundsAdded),
                new PickListItem(TransactionReRunForProfile, TransactionReRunForProfile),
                new PickListItem(ProfileDeactivated, ProfileDeactivated),
                new PickListItem(Replaced, Replaced),
                new PickListItem(ReplacedBy, ReplacedBy),
                new PickListItem(PaymentPlanError, PaymentPlanError),
                new PickListItem(Expired, Expired),
                new PickListItem(Resolved, Resolved),
                new PickListItem(PaymentProfileSetAsPrimary, PaymentProfileSetAsPrimary),
                new PickListItem(eCheckReturnCodes.InsufficientFunds, eCheckReturnCodes.InsufficientFunds)
            };

            return items;
        }

        /// <summary>
        /// Builds button settings for a log entry of the given type. It starts from a general
        /// resolve action on ExternalPaymentProfileLogView, then overrides all three fields for the
        /// two special types. A null or unknown code keeps the defaults. Example: "Expired" yields
        /// view ExternalPaymentProfileView, command EditForPortal and title Update Expiration,
        /// while "Funds Added" yields command ResolveGeneral and title Resolve.
        /// </summary>
        public static DynamicButton GetDynamicButtonInfo(string code) {
            // These defaults cover every code without a special case: the general resolve command
            // on the log view, captioned Resolve.
            var toreturn = new DynamicButton() {
                ViewNameForAction = typeof(ExternalPaymentProfileLogView).GetFullName(),
                CommandForAction = "ResolveGeneral",
                AppButtonTitle = "Resolve"
            };

            var tempview = new ExternalPaymentProfileLogView();

            // GetFromAuthneteCheckReturnCode returns this same string for R01, so that return code
            // leads to the ResolveInsufficientFunds command with its own caption.
            if (code == eCheckReturnCodes.InsufficientFunds) {
                toreturn.ViewNameForAction = typeof(ExternalPaymentProfileLogView).GetFullName();
                toreturn.CommandForAction = "ResolveInsufficientFunds";
                toreturn.AppButtonTitle = "Resolve Insufficient Funds";
            }

            // The two tested strings differ, so at most one override applies and the order of the
            // tests does not change the result. Only this case switches to the payment profile
            // view, using its EditForPortal command instead of a resolve command.
            if (code == Expired) {
                toreturn.ViewNameForAction = typeof(ExternalPaymentProfileView).GetFullName();
                toreturn.CommandForAction = "EditForPortal";
                toreturn.AppButtonTitle = "Update Expiration";
            }

            return toreturn;
        }

        /// <summary>
        /// Description strings for eCheck return codes, produced by GetFromAuthneteCheckReturnCode.
        /// Callers receive and compare the string value, not the member name, so editing a value
        /// changes the text they get back.
        /// </summary>
        public class eCheckReturnCodes {
            public const string InsufficientFunds = "Insufficient Funds";
            public const string AccountClosed = "Account Closed";
            public const string Noaccountunabletoloc = "No account/unable to locate account";
            public const string InvalidAccountNumber = "Invalid Account Number";
            public const string UnauthorizedDebittoC = "Unauthorized Debit to Consumer Account Using Corporate SEC Code";
            /// <summary>
            /// The apostrophe here is a typographic one, not ASCII, so an exact comparison with
            /// text typed using a plain apostrophe will not match.
            /// </summary>
            public const string ReturnedperODFIsReq = "Returned per ODFI’s Request";
            public const string AuthRevokedbyCustome = "Auth Revoked by Customer";
            public const string PaymentStoppedbyCust = "Payment Stopped by Customer";
            public const string UncollectedFunds = "Uncollected Funds";
            /// <summary>
            /// R10 maps to this single combined description, so the text alone does not say which
            /// of the listed reasons applied.
            /// </summary>
            public const string CustomerAdvisesNotAu = "Customer Advises Not Authorized, Not Authorized, Notice Not Provided, Improper Source Document, or Amount of Entry not Accurately Obtained from Source Document";
            public const string CheckTruncationRetur = "Check Truncation Return Entry";
            public const string InvalidABACodeduetoB = "Invalid ABA Code due to Branch Sold to another RDFI";
            public const string InvalidACHRoutingNum = "Invalid ACH Routing Number";
            public const string RepresentativePayeeD = "Representative Payee Deceased or No Longer Authorized";
            public const string BeneficiaryorAccount = "Beneficiary or Account Holder Deceased";
            public const string AccountFrozen = "Account Frozen";
            public const string FileRecordEditCriter = "File Record Edit Criteria";
            public const string ImproperEffectiveEnt = "Improper Effective Entry Date";
            public const string AmountFieldError = "Amount Field Error";
            public const string NonTransactionAccoun = "Non Transaction Account";
            public const string InvalidCompanyIdenti = "Invalid Company Identification";
            public const string InvalidIndividualIDN = "Invalid Individual ID Number";
            public const string CreditEntryrefusedby = "Credit Entry refused by receiver";
            public const string DuplicateEntry = "Duplicate Entry";
            public const string AddendaError = "Addenda Error";
            public const string MandatoryFieldError = "Mandatory Field Error";
            public const string TraceNumberError = "Trace Number Error";
            public const string RoutingNumberCheckdi = "Routing Number Check-digit Error";
            public const string CorporateCustomerAdv = "Corporate Customer Advises not authorized";
            public const string RDFINotParticipantin = "RDFI Not Participant in Check Truncation Program";
            public const string PermissibleReturnEnt = "Permissible Return Entry";
            public const string RDFINonSettlement = "RDFI Non-Settlement";
            public const string ReturnofXCKEntry = "Return of XCK Entry";
            public const string LimitedParticipateDF = "Limited Participate DFI";
            public const string ReturnofImproperDebi = "Return of Improper Debit Entry";
            public const string ReturnofImproperCred = "Return of Improper Credit Entry";
            public const string SourceDocumentPresen = "Source Document Presented for Payment";
            public const string StopPaymentImproperS = "Stop Payment Improper Source Document";
            public const string ImproperSourceDocume = "Improper Source Document";
            public const string ReturnofENREntrybyFe = "Return of ENR Entry by Federal Government";
            public const string InvalidtransactionCo = "Invalid transaction Code (ENR)";
            /// <summary>
            /// Differs from RoutingNumberCheckdi above only in letter case. R28 maps to that member
            /// and R42 to this one, and their string values also differ.
            /// </summary>
            public const string RoutingNumberCheckDi = "Routing Number Check Digit Error (ENR only)";
            public const string InvalidDFIAccountNum = "Invalid DFI Account Number (ENR only)";
            /// <summary>
            /// Separate from InvalidIndividualIDN: R22 returns that one, and R44 returns this
            /// longer text.
            /// </summary>
            public const string InvalidIndividualIDNENR = "Invalid Individual ID Number/Identification Number (ENR only)";
            public const string InvalidIndividualNam = "Invalid Individual Name/Company Name (ENR only)";
            public const string InvalidRepresentativ = "Invalid Representative Payee Indicator (ENR only)";
            public const string DuplicateEnrollmentE = "Duplicate Enrollment (ENR only)";
            public const string RDFINotQualifiedtoPa = "RDFI Not Qualified to Participate";
            public const string ItemineligibleNotice = "Item ineligible, Notice Not Provided, or Item not Authorized";
            public const string PaymentStopped = "Payment Stopped";
            public const string ItemandACHEntryPrese = "Item and ACH Entry Presented for Payment";
            public const string DuplicateReturn = "Duplicate Return";
            public const string UntimelyReturn = "Untimely Return";
            public const string FieldErrors = "Field Error(s)";
            public const string PermissibleEntryNotA = "Permissible Entry Not Accepted/Return not Requested by ODFI";
            public const string MisroutedDishonoredR = "Misrouted Dishonored Return";
            public const string UntimelyDishonoredRe = "Untimely Dishonored Return";
            public const string TimelyOriginalReturn = "Timely Original Return";
            public const string CorrectedReturn = "Corrected Return";
            public const string OriginalReturnNotaDu = "Original Return Not a Duplicate";
            public const string NoErrorsFound = "No Errors Found";
            public const string CrossbordercodingErr = "Cross border coding Error";
            public const string SystemisNotaParticip = "System is Not a Participant in Cross border program";
            public const string InvalidForeignRDFI = "Invalid Foreign RDFI";
            public const string ForeignRDFIunabletos = "Foreign RDFI unable to settle";
            public const string EntrynotProcessedbyO = "Entry not Processed by OGO";
        }

        /// <summary>
        /// Plain settings holder returned by GetDynamicButtonInfo: the full type name of the view
        /// to open, the command to run there, and the button caption. It has no behavior, and a
        /// fresh instance is made per call, so a caller may change it freely.
        /// </summary>
        public class DynamicButton {
            /// <summary>
            /// Both the default and the overrides fill this from a view type's GetFullName result.
            /// </summary>
            public String ViewNameForAction { get; set; }
            public string CommandForAction { get; set; }
            public string AppButtonTitle { get; set; }
        }

        /// <summary>
        /// Maps a return code to its description using exact, case-sensitive string comparison.
        /// Codes are tested in sequence, and the first match returns. Accepted codes are R01 to
        /// R47, R50 to R53, R67 to R76 and R80 to R84. Anything else returns null, including
        /// lower-case input such as "r01", codes with surrounding spaces, and null itself, so
        /// callers must trim and normalise first. Example: "R16" returns "Account Frozen".
        /// </summary>
        public static string GetFromAuthneteCheckReturnCode(string code) {

            // Example: "R01" returns Insufficient Funds, which GetDynamicButtonInfo then turns
            // into the Resolve Insufficient Funds button.
            if (code == "R01") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InsufficientFunds;
            if (code == "R02") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.AccountClosed;
            if (code == "R03") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.Noaccountunabletoloc;
            if (code == "R04") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidAccountNumber;
            if (code == "R05") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.UnauthorizedDebittoC;
            if (code == "R06") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ReturnedperODFIsReq;
            if (code == "R07") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.AuthRevokedbyCustome;
            if (code == "R08") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.PaymentStoppedbyCust;
            if (code == "R09") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.UncollectedFunds;
            if (code == "R10") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.CustomerAdvisesNotAu;
            if (code == "R11") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.CheckTruncationRetur;
            if (code == "R12") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidABACodeduetoB;
            if (code == "R13") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidACHRoutingNum;
            if (code == "R14") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.RepresentativePayeeD;
            if (code == "R15") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.BeneficiaryorAccount;
            if (code == "R16") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.AccountFrozen;
            if (code == "R17") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.FileRecordEditCriter;
            if (code == "R18") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ImproperEffectiveEnt;
            if (code == "R19") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.AmountFieldError;
            if (code == "R20") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.NonTransactionAccoun;
            if (code == "R21") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidCompanyIdenti;
            if (code == "R22") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidIndividualIDN;
            if (code == "R23") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.CreditEntryrefusedby;
            if (code == "R24") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.DuplicateEntry;
            if (code == "R25") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.AddendaError;
            if (code == "R26") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.MandatoryFieldError;
            if (code == "R27") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.TraceNumberError;
            if (code == "R28") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.RoutingNumberCheckdi;
            if (code == "R29") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.CorporateCustomerAdv;
            if (code == "R30") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.RDFINotParticipantin;
            if (code == "R31") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.PermissibleReturnEnt;
            if (code == "R32") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.RDFINonSettlement;
            if (code == "R33") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ReturnofXCKEntry;
            if (code == "R34") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.LimitedParticipateDF;
            if (code == "R35") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ReturnofImproperDebi;
            if (code == "R36") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ReturnofImproperCred;
            if (code == "R37") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.SourceDocumentPresen;
            if (code == "R38") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.StopPaymentImproperS;
            if (code == "R39") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ImproperSourceDocume;
            if (code == "R40") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ReturnofENREntrybyFe;
            if (code == "R41") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidtransactionCo;
            if (code == "R42") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.RoutingNumberCheckDi;
            if (code == "R43") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidDFIAccountNum;
            if (code == "R44") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidIndividualIDNENR;
            if (code == "R45") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidIndividualNam;
            if (code == "R46") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidRepresentativ;
            if (code == "R47") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.DuplicateEnrollmentE;
            // There is no branch for R48 or R49, so those codes return null.
            if (code == "R50") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.RDFINotQualifiedtoPa;
            if (code == "R51") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ItemineligibleNotice;
            if (code == "R52") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.PaymentStopped;
            if (code == "R53") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ItemandACHEntryPrese;
            // The accepted codes jump from R53 to R67 here, so R54 through R66 return null.
            if (code == "R67") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.DuplicateReturn;
            if (code == "R68") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.UntimelyReturn;
            if (code == "R69") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.FieldErrors;
            if (code == "R70") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.PermissibleEntryNotA;
            if (code == "R71") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.MisroutedDishonoredR;
            if (code == "R72") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.UntimelyDishonoredRe;
            if (code == "R73") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.TimelyOriginalReturn;
            if (code == "R74") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.CorrectedReturn;
            if (code == "R75") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.OriginalReturnNotaDu;
            if (code == "R76") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.NoErrorsFound;
            // R77 through R79 have no branch and return null.
            if (code == "R80") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.CrossbordercodingErr;
            if (code == "R81") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.SystemisNotaParticip;
            if (code == "R82") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.InvalidForeignRDFI;
            if (code == "R83") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.ForeignRDFIunabletos;
            if (code == "R84") return ExternalPaymentProfileLogTypePickList.eCheckReturnCodes.EntrynotProcessedbyO;

            // Null is the only signal that the code was not recognised, so callers must handle it.
            // Passing that null on to GetDynamicButtonInfo yields the default Resolve button.
            return null;

        }
    }
}
