/*
 * Defines the admin CRUD view for system class records: a key, a type name and a title, each
 * carrying attributes for validation, search, sort and display. The grid lists the three
 * properties and starts sorted by Title, ascending. The new form shows only the type name and
 * title, and carries the hidden key as an extra data field. The edit form starts from the same
 * field list and appends a tab of subviews, each listing another view's records filtered by
 * "FORSYSTEMCLASS" and tied to this record through its SystemClassID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Dynamic;
using System.Web.Caching;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using DevExpress.XtraRichEdit;
using Galsanex.Common.Lib.Linq;
using Newtonsoft.Json;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
        /// <summary>
        /// The last type argument is int, matching the type of the SystemClassID key declared
        /// below.
        /// </summary>
        public class SystemClassView : CrudViewBaseSimple<SystemClass, SystemClass.Full, SystemClass.App, tw_SystemClass, int>
        {
                /// <summary>
                /// This is the primary key. It is marked Hidden and Disabled, so it is not edited
                /// on the forms, but it stays a DataField and is listed in
                /// NewFormAdditionalDataFields so it travels with form data.
                /// </summary>
                [PrimaryKey]
                [IsRequired]
                [NiceName("System Class")]
                [Sortable]
                [DataField]
                [DoNotEncode]
                [Hidden]
                [Disabled]
                public virtual int SystemClassID { get; set; }

                /// <summary>
                /// Required, at most 255 characters and searchable. A new record starts with an
                /// empty string here rather than null.
                /// </summary>
                [IsRequired]
                [NiceName("Fully Qualified Type Name")]
                [Sortable]
                [DataField]
                [DoNotEncode]
                [StringLength(255)]
                [Searchable]
                [NewValue("")]
                public virtual string FullyQualifiedTypeName { get; set; }

                /// <summary>
                /// Required, at most 100 characters. The grid sorts on it first, and the edit form
                /// title fills it in through the {{Title}} placeholder.
                /// </summary>
                [IsRequired]
                [NiceName("Title")]
                [Sortable]
                [DataField]
                [DoNotEncode]
                [StringLength(100)]
                [Searchable]
                [NewValue("")]
                public virtual string Title { get; set; }

                /// <summary>
                /// Title is listed first at width 240. SystemClassID is kept in the list with width
                /// 0, alongside its Hidden attribute, and the type name gets 120.
                /// </summary>
                public override List<GridColumnConfiguration> GridColumns
                {
                        get
                        {
                                return new FastColumnList
                                {
                                        { "Title", 240 },
                                        { "SystemClassID", 0 },
                                        { "FullyQualifiedTypeName", 120 }
                                };
                        }
                }

                public override string GridLabelText
                {
                        get { return "System Classes"; }
                }

                /// <summary>
                /// Opens the grid sorted by Title, A to Z.
                /// </summary>
                public override SortBy GridInitialSort
                {
                        get { return new SortBy { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.ASC }; }
                }

                /// <summary>
                /// The {{Title}} placeholder is replaced with the open record's Title, so the
                /// heading names the class being edited.
                /// </summary>
                public override string EditFormTitle
                {
                        get { return "Edit System Class: {{Title}}"; }
                }

                public override List<LayoutFieldConfiguration> EditFormFields
                {
                        get
                        {
                                // Starts from OverrideNewFormItems when it is not null. Otherwise
                                // it passes NewFormFields through AdjustNewFormItems, so the edit
                                // form begins with the same fields as the add form.
                                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                                // Appends one tab sized by Anchor95AndHeight(400) that holds the
                                // related-record subviews. Each subview gives a caption, a view
                                // type and the "FORSYSTEMCLASS" mode. Most entries map this
                                // record's SystemClassID to the child's ParentSystemClassID. The
                                // exceptions are Attendances by attendee
                                // (AttendeeParentSystemClassID), Templates (TemplateSystemClassID)
                                // and Invoices (OwnerSystemClassID). AttendanceView therefore
                                // appears twice with different mapped columns. Export Maps and
                                // Multi Part Forms have no WithMap.
                                fields.Add(new TabConfiguration
                                {
                                        Size = SizeConfiguration.Anchor95AndHeight(400),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                                SubviewConfiguration.SimpleAsFit("Alerts using for Type of Parent", typeof(AlertView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Recurrence Rules using for Type of Parent", typeof(RecurrenceRuleView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Tag Joins", typeof(TagJoinView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Task Joins", typeof(TaskJoinView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Application Role Permissions using for Type of Parent", typeof(ApplicationRolePermissionView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Address Joins", typeof(AddressJoinView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Phone Number Joins", typeof(PhoneNumberJoinView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Donor Profile Joins", typeof(DonorProfileJoinView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Punishments using for Type of Parent", typeof(PunishmentView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Emails using for Type of Parent", typeof(EmailView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Attendances using for Type of Parent", typeof(AttendanceView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Attendances using for Attendee Parent System Class", typeof(AttendanceView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "AttendeeParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Workflow States using for Type of Parent", typeof(WorkflowStateView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Document Joins", typeof(DocumentJoinView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Notes using for Type of Parent", typeof(NoteView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Contacts using for Type of Parent", typeof(ContactView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Export Maps", typeof(ExportMapView), "FORSYSTEMCLASS"),
                                                SubviewConfiguration.SimpleAsFit("Templates using for Template System Class", typeof(TemplateView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "TemplateSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Multi Part Form Requests using for Type of Parent", typeof(MultiPartFormRequestView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Activities using for Type of Parent", typeof(ActivityView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Meta Data Values using for Type of Parent", typeof(MetaDataValueView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Email Addresses using for Type of Parent", typeof(EmailAddressView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Evaluation Matrix Joins", typeof(EvaluationMatrixJoinView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Simple Logs using for Type of Parent", typeof(SimpleLogView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Payments using for Type of Parent", typeof(PaymentView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Multi Part Forms", typeof(MultiPartFormView), "FORSYSTEMCLASS"),
                                                SubviewConfiguration.SimpleAsFit("Occurrences using for Type of Parent", typeof(OccurrenceView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Tasks using for Type of Parent", typeof(TaskView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Payment Subscriptions using for Type of Parent", typeof(PaymentSubscriptionView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Donations using for Type of Parent", typeof(DonationView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Donation Recur Templates using for Type of Parent", typeof(DonationRecurTemplateView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Lead Contract Line Items using for Type of Parent", typeof(LeadContractLineItemView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "ParentSystemClassID" }),
                                                SubviewConfiguration.SimpleAsFit("Invoices using for Owner System Class", typeof(InvoiceView), "FORSYSTEMCLASS").WithMap(new[] { "SystemClassID", "OwnerSystemClassID" })
                                        }
                                });
                                // Returns the base fields followed by the tab, which is the last
                                // item in the list.
                                return fields;
                        }
                }

                public override string[] EditFormAdditionalDataFields
                {
                        get
                        {
                                // Copies the add form's extra fields (just "SystemClassID") into a
                                // new array on every call. The list step leaves room to append
                                // edit-only names before converting back.
                                var dataFields = NewFormAdditionalDataFields.ToList();
                                return dataFields.ToArray();
                        }
                }

                public override string NewFormTitle
                {
                        get { return "Add System Class"; }
                }

                /// <summary>
                /// Only the two editable properties appear. The key is not a visible field; it is
                /// carried through NewFormAdditionalDataFields instead.
                /// </summary>
                public override List<LayoutFieldConfiguration> NewFormFields
                {
                        get
                        {
                                return new List<LayoutFieldConfiguration>
                                {
                                        FieldConfiguration.Auto("FullyQualifiedTypeName"),
                                        FieldConfiguration.Auto("Title")
                                };
                        }
                }

                /// <summary>
                /// Sends SystemClassID with the form data even though no layout item shows it.
                /// </summary>
                public override string[] NewFormAdditionalDataFields
                {
                        get { return new[] { "SystemClassID" }; }
                }
        }
}
