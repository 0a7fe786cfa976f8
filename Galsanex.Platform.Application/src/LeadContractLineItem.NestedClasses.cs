/*
 * Defines nested support types for LeadContractLineItem. Full extends the item with display, form
 * and per-family invoice fields, and Composite pairs two LeadContractLineItem halves behind one
 * Full-shaped object. Both fill their properties from source objects through
 * ApplicationCommon.Apply. The pick list searches line items and offers each one's title with its
 * key as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class LeadContractLineItem
    {
        public class SystemFilters
        {
        }

        /// <summary>
        /// Composite is a special type of support object that spans two different types of
        /// underlying data, but represents one overall object.  Converting between objects
        /// is done via the Copy Constructors or through reflection using the IComposite interface.
        /// </summary>
        [XmlType("LeadContractLineItemComposite", Namespace = "https://schemas.school.example/schemas/LeadContractLineItemComposite")]
        public class Composite : Full, IComposite<LeadContractLineItem, LeadContractLineItem>
        {
            public Composite() { }

            /// <summary>
            /// Applies both table rows onto the composite's fields, then wraps each row in its own
            /// LeadContractLineItem as Target and Join.
            /// </summary>
            public Composite(tw_LeadContractLineItem obj, tw_LeadContractLineItem join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = new LeadContractLineItem(obj);
                Join = new LeadContractLineItem(join);
            }

            /// <summary>
            /// Keeps the given objects themselves as Target and Join, so later changes to those
            /// objects show through these properties.
            /// </summary>
            public Composite(LeadContractLineItem obj, LeadContractLineItem join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = obj;
                Join = join;
            }

            public LeadContractLineItem Target { get; set; }
            public LeadContractLineItem Join { get; set; }

            /// <summary>
            /// Hides Full.ParentSystemClassTitle: code typed as Composite, such as the projection
            /// in search_query_composite, sets this property, while code typed as Full reads the
            /// hidden one.
            /// </summary>
            public new string ParentSystemClassTitle { get; set; }
        }

        [XmlType("LeadContractLineItemFull", Namespace = "https://schemas.school.example/schemas/LeadContractLineItemFull")]
        public partial class Full : LeadContractLineItem, IExtend<LeadContractLineItem, Full>
        {
            public Full() { }
            /// <summary>
            /// Fills a Full from one source object, such as the result of New; the next constructor
            /// takes several sources.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            #region Extension Parameters
            /// <summary>
            /// Gets or sets the value for ParentSystemClassTitle
            /// </summary>
            public string ParentSystemClassTitle { get; set; }

            #endregion

            #region Display Fields
            /// <summary>
            /// Get/Set a value for ParentTitle
            /// </summary>
            [DataField, NiceName("Parent")]
            public string ParentTitle { get; set; }
            

            /// <summary>
            /// Get/Set a value indicating whether or not the exclude from tuition subtotal checkbox should be shown in the LeadMapping UI
            /// </summary>
            public Boolean ShowExcludeFromTuitionSubtotal { get; set; }

            /// <summary>
            /// Simply for display, not saved
            /// </summary>
            public Guid? LeadEnrollmentConfigurationID { get; set; }


            /// <summary>
            /// The amount field the user chose, "Dollar Amount" or "Percentage"; App.Update uses it
            /// to null the other field's change.
            /// </summary>
            public string DollarAmountOrPercentageChoice { get; set; }
            public string LineItemTypeTitle { get; set; }
            public string LineItemTypeFullTitle { get; set; }
            public string AmountDisplay { get; set; }
            public decimal Total { get; set; }

            public List<Program.Full> Programs { get; set; }


            /// <summary>
            /// Lead lists for the bulk-add form; GetFullForBulkAdd fills WillBeAddedTo.
            /// </summary>
            public List<Lead.Full> WillBeAddedTo { get; set; }
            public List<Lead.Full> WontBeAddedTo { get; set; }

            public string AccountingItemTitle { get; set; }
            public string AccountingClassTitle { get; set; }
            /// <summary>
            /// Hides the base ExcludeFromTuitionSubtotal, so assignments through a Full-typed
            /// reference set this property rather than the base one.
            /// </summary>
            public new bool ExcludeFromTuitionSubtotal { get; set; }
            public bool IsComplete { get; set; }


            //used to see status of invoices already posted for account receivable
            public Guid? FamilyID { get; set; }
            public Guid? SuperTermID { get; set; }

            public bool PerFamilyPaid { get; set; }
            public decimal PerFamilyAmountInvoiced { get; set; }

            /// <summary>
            /// Set by App.GetForFamilyAndSuperTerm to the invoice of the item's contract.
            /// </summary>
            public Guid? PerFamilyInvoiceID { get; set; }

            public bool ContractHasInvoice { get; set; }
            public bool ContractIsOfficial { get; set; }
            public bool ContractHasInvoiceOrIsOfficial { get; set; }
            #endregion

            [DoNotEncode]
            public string NoEntryMessage { get; set; }
        }

        public class LeadContractLineItemPickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// Lists line items sorted by Title, each as its title plus its key string. A
            /// ParameterDictionary key holding a non-null LeadContractLineItemID narrows the search
            /// to that value, and any other key searches unfiltered. No results give a single "None
            /// to display" entry instead of an empty list.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> table = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<Full> data = null;

                bool DoPagedResultRequest = true;

                ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();

                if (key is ParameterDictionary && ((ParameterDictionary)key).ContainsKey("LeadContractLineItemID"))
                {
                    object optional_value = ((ParameterDictionary)key)["LeadContractLineItemID"];
                    if (optional_value != null) modifier.AddSearch("LeadContractLineItemID", System.Convert.ToString(optional_value));
                }
                                                
                if (DoPagedResultRequest)
                    data = LeadContractLineItem.App.Search(modifier);

                if (data == null || data.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }

                foreach (Full itm in data)
                    table.Add(new PickListItem(Convert.ToString(itm.Title), Convert.ToString(itm.LeadContractLineItemID)));

                return table;
            }
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(LeadContractLineItem);
                }
                // The setter ignores its value, so OperatingOnType always reads as
                // LeadContractLineItem.
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(LeadContractLineItemView);
                }
            }
        }

    }

}
