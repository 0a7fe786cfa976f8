/*
 * Defines the admin CRUD view for invoice contact records over CrudViewBaseSimple: a name, phone,
 * email, company and postal address, optionally tied to a family. The add form lists every
 * editable field in declaration order. The edit form reuses those items and appends a tab holding
 * external payment profiles, two invoice subviews and the GetModifiableTab item. Both forms carry
 * the key as an extra data field, and the edit form adds the four audit columns. Property names
 * are repeated as string literals in the grid, sort, forms and subview maps, so a rename must be
 * made in all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public  class InvoiceContactInformationView : CrudViewBaseSimple<InvoiceContactInformation, InvoiceContactInformation.Full, InvoiceContactInformation.App, Data.tw_InvoiceContactInformation, Guid>
    {
        /// <summary>
        /// Record key. Its name appears as a literal in GridColumns, GetModifiableTab,
        /// NewFormAdditionalDataFields and as the first entry of both invoice subview maps, so a
        /// rename must update each of those strings.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Invoice Contact Information")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid InvoiceContactInformationID { get; set; }


        /// <summary>
        /// The only editable field that is nullable and lacks IsRequired, so a contact can be saved
        /// with no family. It is still on the add form and in the grid.
        /// </summary>
        [NiceName("Family")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? FamilyID { get; set; }


        /// <summary>
        /// This is the grid's initial sort column. Like the other name, phone, email and address
        /// strings, it is required, searchable and length-limited, and it starts as an empty string
        /// on a new record.
        /// </summary>
        [IsRequired]
        [NiceName("First Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string FirstName { get; set; }


        [IsRequired]
        [NiceName("Last Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string LastName { get; set; }


        [IsRequired]
        [NiceName("Phone Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string PhoneNumber { get; set; }


        [IsRequired]
        [NiceName("Email")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public virtual string Email { get; set; }


        /// <summary>
        /// Unlike its neighbours, Company has no Sortable or StringLength attribute and is marked
        /// IsTextArea. It is still listed as a grid column.
        /// </summary>
        [IsRequired]
        [NiceName("Company")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Company { get; set; }


        [IsRequired]
        [NiceName("Address1")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Address1 { get; set; }


        [IsRequired]
        [NiceName("Address2")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Address2 { get; set; }


        [IsRequired]
        [NiceName("City")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string City { get; set; }


        [IsRequired]
        [NiceName("Region")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Region { get; set; }


        /// <summary>
        /// PostalCode has the tightest limit of these strings: 10 characters, against 50 for
        /// PhoneNumber, 255 for Email and 100 for the rest.
        /// </summary>
        [IsRequired]
        [NiceName("Postal Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(10)]
        [NewValue("")]
        public virtual string PostalCode { get; set; }


        [IsRequired]
        [NiceName("Country")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Country { get; set; }


        /// <summary>
        /// Audit timestamp. It is kept out of NewFormFields and the grid, and the edit form
        /// receives it only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NonNullableDateTime)]
        public virtual DateTime Created { get; set; }


        /// <summary>
        /// CreatedBy and ModifiedBy are nullable and not required, while Created and Modified are
        /// required non-nullable timestamps.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }


        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NonNullableDateTime)]
        public virtual DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        /// <summary>
        /// Tells what the columns are in the Grid, and their widths
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Thirteen columns: the key at width 0, then the twelve editable fields at 120
                // each in declaration order. The four audit columns are not listed.
                return new FastColumnList()
                           {
                               {
                                   "InvoiceContactInformationID",
                                   0
                               },
                               {
                                   "FamilyID",
                                   120
                               },
                               {
                                   "FirstName",
                                   120
                               },
                               {
                                   "LastName",
                                   120
                               },
                               {
                                   "PhoneNumber",
                                   120
                               },
                               {
                                   "Email",
                                   120
                               },
                               {
                                   "Company",
                                   120
                               },
                               {
                                   "Address1",
                                   120
                               },
                               {
                                   "Address2",
                                   120
                               },
                               {
                                   "City",
                                   120
                               },
                               {
                                   "Region",
                                   120
                               },
                               {
                                   "PostalCode",
                                   120
                               },
                               {
                                   "Country",
                                   120
                               },

                           };
            }
        }


        public override string GridLabelText
        {
            get
            {
                return "Invoice Contact Informations";
            }
        }


        public override SortBy GridInitialSort
        {
            get
            {
                // Sorts on FirstName ascending alone; LastName plays no part in the initial order.
                return new SortBy()
                        {
                            PropertyName = "FirstName",
                            Direction = SortDirection.Ascending
                        };
            }
        }


        public override string EditFormTitle
        {
            get
            {
                return "Edit Invoice Contact Information";
            }
        }


        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is non-null, otherwise the adjusted
                // NewFormFields, so the edit form repeats the add form's twelve fields before the
                // tab.
                var M = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab holds four items. Both invoice subviews open InvoiceView with the same
                // FORINVOICECONTACTINFORMATION string and differ only in their map. The map pairs
                // this view's key with BillingInvoiceContactInformationID in one subview and
                // ShippingInvoiceContactInformationID in the other, which lets a contact show the
                // invoices that use it for billing separately from those that use it for shipping.
                // The external payment profile subview has no map, and GetModifiableTab is given
                // the key name.
                M.Add(new TabConfiguration
                      {
                          Size = SizeConfiguration.Anchor95AndHeight(400),
                          Items = new List<LayoutFieldConfiguration>
                                        {
                                            SubviewConfiguration.SimpleAsFit("External Payment Profiles", typeof(ExternalPaymentProfileView), "FORINVOICECONTACTINFORMATION"),
                                            SubviewConfiguration.SimpleAsFit("Invoices using for Billing Invoice Contact Information", typeof(InvoiceView), "FORINVOICECONTACTINFORMATION")
                                                .WithMap(new[] { "InvoiceContactInformationID", "BillingInvoiceContactInformationID" }),
                                            SubviewConfiguration.SimpleAsFit("Invoices using for Shipping Invoice Contact Information", typeof(InvoiceView), "FORINVOICECONTACTINFORMATION")
                                                .WithMap(new[] { "InvoiceContactInformationID", "ShippingInvoiceContactInformationID" }),
                                            GetModifiableTab("InvoiceContactInformationID"),
                                        }
                      });
                return M;
            }
        }


        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Each audit name is appended only if absent, so the base order is kept and no
                // name appears twice. With the base array {InvoiceContactInformationID}, the
                // result is {InvoiceContactInformationID, Created, CreatedBy, Modified,
                // ModifiedBy}.
                var m = NewFormAdditionalDataFields;

                var list = m.ToList();
                if (!list.Contains("Created"))
                    list.Add("Created");
                if (!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");
                if (!list.Contains("Modified"))
                    list.Add("Modified");
                if (!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");

                m = list.ToArray();
                return m;
            }
        }


        public override string NewFormTitle
        {
            get
            {
                return "Add Invoice Contact Information";
            }
        }


        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The twelve fields follow the same order as the grid columns after the key. The
                // key itself and the audit columns stay out of the form.
                return new List<LayoutFieldConfiguration>
                           {
                               FieldConfiguration.Auto("FamilyID"),
FieldConfiguration.Auto("FirstName"),
FieldConfiguration.Auto("LastName"),
FieldConfiguration.Auto("PhoneNumber"),
FieldConfiguration.Auto("Email"),
FieldConfiguration.Auto("Company"),
FieldConfiguration.Auto("Address1"),
FieldConfiguration.Auto("Address2"),
FieldConfiguration.Auto("City"),
FieldConfiguration.Auto("Region"),
FieldConfiguration.Auto("PostalCode"),
FieldConfiguration.Auto("Country"),
                           };
            }
        }


        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the key travels with the add form's visible fields. The edit form's array
                // starts from this one and adds the audit columns.
                return new[] { "InvoiceContactInformationID" };
            }
        }
    }
}
