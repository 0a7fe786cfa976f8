/*
 * Defines a contact-type record mapped onto the tw_ContactType table, whose property attributes
 * drive keys, new-record defaults, validation, sorting, search and display. The nested App class
 * supplies the CRUD and search logic that both GetFilterCount and the pick list run through, each
 * working against a PlatformDataContext built by GetDataContext. CascadingDelete runs before a
 * delete and can add a confirmation result inside a read-committed transaction. Full is the form
 * returned by searches, and ContactTypePickList turns those results into title and ID items
 * ordered by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [HasDefaultTrait]
    [GenerateNiceView]
    [GenerateOrder(new[] { nameof(ContactTypeID), nameof(Default), nameof(Title), nameof(Description) })]
    public class ContactType : GalsanexPlatformObject<ContactType, tw_ContactType>, IFilterable
    {
        #region Properties
        // The primary key gets a new GUID when a record is created, and it is hidden and disabled
        // so users never edit it.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Contact Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ContactTypeID { get; set; }

        // Title is required and capped at 100 characters, and it is the text the pick list shows
        // for each record.
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        public string Title { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [IsTextArea]
        public string Description { get; set; }

        // New records start with Default set to false, and BoolDisplay supplies the Yes, No and
        // unknown labels.
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Default { get; set; }

        // Created and Modified both default to the current time on creation and are disabled in
        // forms.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        // CreatedBy is a nullable GUID, so a record can exist without a recorded creator.
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a contact type from the database object
        /// </summary>
        /// <param name="obj">The database object the contact type wraps</param>
        public ContactType(tw_ContactType obj)
            : base(obj)
        {

        }

        /// <summary>
        /// Creates a contact type with a brand new database object.
        /// </summary>
        public ContactType()
            : base()
        { }
        #endregion

        #region Overrides
        // Each call builds a new PlatformDataContext from the connection string with a
        // 36000-second command timeout, so long-running queries are not cut off at the default
        // timeout.
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        #endregion

        #region Custom
        // A throwaway ContactType is created only to reach the instance method GetDataContext from
        // static code, and the caller owns the returned context and must dispose it.
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return (new ContactType()).GetDataContext() as PlatformDataContext;
            }
        }

        // The ID is placed on a QueryModifier as FilterID, App.search_query builds the base query,
        // and Apply narrows it by that modifier before Count runs it.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier mod = new QueryModifier();

            mod.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {

                var qry = ContactType.App.search_query(ctx, mod);

                // Count has to run inside the using block because the query is only executed here
                // and needs the context still open.
                var result = qry.Apply(ctx, mod).Count();
                return result;
            }
        }
        #endregion

        #region Inner Classes
        // App is the generic CRUD logic for this type, with ContactType.Full as the result type
        // and Guid as the key type, and it adds no members of its own.
        public class App : GalsanexCrudApplicationLogic<ContactType, tw_ContactType, ContactType.Full, Guid, ContactType.App>
        {
            #region Constructors
            public App() : base() { }
            #endregion

            #region Static

            #endregion
        }

        // SystemFilters defines no filters and has only an empty constructor.
        public class SystemFilters
        {
            #region Constructors

            public SystemFilters() { }
            #endregion
        }


        // This always throws, so no system class ID can be obtained from this type.
        public override int GetSystemClassId()
        {
            throw new Exception("The type ActivityType does not have its SystemClassId set!");
        }

        // SecurableName returns the fixed name ContactType.
        public override string SecurableName
        {
            get
            {
                return "ContactType";
            }
        }

        /// <summary>
        /// Use this class as part of the hook to create a cascading delete.
        /// 
        /// If there are deletions that are not part of a strict
        /// foreign key relationship then you need to override the OnBeforeDelete
        /// method here. Otherwise, don't bother.
        /// 
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Right before this record is deleted we have the ability to delete any tables
            /// that refer to this on that do not have column constraints. However, keep in mind
            /// that the transaction scope used here explicitly uses read_comitted isolation.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var success = ValidationResultCollection.Success;

                var target = to_delete as ContactType;

                // Objects that are not a ContactType pass straight through with a successful
                // result, and nothing else is done.
                if (target == null) return success;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // Any warnings text would become a Confirm-level result prefixed by a
                    // confirmation question, but while the string stays empty no result is added.
                    string warnings = "";
                    if (!String.IsNullOrEmpty(warnings) && success.WasSuccessful)
                        success.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warnings
                        });

                    // The scope is completed only while the result is still successful, and
                    // disposing a scope that was not completed rolls back its work.
                    if (success.WasSuccessful)
                        scope.Complete();

                    return success;
                }
            }
        }

        /// <summary>
        /// The linq classes that are generated do not specify a namespace for their xml serialized output,
        /// so we have to do it here.
        /// </summary>
        [XmlType("ContactTypeFull", Namespace = "https://www.jalmevo.com/schemas/ContactTypeFull")]
        public class Full : ContactType, IExtend<ContactType, ContactType.Full>
        {
            #region Constructors
            public Full() { }

            /// <summary>
            /// Both argument constructors copy the supplied values onto the new instance through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            #endregion
        }
        #endregion

        #region object specific PickList derived class
        public class ContactTypePickList : PickList
        {

            /// <summary>
            /// The key is not used, and a null modifier is turned into one that sorts by Title.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> li = new List<PickListItem>();

                var mod =
                    QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<ContactType.Full> result = null;

                result = ContactType.App.Search(mod);

                // When the search returns null or no records, a single placeholder item with a
                // null value is returned, so the list is never empty.
                if (result == null || result.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    // Each item shows its Title as the label and uses its ContactTypeID string as
                    // the value.
                    foreach (var item in result)
                        li.Add(new PickListItem(item.Title.ToString(), item.ContactTypeID.ToString()));

                    return li;
                }
            }

            /// <summary>
            /// The getter always reports ContactType, and any value assigned through the setter is
            /// discarded.
            /// </summary>
            public override System.Type OperatingOnType
            {
                get
                {
                    return typeof(ContactType);
                }

                set
                {
                    return;
                }
            }

            /// <summary>
            /// FinderType names ContactTypeView as the view type for this pick list.
            /// </summary>
            public override System.Type FinderType
            {
                get
                {
                    return typeof(Platform.Application.Views.ContactTypeView);
                }
            }
        }
        #endregion
    }
}
