/*
 * Shared helpers for import routines. The Reconcile methods attach tags, email addresses, phone
 * numbers, addresses and custom field values to a parent record identified by ParentID and
 * ParentSystemClassID. They write to storage only when Commit is true, and a non-empty input that
 * reaches the end logs a resolved action on the import line item.
 * EvaluateResultAndAddActionIfNecessary and Validate turn a failed ValidationResultCollection into
 * an unresolved exception action, and they throw if that action cannot be saved. The remaining
 * methods normalize raw source values before they are used.
 */
using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public static partial class GeneralImports
    {
        public const string InternalSystemName = "Internal";

        /// <summary>
        /// Adds the comma-separated tags of TagsList to the parent (existing tag joins are kept).
        /// Nothing is saved unless Commit is true; either way the tags are logged on the line item.
        /// </summary>
        public static ValidationResultCollection ReconcileTags(string TagsList, Guid ParentID, int ParentSystemClassID, string ParentTitle, ImportLogLineItem LineItem, bool Commit)
        {
            // An empty or null list returns success at once, so no action is logged for the line
            // item.
            var result = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(TagsList))
                return result;
            // RemoveEmptyEntries drops gaps from doubled commas, so "a,,b" gives ["a","b"].
            // Entries are not trimmed, so "a, b" gives "a" and " b".
            var TagNames = TagsList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (Commit)
                result += Tag.App.ReconcileTagsFor(ParentID, ParentSystemClassID, TagNames);
            // The action is logged whether or not Commit is true, so an uncommitted run still
            // shows what would be tagged.
            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
            action.ActionTaken = string.Format("Tagged {0} with {1}.", ParentTitle, string.Join(", ", TagNames));
            action.Resolved = true;
            ImportLogLineItemAction.App.Update(action);
            return result;
        }

        /// <summary>
        /// Records a resolved action with the given text on the line item. The Update result is
        /// discarded, so it never changes the caller's returned result.
        /// </summary>
        private static void LogReconcileAction(ImportLogLineItem LineItem, string ActionTaken)
        {
            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
            action.ActionTaken = ActionTaken;
            action.Resolved = true;
            ImportLogLineItemAction.App.Update(action);
        }

        /// <summary>
        /// Adds the email address to the parent, or updates the parent's record of that address
        /// (type, do not publish, do not email). Nothing is saved unless Commit is true.
        /// </summary>
        public static ValidationResultCollection ReconcileEmailAddress(string Email, string EmailTypeTitle, bool DoNotPublish, Guid ParentID, int ParentSystemClassID, string ParentTitle, ImportLogLineItem LineItem, bool Commit, bool DoNotEmail)
        {
            var result = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Email))
                return result;
            Email = Email.Trim();
            if (Commit)
            {
                // The lookup is by parent, class and address. If no match is found, a new record
                // is created, and an existing record has its flags overwritten below.
                EmailAddress address = EmailAddress.App.Get(ParentID, ParentSystemClassID, Email) ?? EmailAddress.App.New(ParentID, ParentSystemClassID);
                address.Email = Email;
                // A null title leaves the stored type unchanged. An empty string is not null, so
                // it still goes to GetOrCreate.
                if (EmailTypeTitle != null)
                {
                    var emailType = EmailType.App.GetOrCreate(EmailTypeTitle);
                    if (emailType == null)
                    {
                        // Returning here skips both the save and the log entry for this address.
                        result.AddResult("EmailTypeID", string.Format("Could not create the email type {0}.", EmailTypeTitle));
                        return result;
                    }
                    address.EmailTypeID = emailType.EmailTypeID;
                }
                // Both flags always overwrite the stored values, unlike the optional type.
                address.DoNotPublish = DoNotPublish;
                address.DoNotEmail = DoNotEmail;
                result += EmailAddress.App.Update(address);
            }
            LogReconcileAction(LineItem, string.Format("Set email address {0} for {1}.", Email, ParentTitle));
            return result;
        }

        /// <summary>
        /// Adds the phone number (of the given type, else the default type) to the parent unless
        /// the parent already has it; a given extension or do-not-publish flag is stored on the
        /// number. Nothing is saved unless Commit is true.
        /// </summary>
        public static ValidationResultCollection ReconcilePhoneNumber(string Number, string Extension, bool? DoNotPublish, Guid ParentID, int ParentSystemClassID, string ParentTitle, ImportLogLineItem LineItem, bool Commit, string PhoneNumberTypeTitle = null)
        {
            var result = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Number))
                return result;
            if (Commit)
            {
                // With no title, the default type id is used. Otherwise the type is looked up or
                // created by title.
                var typeID = string.IsNullOrEmpty(PhoneNumberTypeTitle) ? PhoneNumberType.App.GetDefaultID() : PhoneNumberType.App.GetOrCreateByTitle(PhoneNumberTypeTitle).PhoneNumberTypeID;
                result += PhoneNumber.App.ReconcileNumberFor(ParentID, ParentSystemClassID, Number, typeID);
                // Extension and flag are written only after the number reconciled successfully,
                // and only when at least one of them was supplied.
                if (result.WasSuccessful && (!string.IsNullOrEmpty(Extension) || DoNotPublish.HasValue))
                {
                    // Dashes and parentheses are removed before the lookup, so "(555) 123-4567"
                    // becomes "555 1234567". Spaces remain.
                    var phone = PhoneNumber.App.GetOrCreate(Number.Replace("-", "").Replace("(", "").Replace(")", ""));
                    if (!string.IsNullOrEmpty(Extension)) phone.Extension = Extension;
                    // A null DoNotPublish leaves the stored flag as it was.
                    if (DoNotPublish.HasValue) phone.DoNotPublish = DoNotPublish.Value;
                    result += PhoneNumber.App.Update(phone);
                }
            }
            LogReconcileAction(LineItem, string.Format("Set phone number {0} for {1}.", Number, ParentTitle));
            return result;
        }

        /// <summary>
        /// Adds the address to the parent. An address already imported for the same household
        /// (HouseholdId in OutsideSystemName) is shared instead of created again. Nothing is saved
        /// unless Commit is true.
        /// </summary>
        public static ValidationResultCollection ReconcileAddress(string OutsideSystemName, string HouseholdId, string AddressTypeTitle, string Address1, string Address2, string City, string Region, string PostalCode, string CountryCode,
            bool? ReceiveMail, bool? DoNotPublish, bool MakeDefault, string SalutationFirstnameOverride, string SalutationLastnameOverride, string FamilySalutationOverride, string GreetingOverride,
            Guid ParentID, int ParentSystemClassID, string ParentTitle, ImportLogLineItem LineItem, bool Commit)
        {
            var result = ValidationResultCollection.Success;
            // At least one of Address1, City or PostalCode is needed. Otherwise nothing is saved
            // or logged.
            if (string.IsNullOrEmpty(Address1) && string.IsNullOrEmpty(City) && string.IsNullOrEmpty(PostalCode))
                return result;
            if (Commit)
            {
                Guid? addressID = null;
                if (!string.IsNullOrEmpty(HouseholdId))
                {
                    // The map is keyed by household id, outside system name and the "tw_Address"
                    // table name. A hit gives the existing AddressID, so household members share
                    // one address row.
                    var map = ImportLogMap.App.Get(HouseholdId, OutsideSystemName, "tw_Address");
                    if (map != null) addressID = map.OurID;
                }
                if (!addressID.HasValue)
                {
                    var address = Address.App.New();
                    address.Address1 = Address1;
                    address.Address2 = Address2;
                    address.City = City;
                    address.Region = Region;
                    address.PostalCode = PostalCode;
                    address.CountryCode = CountryCode;
                    // A new address with no DoNotPublish value gets false. ReceiveMail is stored
                    // on the join below, not on the address.
                    address.DoNotPublish = DoNotPublish ?? false;
                    address.SalutationFirstnameOverride = SalutationFirstnameOverride;
                    address.SalutationLastnameOverride = SalutationLastnameOverride;
                    address.FamilySalutationOverride = FamilySalutationOverride;
                    address.GreetingOverride = GreetingOverride;
                    // Because similarity checking is skipped, a matching address from another
                    // household becomes a separate row.
                    result += Address.App.InsertWithoutSimilarityChecking(address);
                    // addressID is set even if the insert failed. Each later step is gated on
                    // WasSuccessful.
                    addressID = address.AddressID;
                    // The map is recorded only after a successful insert, so the next member of
                    // the same household reuses this address.
                    if (result.WasSuccessful && !string.IsNullOrEmpty(HouseholdId))
                        result += ImportLogMap.App.Force(HouseholdId, OutsideSystemName, "tw_Address", address.AddressID);
                }
                if (result.WasSuccessful)
                    result += AddressJoin.App.Reconcile(ParentID, ParentSystemClassID, addressID.Value, MakeDefault);
                // Type and ReceiveMail live on the parent's join, so one shared address can have a
                // different type or mail flag for each member.
                if (result.WasSuccessful && (AddressTypeTitle != null || ReceiveMail.HasValue))
                {
                    var join = AddressJoin.App.GetByParentIDAndAddressID(ParentID, addressID.Value);
                    if (AddressTypeTitle != null) join.AddressTypeID = AddressType.App.GetOrCreate(AddressTypeTitle).AddressTypeID;
                    if (ReceiveMail.HasValue) join.ReceiveMail = ReceiveMail.Value;
                    result += AddressJoin.App.Update(join);
                }
            }
            // Empty parts still appear in the message. With Address1 empty and City "Springfield",
            // it reads "Set address , Springfield for ...".
            LogReconcileAction(LineItem, string.Format("Set address {0}, {1} for {2}.", Address1, City, ParentTitle));
            return result;
        }

        /// <summary>
        /// Adds or updates each custom field value of MetaData on the parent; fields not listed are
        /// kept. Nothing is saved unless Commit is true.
        /// </summary>
        public static ValidationResultCollection ReconcileMetaData(System.Collections.Generic.Dictionary<string, string> MetaData, Guid ParentID, int ParentSystemClassID, string ParentTitle, ImportLogLineItem LineItem, bool Commit)
        {
            var result = ValidationResultCollection.Success;
            // A null or empty dictionary returns success without logging.
            if (MetaData == null || MetaData.Count == 0)
                return result;
            if (Commit)
            {
                // Each pair is reconciled separately, with its type inferred from the value. A
                // failure is added to the result and the loop continues.
                foreach (var kv in MetaData)
                    result += MetaDataValue.App.Reconcile(MetaDataValue.App.New(ParentID, ParentSystemClassID, kv.Key, kv.Value, MetaDataValue.App.GetTypeFromObject(kv.Value)));
            }
            // The count is every entry in MetaData, including any that failed.
            LogReconcileAction(LineItem, string.Format("Set {0} custom field(s) for {1}.", MetaData.Count, ParentTitle));
            return result;
        }

        /// <summary>
        /// Returns true when an error action was logged. It returns false for a null or successful
        /// result, and it pauses first even in that case.
        /// </summary>
        public static bool EvaluateResultAndAddActionIfNecessary(ValidationResultCollection Result, ImportLogLineItem LineItem, string ErrorActionDescription)
        {

            RestIfNecessary();

            if (Result == null || Result.WasSuccessful)
                return false;

            string ActionTaken = "";

            // Messages are joined with ", ", each prefixed by its property code when present. Code
            // "Email" with message "Required" gives "Email: Required".
            foreach (var Result1 in Result.ExceptionsWarningsAndFatals)
            {
                if (ActionTaken != "")
                    ActionTaken += ", ";

                if (!string.IsNullOrEmpty(Result1.PropertyCode))
                    ActionTaken += string.Format("{0}: {1}", Result1.PropertyCode, Result1.Message);
                else
                    ActionTaken += Result1.Message;
            }
            // The text is stored as HTML, with the description in an h2 heading.
            ActionTaken = string.Format("<h2>Errors occurred while {0}:</h2> {1}", ErrorActionDescription, ActionTaken);

            //Add an Action
            var LineItemAction = ImportLogLineItemAction.App.New();
            LineItemAction.ImportLogLineItemID = LineItem.ImportLogLineItemID;
            // Resolved false and Exception true mark the line item for follow-up, unlike the
            // resolved actions the Reconcile methods log.
            LineItemAction.Resolved = false;
            LineItemAction.Exception = true;
            LineItemAction.ActionTaken = ActionTaken;

            //Save, etc.
            var LineItemActionResult = ImportLogLineItemAction.App.Update(LineItemAction);

            // A failed save throws, which stops the import instead of losing the error record.
            if (!LineItemActionResult.WasSuccessful)
                throw new Exception("I am unable to save ImportLogLineItemActions, please resolve this before doing further imports: " + LineItemActionResult.ExceptionsWarningsAndFatals[0].Message);

            return true;
        }

        /// <summary>
        /// The finder's AsDictionary output is passed to ValidationMethod as parameters. The method
        /// returns true when failures were logged. Unlike EvaluateResultAndAddActionIfNecessary, it
        /// does not pause.
        /// </summary>
        public static bool Validate<T, F>(Func<T, ParameterDictionary, ValidationResultCollection> ValidationMethod, T ObjectToValidate, F Finder, ImportLogLineItem LineItem, string ErrorActionDescription)
        {
            var Parameters = new ParameterDictionary(Finder.AsDictionary());

            var Result = ValidationMethod(ObjectToValidate, Parameters);

            if (Result.WasSuccessful)
                return false;

            string ActionTaken = "";

            foreach (var Result1 in Result.ExceptionsWarningsAndFatals)
            {
                var PropertyName = Result1.PropertyCode;
                if(!string.IsNullOrEmpty(PropertyName))
                {
                    var Value = "";

                    // The property code is looked up as a public property of T. If one is found,
                    // its current value is shown in parentheses, so an empty City gives "City
                    // (*empty*)".
                    var Property = typeof(T).GetProperty(PropertyName);
                    if (Property != null)
                    {
                        Value = Convert.ToString(Property.GetValue(ObjectToValidate));
                        if(string.IsNullOrEmpty(Value))
                            Value = "*empty*";

                        PropertyName = string.Format("{0} ({1})", PropertyName, Value);
                    }

                    // Each coded message becomes an h4 line. A message without a code is appended
                    // bare, with no separator.
                    ActionTaken += string.Format("<h4>{0}: {1}</h4>", PropertyName, Result1.Message, Value);
                }
                else
                    ActionTaken += Result1.Message;
            }
            ActionTaken = string.Format("<h2>Validations occurred on {0}:</h2>{1}", ErrorActionDescription, ActionTaken);

            //Add an Action
            var LineItemAction = ImportLogLineItemAction.App.New();
            LineItemAction.ImportLogLineItemID = LineItem.ImportLogLineItemID;
            LineItemAction.Resolved = false;
            LineItemAction.Exception = true;
            LineItemAction.ActionTaken = ActionTaken;

            //Save, etc.
            var LineItemActionResult = ImportLogLineItemAction.App.Update(LineItemAction);

            if (!LineItemActionResult.WasSuccessful)
                throw new Exception("I am unable to save ImportLogLineItemActions, please resolve this before doing further imports: " + LineItemActionResult.ExceptionsWarningsAndFatals[0].Message);

            return true;
        }

        /// <summary>
        /// Matching is on the first letters and ignores case, checked in the order f, m, nb.
        /// "female" gives "F", "Male" gives "M", and "nonbinary" gives "" because it does not start
        /// with "nb".
        /// </summary>
        public static string DeriveGender(string FinderGender)
        {
            if (string.IsNullOrEmpty(FinderGender))
                return "";
            else if (FinderGender.ToLower().StartsWith("f"))
                return "F";
            else if (FinderGender.ToLower().StartsWith("m"))
                return "M";
            else if (FinderGender.ToLower().StartsWith("nb"))
                return "NB";
            else
                return "";
        }

        /// <summary>
        /// Waits 100 ms per call while ImportHelper reports business hours, which spreads import
        /// load over time.
        /// </summary>
        public static void RestIfNecessary()
        {
            if (ImportHelper.DuringBusinessHours)
                System.Threading.Thread.Sleep(100);
        }

        public static string ScrubValue(object Value)
        {
            var Value1 = Convert.ToString(Value);

            // A null string returns null rather than empty.
            if (Value1 == null)
                return null;

            var Value1Lower = Value1.ToLower();

            // Only the first matching rule applies. "Not Entered" is matched with exact case,
            // while yes and no ignore case.
            if (Value1 == "Not Entered")
                Value1 = "";
            else if (Value1.EndsWith("12:00:00 AM"))
                Value1 = Value1.Replace("12:00:00 AM", "");
            else if (Value1.EndsWith("12:00:00 PM"))
                Value1 = Value1.Replace("12:00:00 PM", "");
            else if (Value1Lower == "yes")
                Value1 = "true";
            else if (Value1Lower == "no")
                Value1 = "false";

            return Value1.Trim();
        }

        /// <summary>
        /// Only "true", "1" or "yes", in any case, give true. Any other value gives false,
        /// including "y", " yes" with a space (no trimming is done) and null.
        /// </summary>
        public static bool ScrubBoolValue(object Value)
        {
            var Value1 = Convert.ToString(Value);

            if (Value1 == null)
                return false;

            var Value1Lower = Value1.ToLower();

            if (Value1Lower == "true" || Value1Lower == "1" || Value1Lower == "yes")
                return true;

            return false;
        }

        public static bool HasValue(string Value)
        {
            return !string.IsNullOrEmpty(Value);
        }

        /// <summary>
        /// The exact text "Delete Value" becomes an empty string. Any other value, including null
        /// or empty, is returned unchanged.
        /// </summary>
        public static string AdjustValue(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            else
            {
                if (Value == "Delete Value")
                {
                    Value = "";
                }

                return Value;
            }
        }
    }
}
