/*
 * Stores phone numbers as records that people, donors and other parents link to through
 * PhoneNumberJoin rows, and cleans up raw input before it is saved. The nested App class does the
 * work: it finds matching numbers while ignoring punctuation, formats ten-digit input as 3-3-4 and
 * moves any "ext" or "x" part into Extension. When a number shared by several parents is edited,
 * App asks the user first and can copy the number for one parent only. Traits handle expansion
 * from a plain string, cascade deletion of joins and a pick list that can be filtered by parent or
 * search text.
 */
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Data.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Helpers;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The trait attributes point at behaviour in this class: MergableTrait and SimilarTrait work
    /// off Number, and the nested ExpandsTrait and CascadingDelete classes below carry the expand
    /// and delete logic.
    /// </summary>
    [SimilarTrait]
    [MergableTrait(nameof(Number))]
    [ExpandsTrait]
    [CascadingDelete]
    [ActivityLogOnInsert]
    [ActivityLogOnUpdate]
    [ActivityLogOnDelete]
    [GenerateOrder(nameof(PhoneNumberID), nameof(Number), "PhoneNumberTypeID", nameof(DoNotPublish), nameof(Active))]
    public class PhoneNumber : GalsanexPlatformObject<PhoneNumber, tw_PhoneNumber>, IFilterable
    {
        #region Properties
        /// <summary>
        /// Each new record gets a fresh Guid as its key, and the key is hidden and cannot be edited
        /// in forms.
        /// </summary>
        [Common.Lib.Application.PrimaryKey]
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [NiceName("Phone Number")]
        [Sortable]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [Hidden, Disabled]
        public Guid PhoneNumberID { get; set; }

        /// <summary>
        /// Holds at most 50 characters. App.Update rewrites ten-digit input as "555-123-4567" and
        /// moves any extension into Extension before the record is saved.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [NiceName("Number")]
        [IsRequired]
        [NewValue("")]
        [Searchable]
        [SimilarityCheck]
        [Sortable]
        public string Number { get; set; }

        /// <summary>
        /// Holds one extension for the whole number. When several people share the number, their
        /// extensions are kept elsewhere and this field stays empty.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("General Extension (leave blank if number is shared by multiple people)", "If this phone number is shared by multiple people, leave this field blank and instead use the table below to enter extensions for this number.")]
        [NewValue("")]
        [Searchable]
        [Sortable]
        public string Extension { get; set; }

        [DataField]
        [DoNotEncode]
        [Sortable]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Do Not Publish", "Checking this box will hide this phone number from school directories.")]
        public bool DoNotPublish { get; set; }

        [DataField]
        [DoNotEncode]
        [Sortable]
        [NewValue(true)]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NiceName("Active")]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified both start at the system time when a record is made, and forms show
        /// them but do not let users edit them.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Created")]
        [Sortable]
        [NewValue(NewValue.SpecialValue.SystemDateTime)]
        [IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [Disabled]
        public DateTime Created { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Created By")]
        [Sortable]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Modified")]
        [Sortable]
        [NewValue(NewValue.SpecialValue.SystemDateTime)]
        [IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [Disabled]
        public DateTime Modified { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Modified By")]
        [Sortable]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion

        /// <summary>
        /// Builds a throwaway PhoneNumber only to call GetDataContext, so static App methods get a
        /// PlatformDataContext without needing an instance. Callers dispose the context with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext => (new PhoneNumber().GetDataContext() as PlatformDataContext);

        public override DataContext GetDataContext()
        {
            // LINQ to SQL's CommandTimeout is in seconds, so 36000 lets long searches and bulk
            // queries run for up to ten hours before they time out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        #region Startup
        public PhoneNumber() : base() { }
        public PhoneNumber(tw_PhoneNumber obj) : base(obj) { }
        #endregion

        public override Type GetEditorViewType() => typeof(PhoneNumberView);

        #region IFilterable
        /// <summary>
        /// Counts the phone numbers that match one saved filter or filter condition. It runs the
        /// standard App search query and applies a QueryModifier whose FilterID is set to the given
        /// id.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var qm = new QueryModifier() { FilterID = FilterIDOrFilterConditionID };
            using (var ctx = NewDataContext)
            {
                var joined = App.search_query(ctx, qm);
                var count = joined.Apply(ctx, qm).Count();

                return count;
            }
        }
        #endregion

        public override int GetSystemClassId() => 30;
        public override string SecurableName => "PhoneNumber";

        #region App
        public class App : GalsanexCrudApplicationLogic<PhoneNumber, tw_PhoneNumber, Full, Guid, App>
        {
            /// <summary>
            /// Searches phone numbers that are not yet linked to ParentID. The subquery collects
            /// the PhoneNumberIDs of that parent's join rows and leaves them out, and the modifier
            /// then adds paging, sorting and search. The pick list uses this so users can add
            /// numbers a parent does not yet have.
            /// </summary>
            public static PagedResult<Full> GetNotInParent(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = PhoneNumberJoin.App.table(ctx);

                    var r = App.search_query(ctx, modifier)
                        .Where(a => !table.Where(b => b.ParentID == ParentID).Select(b => b.PhoneNumberID)
                            .Contains(a.PhoneNumberID))
                        .Apply(ctx, modifier);

                    return r;
                }
            }

            /// <summary>
            /// Returns null when the input is null or empty, and otherwise a list that may be
            /// empty. Stored numbers and input are compared after removing "(", ")", spaces and
            /// "-". Only the input loses a leading "1", so "1 (555) 123-4567" becomes "5551234567"
            /// and matches a stored "555-123-4567".
            /// </summary>
            public static List<PhoneNumber> FindSimilar(string phone_number, string ext)
            {
                if (string.IsNullOrEmpty(phone_number)) return null;

                using (var ctx = NewDataContext)
                {
                    var adjusted_number = phone_number.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");
                    if (adjusted_number.StartsWith("1")) adjusted_number = adjusted_number.Substring(1);

                    // A null or empty ext matches any extension. Any other ext must equal the
                    // stored Extension exactly, so "12" does not match "012".
                    var query = from ph in ctx.tw_PhoneNumbers
                                where ph.Number.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "") == adjusted_number  // adjust phone number parts
                                    && (ext == null || ext == "" || (ext != "" && ext != null && ext == ph.Extension))
                                select new PhoneNumber(ph);
                    var b = query.ToList();

                    return b;
                }
            }

            /// <summary>
            /// Passes a null extension, so any stored number with the same digits counts as a
            /// match, whatever its extension. If there are several matches, the first one is
            /// returned. A new record is saved only when nothing matches, and null is returned if
            /// that save fails.
            /// </summary>
            public static PhoneNumber GetOrCreate(string Number)
            {
                var similar = App.FindSimilar(Number, null);
                if (similar == null || similar.Count == 0)
                {
                    var pn = App.New();
                    pn.Number = Number;
                    var updateResult = App.Update(pn);
                    if (updateResult.WasSuccessful)
                        return pn;
                    else
                        return null;
                }
                else
                {
                    return similar[0];
                }
            }

            /// <summary>
            /// Reads the number and, when PhoneNumberJoinID is given, its join before and after
            /// UpdateWithJoin, so the alerts can compare old and new values. The alerts are sent
            /// only after a successful update. The first argument is true when no record existed
            /// before the change, and then null is passed for both old snapshots.
            /// </summary>
            public static ValidationResultCollection UpdateFromMyAccount(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var pn = PhoneNumber.App.Get(PrimaryKeyID);
                PhoneNumberJoin.Full pnj_original = null;
                var pnj_id = Changes.GetValueOr<Guid?>("PhoneNumberJoinID", null);
                if (pnj_id.HasValue)
                    pnj_original = PhoneNumberJoin.App.GetFull(pnj_id.Value);

                var result = PhoneNumber.App.UpdateWithJoin(PrimaryKeyID, Changes);
                if (result.WasSuccessful)
                {
                    var new_pn = PhoneNumber.App.Get(PrimaryKeyID);
                    var pnj_new = pnj_id.HasValue ? PhoneNumberJoin.App.GetFull(pnj_id.Value) : null;

                    if (pn != null)
                        MyAccountPhoneNumberChangeAlert.SendUpdateAlerts(false, new_pn, pn, pnj_new, pnj_original);
                    else
                        MyAccountPhoneNumberChangeAlert.SendUpdateAlerts(true, new_pn, null, pnj_new, null);
                }

                return result;
            }

            /// <summary>
            /// Normalises a Number value in Changes before calling the base update. It makes the
            /// value lower case, moves an extension out, strips a US country code and formats ten
            /// digits as 3-3-4. If Changes has no Number, it is passed on unchanged.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var possible_number = Changes.GetValueOr<string>("Number", null);

                // clean up possible data
                if (possible_number != null)
                {
                    // Lower-casing first lets "Ext", "EXT" and "X" all reach the single 'x' split
                    // below.
                    possible_number = possible_number.ToLower();

                    // there may be ext in here on accident
                    possible_number = possible_number.Replace("ext", "x");

                    // detect x
                    var x_offset = possible_number.IndexOf('x');
                    if (x_offset > -1)
                    {
                        // there's an x
                        // remove from possible number and add to Extension field
                        var parts = possible_number.Split('x');
                        // Example: "555-123-4567 ext. 89" becomes "555-123-4567 x. 89", so
                        // parts[0] is "555-123-4567 " and parts[1] is ". 89". After the dots are
                        // removed, Extension becomes " 89". Text after a second x is not kept.
                        possible_number = parts[0];

                        var ext = parts[1];
                        ext = ext.Replace("x", "").Replace(".", ""); // remove extras

                        // Writing Extension into Changes means the moved extension is saved by the
                        // same base update as the number.
                        Changes["Extension"] = ext;
                    }

                    // find country code
                    if (possible_number.StartsWith("1"))
                        possible_number = possible_number.Substring(1);
                    else if (possible_number.StartsWith("+1"))
                        possible_number = possible_number.Substring(2);

                    // If we still have a + in there, we don't have a valid number
                    if (possible_number.StartsWith("+"))
                    {
                        // A number that still starts with "+" after "1" or "+1" is removed, for
                        // example "+44 20 ...", is saved as typed and is not reformatted.
                        Changes["Number"] = possible_number;
                    }
                    else
                    {
                        // remove all non numbers
                        var numbers_only = TextHelper.GetNumericOnly(possible_number);
                        // assume the correct number is 10 chars
                        if (!string.IsNullOrEmpty(numbers_only)
                            && numbers_only.Length == 10)
                            Changes["Number"] = numbers_only.Substring(0, 3) + "-" + numbers_only.Substring(3, 3) + "-" + numbers_only.Substring(6, 4);
                        else
                            Changes["Number"] = possible_number;
                    }
                }
 
                // The generic base class is named explicitly so that this call reaches the stored
                // update and not this overload again.
                return GalsanexCrudApplicationLogic<PhoneNumber, tw_PhoneNumber, Full, Guid, App>.Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// A phone number counts as unused when no PhoneNumberJoin row points to it and no
            /// donor profile uses it as OverridePhoneNumberID. The results are wrapped as
            /// PhoneNumber objects and the modifier is applied. A null modifier is passed through
            /// to Apply.
            /// </summary>
            public static PagedResult<PhoneNumber> GetUnused(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = ctx.tw_PhoneNumbers;

                    var results = table.Where(p => ctx.tw_PhoneNumberJoins.Where(x => x.PhoneNumberID == p.PhoneNumberID).Count() == 0
                        && ctx.tw_DonorProfiles.Where(x => x.OverridePhoneNumberID == p.PhoneNumberID).Count() == 0)
                        .Select(p => new PhoneNumber(p))
                        .Apply(ctx, modifier);

                    return results;
                }
            }

            public static ValidationResultCollection DeleteUnused()
            {
                var unused = GetUnused(null);
                if (unused != null && unused.Count > 0)
                {
                    var output = string.Format("Found {0} unused Phone Number.  ", unused.Count);
                    var Result = ValidationResultCollection.Success;

                    var DeletedCount = 0;
                    var UndeletedCount = 0;
                    foreach (var pn in unused)
                    {
                        var delete_result = App.Delete(pn, true);
                        if (delete_result.WasSuccessful) DeletedCount++;
                        else UndeletedCount++;
                    }

                    if (UndeletedCount != 0) output += string.Format("Deleted {0} unused Phone Numbers.  I was UNABLE to delete {1} Phone Numbers!", DeletedCount, UndeletedCount);
                    else output += string.Format("Deleted {0} unused Phone Numbers.", DeletedCount);

                    return new ValidationResultCollection() { Message = output };
                }
                else
                {
                    return new ValidationResultCollection() { Message = "There were no unused Phone Number to delete." };
                }
            }

            /// <summary>
            /// Makes sure the parent has a join to the given number. It does nothing when Number is
            /// empty or the parent already has a join whose title matches once "-", "(" and ")" are
            /// removed. Otherwise it reuses or creates the number and links it with the given type.
            /// </summary>
            public static ValidationResultCollection ReconcileNumberFor(Guid ParentID, int ParentSystemClassID, string Number, Guid PhoneNumberTypeID)
            {
                var result = ValidationResultCollection.Success;

                if (!string.IsNullOrEmpty(Number))
                {
                    // Spaces are left in, so "(555) 123-4567" becomes "555 1234567". This form is
                    // used both for the title comparison and as the value handed to GetOrCreate.
                    Number = Number.Replace("-", "").Replace("(", "").Replace(")", "");

                    var existingPhoneNumberJoins = PhoneNumberJoin.App.GetByParentID(ParentID, null);
                    var exists = existingPhoneNumberJoins != null && existingPhoneNumberJoins.Where(x => x.PhoneNumberTitle.Replace("-", "").Replace("(", "").Replace(")", "") == Number).Count() > 0;

                    // is this new phone number already associated with this parent?
                    if (!exists)
                    {
                        // If the number cannot be found or created, an error on Number is returned
                        // and no join is made.
                        var pn = PhoneNumber.App.GetOrCreate(Number);
                        if (pn == null)
                        {
                            result += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error, PropertyCode = "Number", Message = "Phone Number could not be saved." };
                            return result;
                        }
                        var pnj = PhoneNumberJoin.App.New(ParentID, ParentSystemClassID);
                        pnj.PhoneNumberTypeID = PhoneNumberTypeID;
                        pnj.PhoneNumberID = pn.PhoneNumberID;

                        result += PhoneNumberJoin.App.Update(pnj);
                    }
                }

                return result;
            }

            /// <summary>
            /// Loads the Full view of a number and sets PhoneNumberJoinID on it, so an editor
            /// opened from a join knows which link it is editing. GetFull's result is used without
            /// a null check.
            /// </summary>
            public Full GetForPhoneNumberJoin(Guid PhoneNumberID, Guid PhoneNumberJoinID)
            {
                var pn = PhoneNumber.App.GetFull(PhoneNumberID);
                pn.PhoneNumberJoinID = PhoneNumberJoinID;
                return pn;
            }

            /// <summary>
            /// The extra checks run only when the number exists and Changes has a
            /// PhoneNumberJoinID. Each path that does not return early ends in the base update,
            /// which skips the Number cleanup done in App.Update.
            /// </summary>
            public static ValidationResultCollection UpdateWithJoin(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var pnj_id = Changes.GetValueOr<Guid?>("PhoneNumberJoinID", null);
                var pn = PhoneNumber.App.Get(PrimaryKeyID);
                if (pn != null && pnj_id.HasValue)
                {
                    var join = PhoneNumberJoin.App.GetFull(pnj_id.Value);
                    // This holds every join pointing at this number, not only the one being
                    // edited, and is used below to tell whether the number is shared.
                    var pnj_stuff = PhoneNumberJoin.App.GetByPhoneNumberID(PrimaryKeyID, null);

                    var type_id = Changes.GetValueOr<Guid?>("PhoneNumberTypeID", null);

                    // If there are no types...
                    if (join != null && !type_id.HasValue)
                    {
                        var result = ValidationResultCollection.Success;
                        result += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error, PropertyCode="PhoneNumberTypeID", Message = "Cannot be empty." };
                        return result;
                    }

                    // A number counts as shared when it has more than one join and at least one
                    // belongs to a different parent. If the edited join was not found, every join
                    // counts as another parent. If Changes carries no "Confirmed" value, the user
                    // is asked first, and true or false then picks the path.
                    if (pnj_stuff.Count > 1 && pnj_stuff.Where(x => join == null || x.ParentID != join.ParentID).Count() > 0)
                    {
                        // check for user confirmed
                        bool? confirmed = Changes.GetValueOr<bool?>("Confirmed", default(bool?));
                        
                        // we aren't confirmed, so show confirmation
                        if (confirmed == null)
                        {
                            // At most ten parent titles are listed. With 12 joins, two are summed
                            // up as "+ 2 others...".
                            var names = string.Join(",<br/>", pnj_stuff.Take(10).Select(x => "  - " + x.ParentTitle).ToArray());
                            if (pnj_stuff.Count > 10)
                                names += string.Format("<br/>+ {0} others...", (pnj_stuff.Count - 10));

                            var confirmationMessage = string.Format("This Phone Number is used by:<br/>{0}<br/>Do you want to change this Phone Number for everyone using it?<br/>" +
                                "Click <b>OK</b> to change this Phone Number for everyone, or <b>CANCEL</b> to change it only for {1}.", names, join?.ParentTitle);
                            
                            var result = ValidationResultCollection.Success;
                            // ReturnAnyConfirmationResult lets the caller send back either answer:
                            // OK comes back as Confirmed = true and Cancel as false, and both are
                            // handled below.
                            result += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.NeedsConfirm,
                                Message = confirmationMessage,
                                ReturnAnyConfirmationResult = true};
                            return result;
                        }
                        // user has confirmed the change option
                        else if (confirmed == true)
                        {
                            // update join for this parent
                            if (join != null && type_id.HasValue)
                            {
                                // After confirmation, only the join type changes here, and then
                                // the shared record is changed for every parent by the base update
                                // at the end.
                                join.PhoneNumberTypeID = type_id.Value;
                                PhoneNumberJoin.App.Update(join);
                            }
                        }
                        // They are used elsewhere, and the user clicked ok in my account to change them,
                        // but chose no, don't change this pn for everyone.  Create new just for this person
                        else
                        {
                            // When the user cancels, the number is copied into a new record with
                            // the changes applied, and only this parent's join is moved to the
                            // copy. The shared original is not changed.
                            var newPN = PhoneNumber.App.New();
                            var newPN_id = newPN.PhoneNumberID;
                            newPN.CopyProperties(pn);
                            newPN.ApplyDictionary(Changes);
                            // The new Guid is put back after CopyProperties and ApplyDictionary,
                            // because both could overwrite it with the original's id, and saving
                            // would then change the shared record.
                            newPN.PhoneNumberID = newPN_id;

                            var nnn = new ParameterDictionary(newPN.AsDictionary());
                            // The flag lets the copy be saved even though it duplicates the shared
                            // number. The call goes through App.Update, so the copied Number is
                            // normalised too.
                            nnn["__IGNORE_SIMILARITY"] = true;
                            var result = Update(newPN.PhoneNumberID, nnn);

                            // Update join for this parent
                            if (result.WasSuccessful && join != null)
                            {
                                join.PhoneNumberID = newPN.PhoneNumberID;
                                if (type_id.HasValue) join.PhoneNumberTypeID = type_id.Value;
                                result += PhoneNumberJoin.App.Update(join);
                            }

                            return result;
                        }
                    }
                    else if (type_id.HasValue && join != null)
                    {
                        // When the number is not shared, the join type is updated here and the
                        // number itself is saved by the base update below.
                        join.PhoneNumberTypeID = type_id.Value;
                        PhoneNumberJoin.App.Update(join);
                    }
                }

                // Run normal update
                return GalsanexCrudApplicationLogic<PhoneNumber, tw_PhoneNumber, Full, Guid, App>.Update(PrimaryKeyID, Changes);
            }
        }
        #endregion

        #region Support
        public class SystemFilters
        {
        }

        public class ExpandsTrait : Common.Lib.Application.ExpandsTrait
        {
            /// <summary>
            /// Turns a bare string into a change set with just Number, for example when a new
            /// number is made from typed text.
            /// </summary>
            public override ParameterDictionary Expand(string From)
            {
                var ret = new ParameterDictionary();
                ret.Add("Number", From);
                return ret;
            }
        }

        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not PhoneNumber pass at once. Without confirmation, nothing is
            /// deleted and the count of linked joins is added to a confirm prompt. With
            /// confirmation, each join is deleted inside a read-committed transaction. The
            /// transaction is committed only if Result still reports success, so a failed join
            /// delete rolls back the others.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                // return success if this isn't really PhoneNumber
                var Result = ValidationResultCollection.Success;
                var cPhoneNumber = to_delete as PhoneNumber;
                if (cPhoneNumber == null)
                    return Result;

                // Prepare Result message
                var Results = "";

                // start a transaction
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var count = 0;

                    // Find all PhoneNumberJoin associated with this PhoneNumber
                    var foundPhoneNumberJoin = PhoneNumberJoin.App.GetByPhoneNumberID(cPhoneNumber.PhoneNumberID, null);
                    if (foundPhoneNumberJoin != null && foundPhoneNumberJoin.TotalRecords > 0)
                    {
                        // delete them?  should we?
                        if (Confirmed)
                        {
                            foreach (var child in foundPhoneNumberJoin)
                                Result += PhoneNumberJoin.App.Delete(child.PhoneNumberJoinID, true);
                        }
                        // or just let the user know how many PhoneNumberJoin will be deleted
                        else
                        {
                            // TotalRecords is nullable, and a null count counts as zero, so no
                            // message is added.
                            count = foundPhoneNumberJoin.TotalRecords.GetValueOrDefault();
                            if (count > 0) Results += String.Format("<b>{0}</b> Phone Number Joins will also be deleted.<br/>", count);
                        }
                    }

                    // Set Results message, but only if there are successful previous validation results
                    if (!string.IsNullOrEmpty(Results) && Result.WasSuccessful)
                        Result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.NeedsConfirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + Results});

                    // commit if success
                    if (Result.WasSuccessful)
                        scope.Complete();

                    return Result;
                }

            }

        }
        #endregion

        #region Full
        /// <summary>
        /// The XmlType gives this subclass its own serialized type name, so it is not confused with
        /// the base PhoneNumber in XML.
        /// </summary>
        [XmlType(TypeName = "PhoneNumberFull", Namespace = "https://www.vendor.example/schemas/PhoneNumberFull")]
        public class Full : PhoneNumber, IExtend<PhoneNumber, Full>
        {
            #region Properties

            public string PhoneNumberTypeTitle { get; set; }

            public bool Default { get; set; }

            public Guid? PhoneNumberJoinID { get; set; }
            #endregion

            #region Startup
            public Full() : base() { }
            public Full(object obj) : base()
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args) : base()
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion

        }
        #endregion

        #region PickList
        public class PhoneNumberPickList : PickList
        {
            /// <summary>
            /// Builds pick list items with Number as text and PhoneNumberID as value, sorted by
            /// Number. The key's ForParentID returns the numbers linked to that parent. Otherwise a
            /// Search value filters by Number, and ParentID limits the list to numbers not yet
            /// linked. With neither, App.Search is run over all numbers. It returns null rather
            /// than an empty list when nothing is found.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Number");
                PagedResult<Full> MyData = null;
                bool needs_results = true;

                if (key is ParameterDictionary)
                {
                    if (needs_results)
                    {
                        // An empty Guid means no value was given, because GetValueOr falls back to
                        // new Guid().
                        var ForParentID = (key as ParameterDictionary).GetValueOr<Guid>("ForParentID", new Guid());
                        if (ForParentID != new Guid())
                        {
                            // Find all related
                            var results = PhoneNumberJoin.App.SearchComposites(ForParentID, modifier);
                            var list = new List<Full>();
                            // The composite rows from PhoneNumberJoin are copied into Full objects
                            // and wrapped in one PagedResult, so this path yields the same type as
                            // the search paths.
                            foreach (var r in results)
                                list.Add(new Full(r));
                            MyData = new PagedResult<Full>();
                            MyData.PagedData = list;
                            MyData.TotalRecords = list.Count;
                            needs_results = false;
                        }
                    }
                    // Search only adds a term to the shared modifier, so it also narrows the
                    // ParentID query or the final App.Search that runs afterwards.
                    if (needs_results && (key as ParameterDictionary).ContainsKey("Search"))
                    {
                        var search = (key as ParameterDictionary)["Search"] as string;
                        var search_terms = new List<Common.Lib.Linq.SearchTerm>();
                        search_terms.Add(new Common.Lib.Linq.SearchTerm() { PropertyName = "Number", Value = search });
                        modifier.Searches = search_terms;
                        // Can't do needs_results=false because we need to extend
                    }

                    if (needs_results)
                    {
                        var ParentID = (key as ParameterDictionary).GetValueOr<Guid>("ParentID", new Guid());
                        if (ParentID != new Guid())
                        {
                            // Find all not in specified parent
                            MyData = App.GetNotInParent(ParentID, modifier);
                            needs_results = false;
                        }
                    }
                }

                // The PhoneNumberID filter goes onto the modifier, so it affects only the final
                // App.Search. It does not change results already taken by the ForParentID or
                // ParentID branches.
                if ((key as ParameterDictionary) != null && (key as ParameterDictionary).ContainsKey("PhoneNumberID"))
                {
                    var PhoneNumberID = (key as ParameterDictionary)["PhoneNumberID"];
                    if (PhoneNumberID != null)
                        modifier.AddSearch("PhoneNumberID", PhoneNumberID.ToString());
                }

                // Find all
                if (needs_results)
                    MyData = App.Search(modifier);

                // A TotalRecords of zero leads to null. The ForParentID branch sets TotalRecords
                // to the list count, so an empty related list also yields null.
                if (MyData == null || MyData.TotalRecords == 0)
                {
                    return null;
                }
                else
                {
                    foreach (var my_object in MyData)
                        ret.Add(new PickListItem(my_object.Number.ToString(), my_object.PhoneNumberID.ToString()));
                    return ret;
                }
            }

            /// <summary>
            /// The setter ignores assignments, so this pick list always works on PhoneNumber.
            /// </summary>
            public override Type OperatingOnType { get => typeof(PhoneNumber); set { } }
            public override Type FinderType => typeof(PhoneNumberView);
        }
        #endregion
    }
}
