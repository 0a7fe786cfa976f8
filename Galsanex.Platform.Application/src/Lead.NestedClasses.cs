/*
 * Adds nested types to the partial Lead class: report filters that find leads by custom form data,
 * a hook that runs before a lead is deleted, and a Full model with extra display and action
 * fields. Each filter gets matching record IDs from MetaDataValue.SystemFilters. It then maps
 * those IDs back to lead IDs through the lead, inquiry, application and contract tables. The
 * delete hook runs in a read-committed transaction. An unconfirmed call only counts the dependent
 * rows for a confirmation prompt. A confirmed call deletes status logs, inquiries and relative
 * links. Enrollments, applications and contracts block the deletion, and reenrollment links on
 * other leads are cleared on every call.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.AuthNet;
using Galsanex.Common.Excel;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.MailChimp;
using Galsanex.Platform.Application.Data;
using Directory = System.IO.Directory;

namespace Galsanex.Platform.Application {
    public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, Common.Lib.Application.ITitleExpression<tw_Lead> {
        # region Structs and Enums
        public partial class SystemFilters
        {

            /// <summary>
            /// Text-value filter. The attributes declare the MetaDataKey, Operator and Value
            /// parameters that reach Parameters, and the Operator list offers string operators. The
            /// method only composes a query over Context and does not run it here.
            /// </summary>
            [Common.Lib.SystemFilter(typeof(Lead), Title = "Custom Form Data: Filter by Textbox, Radio Group, or Drop-Down Values")]
            [Common.Lib.Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadPickList), Title = "'Key' for the field you're filtering", Order = 0)]
            [Common.Lib.Parameter("Operator", "string", typeof(StringConditionOperatorPickList), Order = 1)]
            [Common.Lib.Parameter("Value", "String", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterTextValues(DataContext Context, ParameterDictionary Parameters)
            {
                // The returned IDs can belong to a lead itself or to one of its inquiries,
                // applications or contracts, so every owning table below is checked against the
                // same set.
                var ids = MetaDataValue.SystemFilters.FilterTextValues(Context, Parameters);

                // Builds one query: the lead's own ID, plus the LeadID of each matching inquiry,
                // application and contract. Union drops duplicates. For example, ids = {L1, I7},
                // where I7 is an inquiry of lead L1, gives just {L1}.
                return Context.GetTable<tw_Lead>()
                        .Select(x=>x.LeadID)
                        .Where(x => ids.Contains(x))
                        .Union(Context.GetTable<tw_LeadInquiry>().Where(x => ids.Contains(x.LeadInquiryID)).Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadApplication>()
                        .Where(x => ids.Contains(x.LeadApplicationID))
                        .Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadContract>()
                        .Where(x => ids.Contains(x.LeadContractID))
                        .Select(x => x.LeadID));
            }

            /// <summary>
            /// Same as the text filter, except Value is declared as int and the operator list is
            /// the numeric one.
            /// </summary>
            [Common.Lib.SystemFilter(typeof(Lead), Title = "Custom Form Data: Filter by Whole Number Input Box Values")]
            [Common.Lib.Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadPickList), Title = "'Key' for the field you're filtering", Order = 0)]
            [Common.Lib.Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Common.Lib.Parameter("Value", "int", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterIntegerValues(DataContext Context, ParameterDictionary Parameters)
            {
                // Gets the matching IDs from the integer variant of the metadata filter and maps
                // them to leads as in CustomFormFilterTextValues.
                var ids = MetaDataValue.SystemFilters.FilterIntegerValues(Context, Parameters);

                // Maps the matching IDs to lead IDs across the four tables, and Union keeps each
                // lead only once.
                return Context.GetTable<tw_Lead>()
                        .Select(x => x.LeadID)
                        .Where(x => ids.Contains(x))
                        .Union(Context.GetTable<tw_LeadInquiry>().Where(x => ids.Contains(x.LeadInquiryID)).Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadApplication>()
                        .Where(x => ids.Contains(x.LeadApplicationID))
                        .Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadContract>()
                        .Where(x => ids.Contains(x.LeadContractID))
                        .Select(x => x.LeadID));
            }


            /// <summary>
            /// Decimal variant. Value is declared as decimal and uses the numeric operator list.
            /// </summary>
            [Common.Lib.SystemFilter(typeof(Lead), Title = "Custom Form Data: Filter by Decimal Input Box Values")]
            [Common.Lib.Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadPickList), Title = "'Key' for the field you're filtering", Order = 0)]
            [Common.Lib.Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Common.Lib.Parameter("Value", "decimal", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterFloatingPointValues(DataContext Context, ParameterDictionary Parameters)
            {
                // Gets matching IDs from the floating-point metadata filter and then maps them to
                // lead IDs like the other filters.
                var ids = MetaDataValue.SystemFilters.FilterFloatingPointValues(Context, Parameters);

                // Same four-table union as above, so a lead matched through several child records
                // comes back once.
                return Context.GetTable<tw_Lead>()
                        .Select(x => x.LeadID)
                        .Where(x => ids.Contains(x))
                        .Union(Context.GetTable<tw_LeadInquiry>().Where(x => ids.Contains(x.LeadInquiryID)).Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadApplication>()
                        .Where(x => ids.Contains(x.LeadApplicationID))
                        .Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadContract>()
                        .Where(x => ids.Contains(x.LeadContractID))
                        .Select(x => x.LeadID));
            }

            /// <summary>
            /// Date variant. It reuses the numeric operator list for comparisons and declares Value
            /// as DateTime. The picklist is set through the named PickListType property rather than
            /// the positional argument.
            /// </summary>
            [Common.Lib.SystemFilter(typeof(Lead), Title = "Custom Form Data: Filter by Date Input Box Values")]
            [Common.Lib.Parameter("MetaDataKey", "String", PickListType = typeof(MetaDataUniqueKeysForLeadPickList), Title = "'Key' for the field you're filtering", Order = 0)]
            [Common.Lib.Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Common.Lib.Parameter("Value", "DateTime", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterDateTimeValues(DataContext Context, ParameterDictionary Parameters)
            {
                // Gets matching IDs from the DateTime metadata filter and maps them to leads in
                // the same way.
                var ids = MetaDataValue.SystemFilters.FilterDateTimeValues(Context, Parameters);

                // Same union over the lead, inquiry, application and contract keys.
                return Context.GetTable<tw_Lead>()
                        .Select(x => x.LeadID)
                        .Where(x => ids.Contains(x))
                        .Union(Context.GetTable<tw_LeadInquiry>().Where(x => ids.Contains(x.LeadInquiryID)).Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadApplication>()
                        .Where(x => ids.Contains(x.LeadApplicationID))
                        .Select(x => x.LeadID))
                        .Union(Context.GetTable<tw_LeadContract>()
                        .Where(x => ids.Contains(x.LeadContractID))
                        .Select(x => x.LeadID));
            }

        }


        /// <summary>
        /// Deletion hook for leads. It decides whether a lead may be removed, removes or detaches
        /// dependent rows, and builds the confirmation prompt.
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// When Confirmed is false, status logs, inquiries and relative links are only counted
            /// into a prompt. When it is true, they are deleted. Blocking records and reenrollment
            /// clean-up are handled the same way in both cases.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;

                // Anything that is not a Lead, null included, returns the success collection
                // without checks.
                var A_Lead = to_delete as Lead;

                if (A_Lead == null)
                    return results;

                // The work in this block is committed only if tx.Complete is reached. The return
                // inside the using block disposes the transaction either way.
                using (var tx = TransactionHelper.NewReadCommitted())
                {

                    // Collects HTML lines describing what will also be removed. It stays empty on
                    // a confirmed call, because every branch that appends to it runs only when
                    // Confirmed is false.
                    var message = "";

                    #region LeadStatusLogs
                    // Status logs are removable dependents. They are deleted when confirmed and
                    // otherwise only counted for the prompt.
                    var logs = LeadStatusLog.App.GetByLeadID(A_Lead.LeadID);
                    if (logs != null && logs.TotalRecords > 0)
                    {
                        // Each log is deleted one by one, and each delete's validation result is
                        // merged into results, so a single failure shows up in WasSuccessful
                        // below.
                        if (Confirmed)
                        {
                            foreach (var log in logs)
                            {
                                results += GalsanexCrudApplicationLogic<LeadStatusLog, tw_LeadStatusLog, LeadStatusLog.Full, Guid, LeadStatusLog.App>.Delete(log.LeadStatusLogID, true);
                            }
                        }
                        else
                        {
                            // TotalRecords is nullable. GetValueOrDefault turns null into 0, and a
                            // zero count adds no line.
                            var count = logs.TotalRecords.GetValueOrDefault();
                            if (count > 0)

                                message += string.Format("<b>{0}</b> Lead Status Logs will also be deleted.<br/>", count);
                        }
                    }
                    #endregion

                    #region Enrollments
                    // Enrollments are never deleted here. Any linked enrollment adds an
                    // exception-level result on every call, Confirmed or not.
                    var enrollments = Enrollment.App.GetByLeadID(A_Lead.LeadID);

                    if (enrollments != null && enrollments.TotalRecords > 0)
                    {
                        results += ValidationResult.Exception(string.Format(@"<b>Error:</b> Cannot delete because this lead is tied to <b>{0}</b> Enrollment record(s).<br />" +
                                                                            "<b>To Proceed:</b> You will need to go to <b>Students > Enrollments</b> locate the enrollment(s), edit them, and remove the lead from those records before proceeding with this deletion.", enrollments.TotalRecords));
                    }
                    #endregion

                    #region LeadApplications
                    // A linked application adds an exception-level result telling the user to
                    // delete or reassign it first. The count is passed to Format, but the text has
                    // no placeholder for it.
                    var lead_applications = LeadApplication.App.GetByLeadID(A_Lead.LeadID);
                    if (lead_applications != null && lead_applications.TotalRecords > 0)
                    {
                        results += ValidationResult.Exception(string.Format(@"<b>Error:</b> Cannot delete because this lead has an <b>application</b> tied to it.<br>" +
                                                                            @"<b>To Proceed:</b> You will need to go to <b>Admissions/Leads > Online Applications > Submitted/Pending Applications</b> and either use the <em>Delete</em> or <em>Change Lead</em> options on the application before proceeding with this deletion.<br/>", lead_applications.TotalRecords));
                    }
                    #endregion

                    #region LeadContracts
                    // A linked contract is handled the same way as an application: an
                    // exception-level result, and nothing deleted.
                    var lead_contracts = LeadContract.App.GetByLeadID(A_Lead.LeadID);
                    if (lead_contracts != null && lead_contracts.TotalRecords > 0)
                    {
                        results += ValidationResult.Exception(string.Format(@"<b>Error:</b> Cannot delete because this lead has a <b>contract</b> tied to it.<br>" +
                                                                            @"<b>To Proceed:</b> You will need to go to <b>Admissions/Leads > Online Contracts > Submitted/Pending Contracts</b> and either use the <em>Delete</em> or <em>Change Lead</em> options on the contract before proceeding with this deletion.", lead_contracts.TotalRecords));
                    }
                    #endregion

                    #region LeadInquiries
                    // Used only on the unconfirmed path, where it decides whether an inquiry line
                    // goes into the prompt.
                    var inquiries_count = 0;
                    // Inquiries follow the same confirm-then-delete pattern as status logs, with
                    // each delete's result merged into results.
                    var inquiries = LeadInquiry.App.GetByLeadID(A_Lead.LeadID);
                    if (inquiries != null && inquiries.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var inquiry in inquiries)
                            {
                                results += GalsanexCrudApplicationLogic<LeadInquiry, tw_LeadInquiry, LeadInquiry.Full, Guid, LeadInquiry.App>.Delete(inquiry.LeadInquiryID, true);
                            }
                        }
                        else
                        {
                            inquiries_count = inquiries.TotalRecords.GetValueOrDefault();

                            if (inquiries_count > 0)
                                message += string.Format("<b>{0}</b> Lead Inquiries will also be deleted.<br/>", inquiries_count);
                        }
                    }
                    #endregion

                    #region LeadRelatives

                    // Relative links are join rows. Deleting them detaches the people from the
                    // lead and does not delete the people themselves.
                    var relations_count = 0;
                    // LeadJoinPerson rows for this lead. When confirmed, each is deleted by its
                    // own ID.
                    var leadRelations = LeadJoinPerson.App.GetByLeadID(A_Lead.LeadID);
                    if (leadRelations != null && leadRelations.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var leadRelation in leadRelations)
                            {
                                results += GalsanexCrudApplicationLogic<LeadJoinPerson, tw_LeadJoinPerson, LeadJoinPerson.Full, Guid, LeadJoinPerson.App>.Delete(leadRelation.LeadJoinPersonID, true);
                            }
                        }
                        else
                        {
                            // The prompt names each relative, so the list is walked again to build
                            // the text.
                            relations_count = leadRelations.TotalRecords.GetValueOrDefault();
                            var people = "";
                            foreach (var rel in leadRelations)
                            {
                                // Each entry is formatted as "type: person, ". For example, two
                                // relatives give "T1: P1, T2: P2, " before trimming.
                                people += string.Format("{0}: {1}, ", rel.NiceRelativeTypeTitle, rel.PersonTitle);
                            }
                            // Trims the trailing comma and space, so "T1: P1, T2: P2, " becomes
                            // "T1: P1, T2: P2".
                            people = people.TrimEnd(',', ' ');
                            if (relations_count > 0)
                                message += string.Format("<b>{0}</b> relative(s) ({1}) will also be disassociated from this lead.<br/>", relations_count, people);
                        }
                    }
                    #endregion


                    #region Reenrollments
                    // Finds other leads whose ReenrollmentFromLeadID equals this lead's ID. The ID
                    // is passed as a string with the "Guid" type name for the column filter.
                    var mod = new QueryModifier();
                    mod.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("ReenrollmentFromLeadID", "Guid", A_Lead.LeadID.ToString()));

                    var reenrolls = App.Search(mod);

                    // Each matching lead has its reference to the lead being deleted set to null
                    // and is saved through the CRUD update. This happens even on the unconfirmed
                    // preview call.
                    foreach (Lead.Full reenroll in reenrolls)
                    {
                        reenroll.SetValue("ReenrollmentFromLeadID", (Guid?)null);
                        results += GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>.Update(reenroll);
                    }
                    #endregion

                    // The confirmation warning is added only when there is something to list and
                    // nothing has failed, so a blocking enrollment, application or contract hides
                    // the prompt.
                    if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
                        results.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmBeforeDelete,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });

                    // Commits only on success. With any failure the transaction is disposed
                    // without Complete.
                    if (results.WasSuccessful) tx.Complete();

                    // The caller reads the collection: errors, the ConfirmBeforeDelete warning, or
                    // plain success.
                    return results;
                }
            }
        }

        [System.Xml.Serialization.XmlType("LeadFull", Namespace = "https://www.jalmevo.com/schemas/LeadFull")]
        public partial class Full : Lead, Galsanex.Common.Lib.Application.IExtend<Lead, Lead.Full>
        {


            /// <summary>
            /// Admission
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Admission")]
            public string AdmissionTitle { get; set; }

            /// <summary>
            /// Class Of
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Class Of")]
            public string ClassOfTitle { get; set; }

            /// <summary>
            /// Heard About
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Heard About")]
            public string HeardAboutTitle { get; set; }

            /// <summary>
            /// Reenrollment From Lead
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Reenrollment From Lead")]
            public string ReenrollmentFromLeadTitle { get; set; }

            /// <summary>
            /// Program
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Program")]
            public string ProgramTitle { get; set; }

            /// <summary>
            /// Student
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Student")]
            public string StudentTitle { get; set; }

            /// <summary>
            /// Academic Year
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Academic Year")]
            public string SuperTermTitle { get; set; }

            /// <summary>
            /// Starting Term
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Starting Term")]
            public string StartingTermTitle { get; set; }
            /// <summary>
            /// The properties from here on have no NiceName. Those with DataField are still exposed
            /// as data fields. Those without it, such as this one and the enrollment flags below,
            /// are plain carriers for values set elsewhere.
            /// </summary>
            public Guid? ApplicationMultiPartFormID { get; set; }

            /// <summary>
            /// These three flags have no DataField attribute and carry state for the caller.
            /// </summary>
            public bool ShowReadmitButton { get; set; }
            public bool HasEnrollments { get; set; }
            public bool HasCurrentEnrollment { get; set; }
            /// <summary>
            /// Text field; it carries no NiceName, so it has no display label of its own.
            /// </summary>
            [Common.Admin.Views.DataField()]
            public string ReasonForNotAdding { get; set; }
            
            /// <summary>
            /// Display titles and flags for up to two contracts on the lead. The Second* fields
            /// mirror the first contract's fields.
            /// </summary>
            [Common.Admin.Views.DataField()]
            public string LeadContractResponsiblePersonTitle { get; set; }

            [Common.Admin.Views.DataField()]
            public string SecondLeadContractResponsiblePersonTitle { get; set; }

            [Common.Admin.Views.DataField()]
            public bool LeadContractReleasedToParents { get; set; }

            [Common.Admin.Views.DataField()]
            public bool SecondLeadContractReleasedToParents { get; set; }

            [Common.Admin.Views.DataField()]
            public Guid? SecondLeadContractID { get; set; }

            /// <summary>
            /// IDs for two multi-part form instances, exposed next to the contract fields.
            /// </summary>
            [Common.Admin.Views.DataField()]
            public Guid? FirstMultiPartFormInstanceID { get; set; }

            [Common.Admin.Views.DataField()]
            public Guid? SecondMultiPartFormInstanceID { get; set; }

            [Common.Admin.Views.DataField()]
            public Guid? MetaDataGroupID { get; set; }

            /// <summary>
            /// Exposed as a string data field; its format is not defined here.
            /// </summary>
            [Common.Admin.Views.DataField()]
            public string PictureData { get; set; }

            #region Lead Application Exposed Fields

            /// <summary>
            /// The application and contract dates are strings marked ManagedDate and shown in the
            /// FriendlyDateTime format.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Lib.Application.ManagedDate]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.FriendlyDateTime)]
            public string DateOfApplication { get; set; }
            [Common.Admin.Views.DataField()]
            [Common.Lib.Application.ManagedDate]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.FriendlyDateTime)]
            public string DateOfInquiry { get; set; }
            [Common.Admin.Views.DataField()]
            [Common.Lib.Application.ManagedDate]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.FriendlyDateTime)]
            public string CompletedDate { get; set; }
        
            /// <summary>
            /// Contract-side counterparts of the application dates above.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Lib.Application.ManagedDate]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.FriendlyDateTime)]
            public string ContractCompletedDate { get; set; }
            [Common.Admin.Views.DataField()]
            [Common.Lib.Application.ManagedDate]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.FriendlyDateTime)]
            public string CanceledDate { get; set; }
            [Common.Admin.Views.DataField()]
            [Common.Lib.Application.ManagedDate]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.FriendlyDateTime)]
            public string ContractCanceledDate { get; set; }
            #endregion

        
            /// <summary>
            /// View names, commands and button titles for the application action. The
            /// Contract-suffixed properties carry the same values for the contract action.
            /// </summary>
            [Common.Admin.Views.DataField()]
            public string ViewNameForAction
            {
                get;
                set;
            }

            [Common.Admin.Views.DataField()]
            public string CommandForAction
            {
                get;
                set;
            }

            /// <summary>
            /// Only this button title is marked DoNotEncode. AppButtonTitleContract does not have
            /// that marker.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.DoNotEncode]
            public string AppButtonTitle
            {
                get;
                set;
            }

            [Common.Admin.Views.DataField()]
            public string AppButtonTitleContract
            {
                get;
                set;
            }

            [Common.Admin.Views.DataField()]
            public string CommandForActionContract
            {
                get;
                set;
            }

            [Common.Admin.Views.DataField()]
            public string ViewNameForActionContract
            {
                get;
                set;
            }

            /// <summary>
            /// Label text for the download link, with HasSavedPDFFile below flagging whether a
            /// saved PDF exists.
            /// </summary>
            [Common.Admin.Views.DataField()]
            public string LabelForDownload
            {
                get;
                set;
            }

            [Common.Admin.Views.DataField()]
            public bool HasSavedPDFFile
            {
                get;
                set;
            }

            /// <summary>
            /// Marked Searchable, so this data field holds text about related people.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.Searchable]
            public string RelatedPeopleSearch
            {
                get;
                set;
            }

            /// <summary>
            /// The parameterless constructor leaves every property at its default.
            /// </summary>
            public Full() { }
            public Full(object obj)
            {
                // Hands obj to ApplicationCommon.Apply to fill this instance.
                Common.Lib.Application.ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                // Same as the object constructor, but passes an argument array to Apply.
                Common.Lib.Application.ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Enroll and TermID have no DataField attribute. They are plain inputs carried
            /// alongside the lead.
            /// </summary>
            public bool Enroll { get; set; }
            public Guid? TermID { get; set; }
        }

        #endregion

    }
}
