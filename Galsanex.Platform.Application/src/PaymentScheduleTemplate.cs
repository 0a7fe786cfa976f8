/*
 * Defines the payment schedule template record, stored through the tw_PaymentScheduleTemplate data
 * type, with attributes that set each field's display name, defaults and editing rules. The nested
 * App class provides CRUD logic and turns a parameter dictionary into a JSON schedule string for
 * one of two schedule types. Full is the type that searches return and that the pick list
 * enumerates. The pick list runs App.Search sorted by Title, optionally filtered to one ID, and
 * returns Title/ID pairs, or a single placeholder item when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Web.Security;
using System.Xml.Serialization;
using System.Transactions;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class PaymentScheduleTemplate : GalsanexPlatformObject<PaymentScheduleTemplate, tw_PaymentScheduleTemplate>
    {

        /// <summary>
        /// Primary key, set to a fresh Guid on new records; Hidden and Disabled keep it out of the
        /// editable form.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Payment Schedule Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid PaymentScheduleTemplateID
        {
            get;
            set;
        }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Marked required, yet a new record starts as an empty string; it is edited as a text area
        /// and is searchable.
        /// </summary>
        [IsRequired]
        [NiceName("TemplateJSON")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string TemplateJSON
        {
            get;
            set;
        }

        /// <summary>
        /// Set to the current time when a record is created; Disabled keeps it read-only in forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created
        {
            get;
            set;
        }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy
        {
            get;
            set;
        }

        /// <summary>
        /// Also defaults to now on creation and is shown as date plus 12-hour time.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime12Hour)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified
        {
            get;
            set;
        }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy
        {
            get;
            set;
        }

        #region Constructors

        public PaymentScheduleTemplate()
        {
        }

        public PaymentScheduleTemplate(tw_PaymentScheduleTemplate obj)
            : base(obj)
        {
        }

        #endregion

        #region DataContext

        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so commands on this context may run up to ten hours
            // before timing out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach the instance GetDataContext and its connection
        /// string; each read creates a new context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new PaymentScheduleTemplate().GetDataContext() as PlatformDataContext; }
        }

        #endregion

        #region GetSystemClassId Override

        public override int GetSystemClassId()
        {
            // Throws on every call, so this type returns no system class id.
            throw new Exception("The type PaymentScheduleTemplate does not have its SystemClassId set!");
        }

        #endregion

        #region Securable Properties

        public override string SecurableName
        {
            get
            {
                // The name under which this type's permissions are looked up; it equals the class
                // name.
                return "PaymentScheduleTemplate";
            }
        }

        #endregion

        #region Application Logic Class

        public class App : GalsanexCrudApplicationLogic<PaymentScheduleTemplate, tw_PaymentScheduleTemplate, PaymentScheduleTemplate.Full, Guid, PaymentScheduleTemplate.App>
        {
            /// <summary>
            /// Chooses the JSON shape from PledgeScheduleType. For example, Periodic with
            /// PledgeEveryCount 1, PledgeEveryInterval "Month" and PledgeForCount 12 yields an
            /// object with the four pledge fields plus the type. DaysOfMonth swaps the two "every"
            /// fields for the DaysOfMonth string.
            /// </summary>
            public static string ConvertToJSON(ParameterDictionary dict)
            {
                var ptype = dict.GetValueOr<string>("PledgeScheduleType");
                switch (ptype)
                {
                    case "Periodic":
                        return SimpleJSON.Serialize(new
                        {
                            PledgeEveryCount = dict.GetValueOr<int?>("PledgeEveryCount"),
                            PledgeEveryInterval = dict.GetValueOr<string>("PledgeEveryInterval"),
                            PledgeForCount = dict.GetValueOr<int?>("PledgeForCount"),
                            PledgeForInterval = dict.GetValueOr<string>("PledgeForInterval"),
                            PledgeScheduleType = ptype
                        });

                    case "DaysOfMonth":
                        return SimpleJSON.Serialize(new
                        {
                            DaysOfMonth = dict.GetValueOr<string>("DaysOfMonth"),
                            PledgeForCount = dict.GetValueOr<int?>("PledgeForCount"),
                            PledgeForInterval = dict.GetValueOr<string>("PledgeForInterval"),
                            PledgeScheduleType = ptype
                        });

                    default:
                        // Reached for any other value, including a missing type; a null type
                        // concatenates as empty text, so the message ends in "()".
                        throw new Exception("Unknown PledgeScheduleType in ConvertToJSON! (" + ptype + ")");
                }
            }

            public App()
            {
            }

            /// <summary>
            /// Mirrors the dictionary keys read by ConvertToJSON, plus the ID and Title.
            /// </summary>
            public class Fields
            {
                public Guid PaymentScheduleTemplateID
                {
                    get;
                    set;
                }

                public string Title
                {
                    get;
                    set;
                }

                public string PledgeScheduleType
                {
                    get;
                    set;
                }

                public int? PledgeEveryCount
                {
                    get;
                    set;
                }

                public string PledgeEveryInterval
                {
                    get;
                    set;
                }

                public int? PledgeForCount
                {
                    get;
                    set;
                }

                public string PledgeForInterval
                {
                    get;
                    set;
                }

                public string DaysOfMonth
                {
                    get;
                    set;
                }
            }
        }

        #endregion

        #region Pick List

        /// <summary>
        /// Fixes the XML type name and namespace that serialized Full instances carry.
        /// </summary>
        [XmlType("PaymentScheduleTemplateFull", Namespace = "https://schemas.example/schemas/PaymentScheduleTemplateFull")]
        public class Full : PaymentScheduleTemplate, IExtend<PaymentScheduleTemplate, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Passes this instance and the source object to ApplicationCommon.Apply to fill its
            /// properties.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            /// <summary>
            /// Same as the single-object constructor, but hands over an argument array.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }

        public class PaymentScheduleTemplatePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                // Passing null makes a new modifier whose default sort is Title.
                QueryModifier q = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> data = null;
                bool executeSearch = true;

                // A key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary, so no filter is applied and every template is listed.
                var dict = key as ParameterDictionary ?? new ParameterDictionary();

                if (dict != null && dict.ContainsKey("PaymentScheduleTemplateID"))
                {
                    var PaymentScheduleTemplateIDValue = dict["PaymentScheduleTemplateID"];
                    // A null ID value is skipped; any other value filters the search by its string
                    // form.
                    if (PaymentScheduleTemplateIDValue != null)
                        q.AddSearch("PaymentScheduleTemplateID", PaymentScheduleTemplateIDValue.ToString());
                }

                if (executeSearch)
                    data = App.Search(q);

                // Even with no matches the caller gets one item, "None to display", whose value is
                // null, so the list is never empty.
                if (data == null || data.TotalRecords == 0)
                {
                    List<PickListItem> none = new List<PickListItem>();
                    none.Add(new PickListItem("None to display", null));
                    return none;
                }
                else
                {
                    foreach (PaymentScheduleTemplate.Full w in data)
                        items.Add(new PickListItem(Convert.ToString(w.Title), Convert.ToString(w.PaymentScheduleTemplateID)));
                    return items;
                }
            }

            /// <summary>
            /// The setter discards assignments, so the operating type is always
            /// PaymentScheduleTemplate.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(PaymentScheduleTemplate); } set { } }
            public override Type FinderType { get { return typeof(Views.PaymentScheduleTemplateView); } }

            public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
            {
                // Changes the passed configuration in place and returns the same object, limiting
                // selection to one template.
                config.Mode = PicklistMode.SingleSelect;
                return config;
            }
        }

        #endregion

        #region System Filters

        public class SystemFilters
        {
        }

        #endregion
    }
}
