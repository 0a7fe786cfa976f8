/*
 * Holds the discipline-type record, its create/read/update/delete logic, a pick list of types and
 * a delete hook that handles dependent records. The nested CascadingDelete is placed on the class
 * as an attribute, and its OnBeforeDelete runs in two passes: unconfirmed, it counts the
 * punishments and truancy rules that use the type and returns a yes/no question; confirmed, it
 * deletes them inside one read-committed transaction. The pick list reads types through the App
 * search, sorted by title, and turns each into a title/ID item.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A discipline type given to punishments and truancy rules. Deleting one also deletes the
    /// punishments and truancy rules of that type.
    /// </summary>
    [PunishmentType.CascadingDelete]
    public class PunishmentType : GalsanexPlatformObject<PunishmentType, tw_PunishmentType>
    {
        /// <summary>
        /// Key of the record; a new instance gets a fresh Guid, and the field is hidden and not
        /// editable.
        /// </summary>
        [NiceName("Discipline Type")]
        [PrimaryKey, IsRequired, Sortable, DoNotEncode, Disabled, Hidden, DataField, NewValue(NewValue.SpecialValue.NewGuid)]
        public Guid PunishmentTypeID { get; set; }
        /// <summary>
        /// Required, searchable, and limited to 100 characters; a new record starts with an empty
        /// title.
        /// </summary>
        [NiceName("Title")]
        [IsRequired, Sortable, Searchable, DoNotEncode, DataField, NewValue(""), StringLength(100)]
        public string Title { get; set; }
        [NiceName("Clears Violation")]
        [Sortable, DoNotEncode, DataField, NewValue(false)]
        public bool ClearsViolation { get; set; }
        /// <summary>
        /// Created and Modified are both set to the current time when a new instance is made.
        /// </summary>
        [NiceName("Created")]
        [IsRequired, Sortable, DoNotEncode, Disabled, DataField, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }
        [NiceName("Created By")]
        [Sortable, DoNotEncode, Disabled, DataField]
        public Guid? CreatedBy { get; set; }
        [NiceName("Modified")]
        [IsRequired, Sortable, DoNotEncode, Disabled, DataField, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable, DoNotEncode, Disabled, DataField]
        public Guid? ModifiedBy { get; set; }

        public PunishmentType() : base() { }
        public PunishmentType(tw_PunishmentType obj) : base(obj) { }

        /// <summary>
        /// Each call builds a new data context with a 36000-second (ten-hour) command timeout, so
        /// callers that open one own it and should dispose it.
        /// </summary>
        public override DataContext GetDataContext() { return (new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 }); }
        /// <summary>
        /// Hides the base member; it builds a throwaway PunishmentType only to reach GetDataContext
        /// and casts the result.
        /// </summary>
        protected static new PlatformDataContext NewDataContext { get { return (new PunishmentType().GetDataContext() as PlatformDataContext); } }
        public override int GetSystemClassId() { throw new Exception("The type PunishmentType does not have its SystemClassId set!"); }
        public override string SecurableName { get { return "PunishmentType"; } }

        /// <summary>
        /// Binds the generic CRUD logic to this record, its table row, its Full form and its Guid
        /// key; Search and Delete calls elsewhere go through it.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<PunishmentType, tw_PunishmentType, PunishmentType.Full, Guid, PunishmentType.App>
        {
        }

        public class SystemFilters
        {
            public SystemFilters() { }
        }

        public class PunishmentTypePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();

                // Passing null asks for a fresh modifier whose default sort is Title, so items
                // come out alphabetically.
                var sorter = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<PunishmentType.Full> Its = GalsanexCrudApplicationLogicBase<PunishmentType, tw_PunishmentType, Full, PunishmentType.App>.Search(sorter);
                // With no types, the list still has one "None to display" entry whose value is
                // null, so a bound dropdown is never empty.
                if (Its == null || Its.TotalRecords == 0) { return (new List<PickListItem>() { new PickListItem("None to display", null) }); }

                // Item text is the title and the value is the ID as a string, which is what a form
                // posts back.
                foreach (var it in Its) { ret.Add(new PickListItem(Convert.ToString(it.Title), Convert.ToString(it.PunishmentTypeID))); }

                return (ret);
            }
            /// <summary>
            /// The setter does nothing, so the operating type cannot be changed from outside.
            /// </summary>
            public override Type OperatingOnType { get { return (typeof(PunishmentType)); } set { } }
            public override Type FinderType { get { return (typeof(PunishmentTypeView)); } }
        }

        [XmlType("PunishmentTypeFull", Namespace = "https://www.schemas.example/schemas/PunishmentTypeFull")]
        public class Full : PunishmentType, IExtend<PunishmentType, PunishmentType.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Both constructors fill the new Full from the given object or objects through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Called before a delete; Confirmed tells which pass this is, and the returned
            /// collection decides whether the delete goes ahead.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                PunishmentType pt = (to_delete as PunishmentType);
                // Any object that is not a PunishmentType passes with success and nothing else is
                // touched.
                if (pt == null) { return (ret); }

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string msg = "";

                    var punishments = Punishment.App.GetByPunishmentTypeID(pt.PunishmentTypeID, null);
                    if (punishments != null && punishments.TotalRecords > 0)
                    {
                        // On the confirmed pass each punishment is deleted and its result added to
                        // ret; an unconfirmed pass only adds a count to the message, e.g.
                        // "<b>3</b> Punishments will also be deleted."
                        if (Confirmed) { foreach (var it in punishments) { ret += Punishment.App.Delete(it.PunishmentID, true); } }
                        else { msg += string.Format("<b>{0}</b> Punishments will also be deleted.<br/>", punishments.TotalRecords.GetValueOrDefault()); }
                    }

                    var rules = TruancyRule.App.GetByPunishmentTypeID(pt.PunishmentTypeID, null);
                    if (rules != null && rules.TotalRecords > 0)
                    {
                        // Truancy rules follow the same rule as punishments, so with 3 punishments
                        // and 2 rules an unconfirmed pass lists both lines.
                        if (Confirmed) { foreach (var it in rules) { ret += TruancyRule.App.Delete(it.TruancyRuleID, true); } }
                        else { msg += string.Format("<b>{0}</b> Truancy Rules will also be deleted.<br/>", rules.TotalRecords.GetValueOrDefault()); }
                    }

                    // The message is only filled on an unconfirmed pass, so the Question result
                    // appears only then, and only when dependents exist; it asks the user to
                    // confirm instead of deleting.
                    if (!string.IsNullOrEmpty(msg) && ret.WasSuccessful) { ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + msg }); }

                    // If any dependent delete failed, the scope is left incomplete and the deletes
                    // already made in it are rolled back when it is disposed.
                    if (ret.WasSuccessful) { scope.Complete(); }
                    return (ret);
                }
            }
        }
    }
}
