/*
 * Defines the lead status type record, a titled category with created and modified audit fields,
 * plus helpers that classify status type titles by name, render an icon and title HTML snippet,
 * supply a title-sorted pick list, and remove dependent lead statuses on delete. App's static
 * lookups each open and dispose their own PlatformDataContext. The Is*Type helpers compare against
 * fixed words, so they only agree with stored rows whose titles are spelled that way.
 * CascadingDelete first reports how many lead statuses depend on the type; when confirmed, it
 * deletes them inside one read-committed transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.Data.Linq.SqlClient;
using System.Data.SqlClient;
using System.Transactions;
using System.Security.Cryptography;

using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using System.Net.Mail;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    /// <summary>
    /// The attribute names the nested CascadingDelete class defined at the end of this type.
    /// </summary>
    [LeadStatusType.CascadingDelete]
    public class LeadStatusType : GalsanexPlatformObject<LeadStatusType, Data.tw_LeadStatusType> {
        [NiceName("Lead Status Type")]
        [PrimaryKey(), IsRequired, Sortable(), DoNotEncode, Disabled, Hidden, DataField, NewValue(NewValue.SpecialValue.NewGuid)]
        public Guid LeadStatusTypeID {get;set;}
        [NiceName("Title")]
        [IsRequired, Sortable(), Searchable(), DoNotEncode, DataField, NewValue(""), StringLength(100)]
        public string Title {get;set;}
        [NiceName("Created")]
        [IsRequired, Sortable(), DoNotEncode, Disabled, DataField, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created {get; set;}
        [NiceName("Created By")]
        [Sortable(), DoNotEncode, Disabled, DataField]
        public Guid? CreatedBy { get; set; }
        [NiceName("Modified")]
        [IsRequired, Sortable(), DoNotEncode, Disabled, DataField, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable(), DoNotEncode, Disabled, DataField]
        public Guid? ModifiedBy { get; set; }
        public LeadStatusType() : base() { }
        public LeadStatusType(Data.tw_LeadStatusType obj) : base(obj) { }

        /// <summary>
        /// CommandTimeout is 36000 seconds (ten hours) for every command on contexts built here,
        /// including those from NewDataContext.
        /// </summary>
        public override DataContext GetDataContext() { return(new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 }); }
        /// <summary>
        /// A throwaway instance exists only to reach the instance GetDataContext from static code;
        /// callers own the returned context and dispose it with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return (new LeadStatusType().GetDataContext() as PlatformDataContext); } }
        /// <summary>
        /// Always throws, so any caller that asks this type for a system class id fails.
        /// </summary>
        public override int GetSystemClassId() { throw new Exception("The type LeadStatusType does not have its SystemClassId set!"); }
        public override string SecurableName { get { return "LeadStatusType"; } }

        public class App : GalsanexCrudApplicationLogic<LeadStatusType, Data.tw_LeadStatusType, LeadStatusType.Full, Guid, LeadStatusType.App> {            
            /// <summary>
            /// Returns null when no row has this exact title, and the first match if several share
            /// it.
            /// </summary>
            public static LeadStatusType Get(string Title) { using (PlatformDataContext ctx = NewDataContext) { LeadStatusType ret = ctx.tw_LeadStatusTypes.Where(x => x.Title == Title).Select(x => new LeadStatusType(x)).FirstOrDefault(); return (ret); } }
            
            public static string GetImageFor(string LeadStatusTypeTitle, string LeadStatusTitle) {                
               // A null type title throws here; only spaces are removed, so "Not Started" becomes
               // "notstarted" and yields the class tw-lead-status-icon-notstarted.
               string ret = LeadStatusTypeTitle.ToLower().Replace(" ", ""); //to remove spaces and make sure everything is lower cased to match css                
               return ($"<div class=\"tw-lead-status-type-image-wrapper\"><i class=\"tw-lead-status-icon-{System.Net.WebUtility.HtmlEncode(ret)}\"></i></div><div class=\"tw-lead-status-type-title\">{System.Net.WebUtility.HtmlEncode(LeadStatusTitle)}</div>");
            }

            public static LeadStatusType GetSkippedType() {
                // Returns null when no row is titled "Skipped".
                return (Get("Skipped"));
            }            

            public static bool IsCompletedOrSkippedType(string LeadStatusTypeTitle) {
                return(IsCompletedType(LeadStatusTypeTitle) || IsSkippedType(LeadStatusTypeTitle));                
            }

            public static bool IsCompletedType(string LeadStatusTypeTitle) {
                // Null becomes empty and returns false; ToLower makes "COMPLETED" and "Completed"
                // match.
                string title = (LeadStatusTypeTitle ?? "").ToLower();
                bool ret = (title == "completed");
                return(ret);
            }

            public static bool IsSkippedType(string LeadStatusTypeTitle) {                
                string title = (LeadStatusTypeTitle ?? "").ToLower();
                bool ret = (title == "skipped");
                return(ret);
            }

            public static bool IsFailedType(string LeadStatusTypeTitle) {
                string title = (LeadStatusTypeTitle ?? "").ToLower();
                // Two titles count as failed, so "Withdrawn" is also reported as failed.
                bool ret = (title == "failed" || title == "withdrawn");
                return (ret);
            }
        }

        public class SystemFilters {
            public SystemFilters() { }            
        }


        public class LeadStatusTypePickList : PickList {
            public override List<PickListItem> GetItems(object key) {
                List<PickListItem> ret = new List<PickListItem>();

                // Sorting by Title is applied through a default since no existing modifier is
                // passed.
                var sorter = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<LeadStatusType.Full> Its = GalsanexCrudApplicationLogicBase<LeadStatusType, Data.tw_LeadStatusType, Full, LeadStatusType.App>.Search(sorter);
                // A null or empty search yields one placeholder item with a null value, so the
                // list is never empty.
                if (Its == null || Its.TotalRecords == 0) { return (new List<PickListItem>() {new PickListItem("None to display", null) }); }

                // Each item shows the title and carries the Guid key as a string.
                foreach (var it in Its) { ret.Add(new PickListItem(Convert.ToString(it.Title), Convert.ToString(it.LeadStatusTypeID))); }

                return (ret);
            }
            /// <summary>
            /// Assignments to OperatingOnType are ignored.
            /// </summary>
            public override Type OperatingOnType { get { return (typeof(LeadStatusType)); } set { } }
            public override Type FinderType { get { return (typeof(LeadStatusTypeView)); } }
        }

        [XmlType("LeadStatusTypeFull", Namespace = "https://www.jalmevo.com/schemas/LeadStatusTypeFull")]
        public class Full : LeadStatusType, IExtend<LeadStatusType, LeadStatusType.Full> {
            public Full() : base() { }
            /// <summary>
            /// Both non-default constructors hand their arguments to ApplicationCommon.Apply to
            /// fill this instance.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
                //get a reference to the evaluated object for eventual return for result set

                ValidationResultCollection ret = ValidationResultCollection.Success;
                LeadStatusType lst = (to_delete as LeadStatusType);
                // Anything that is not a LeadStatusType passes with success and nothing is
                // touched.
                if (lst == null) { return (ret); }

                // Child deletes share this scope; if Complete is skipped, disposal rolls them all
                // back together.
                using (TransactionScope scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()) {
                    string msg = "";
                    int x = 0;

                    // Unconfirmed calls only count dependents to build a message; confirmed calls
                    // delete each one and add its result to ret.
                    var lsResult = LeadStatus.App.GetByLeadStatusTypeID(lst.LeadStatusTypeID, null);
                    if (lsResult != null && lsResult.TotalRecords > 0) {
                        if (Confirmed) {
                            foreach (var it in lsResult) {
                                ret += LeadStatus.App.Delete(it.LeadStatusID, true);
                            }
                        }
                        else { 
                            x = lsResult.TotalRecords.GetValueOrDefault();
                            if (x > 0) { msg += string.Format("<b>{0}</b> Lead Statuses will also be deleted.<br/>", x); }
                        }
                    }                    

                    // A Question result turns the reply into a prompt; with 3 dependents the
                    // message ends "<b>3</b> Lead Statuses will also be deleted.<br/>".
                    if (!string.IsNullOrEmpty(msg) && ret.WasSuccessful) { ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + msg }); }

                    // The unconfirmed path writes nothing, so completing it is harmless; any
                    // failed child delete leaves the scope uncompleted.
                    if (ret.WasSuccessful) { scope.Complete(); }
                    return (ret);
                }
            }
        }

    }
}
