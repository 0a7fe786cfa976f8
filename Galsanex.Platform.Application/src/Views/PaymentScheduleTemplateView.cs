/*
 * Provides an admin create, read, update and delete view for payment schedule templates, where the
 * schedule settings are edited as separate form fields but stored as one TemplateJSON string next
 * to a Title. Save reads the posted parameters, packs them into JSON through
 * PaymentScheduleTemplate.App.ConvertToJSON and updates the record by its key. Edit loads the
 * record and deserializes TemplateJSON back into an App.Fields object, taking Title and the ID
 * from the record itself. NewForm builds the layout, with two rows tied by data awareness to
 * PledgeScheduleType, and EditForm reuses that layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using System.Web.Script.Serialization;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments (entity, Full, App, table type, Guid key) are repeated in the static
    /// logic calls in Save and Edit, so a change to one set must be made in both places.
    /// </summary>
    public class PaymentScheduleTemplateView : CrudViewBaseSimple<PaymentScheduleTemplate, PaymentScheduleTemplate.Full, PaymentScheduleTemplate.App, Galsanex.Platform.Application.Data.tw_PaymentScheduleTemplate, Guid>
    {
        /// <summary>
        /// NewForm compares this value against "Periodic" and "DaysOfMonth" to link each schedule
        /// row to a schedule type.
        /// </summary>
        [DataField]
        [NiceName("Payment Schedule Type")]
        [PledgeScheduleTypePickList]
        public String PledgeScheduleType { get; set; }
        /// <summary>
        /// The getter returns 1 and the setter keeps nothing. The matching NumberField accepts only
        /// whole numbers of at least 1.
        /// </summary>
        [DataField]
        [IsRequired]
        public Int32 PledgeEveryCount
        {
            get { return 1; }
            set {  }
        }
        /// <summary>
        /// Get-only and fixed at "MONTH"; the CalendarIntervals attribute supplies the picklist
        /// used by the Periodic row.
        /// </summary>
        [DataField]
        [CalendarIntervals]
        [IsRequired]
        public String PledgeEveryInterval { get { return "MONTH"; } }
        /// <summary>
        /// Like PledgeEveryCount, this reads as 1 and discards assignments. Both schedule rows bind
        /// a NumberField to it.
        /// </summary>
        [DataField]
        [IsRequired]
        public Int32 PledgeForCount
        {
            get { return 1; }
            set { }
        }
        /// <summary>
        /// Fixed at "YEAR" and shared by both rows as the "for" interval.
        /// </summary>
        [DataField]
        [IsRequired]
        [CalendarIntervals]
        public String PledgeForInterval { get { return "YEAR"; } }

        /// <summary>
        /// A free-text list such as "1,15". Nothing here parses it; it travels in the parameters
        /// passed to ConvertToJSON.
        /// </summary>
        [DataField]
        [NiceName("Days of Month (1,15 for example)")]
        public String DaysOfMonth { get; set; }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    var pdict = new Galsanex.Common.Lib.ParameterDictionary();
                    // The key is read as a nullable Guid, so a missing key gives null and raises
                    // the exception below. Save only ever calls Update, so it never creates a
                    // record.
                    var pimarykeyvalue = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                    if (pimarykeyvalue == null)
                        throw new Exception("Please provide a PrimaryKeyID to Save!");
                    pdict.Add("PrimaryKeyID", pimarykeyvalue);
                    pdict.Add("Title", p.GetValueOr<String>("Title", null));
                    // ConvertToJSON receives the whole parameter set. Its output must deserialize
                    // into App.Fields, or Edit will fail to read the template back.
                    pdict.Add("TemplateJSON", PaymentScheduleTemplate.App.ConvertToJSON(p));

                    // Only these three entries are passed to Update, so the schedule settings are
                    // persisted solely through TemplateJSON.
                    var rtrn = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<
                        PaymentScheduleTemplate,
                        Galsanex.Platform.Application.Data.tw_PaymentScheduleTemplate,
                        PaymentScheduleTemplate.Full,
                        Guid,
                        PaymentScheduleTemplate.App>.Update(pimarykeyvalue.Value, pdict);
                    return rtrn;
                });
            }
        }
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // Returns a one-item list when the record exists and null when Get finds nothing.
                return MethodConfiguration.LambdaMethod(p =>
                {
                    var pimarykeyvalue = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                    if (pimarykeyvalue == null)
                        throw new Exception("Please provide a PrimaryKeyID to Edit!");
                    var apiget = GalsanexCrudApplicationLogic<
                        PaymentScheduleTemplate,
                        Galsanex.Platform.Application.Data.tw_PaymentScheduleTemplate,
                        PaymentScheduleTemplate.Full,
                        Guid,
                        PaymentScheduleTemplate.App>.Get(pimarykeyvalue.Value);
                   
                    if (apiget != null)
                    {
                        var serializer = new JavaScriptSerializer();
                        // Title and PaymentScheduleTemplateID are then set from the record's
                        // columns, replacing any same-named values taken from the JSON.
                        var r = serializer.Deserialize<PaymentScheduleTemplate.App.Fields>(apiget.TemplateJSON);
                        r.Title = apiget.Title;
                        r.PaymentScheduleTemplateID = apiget.PaymentScheduleTemplateID;
                        return new List<PaymentScheduleTemplate.App.Fields>() { r };
                    } 
                    else
                        return null;
                });
            }
        }
        /// <summary>
        /// Starts from the base edit form for its other settings but replaces its data fields and
        /// items with those from NewForm. NewForm is rebuilt on each access, so both forms share
        /// one layout definition.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var rtrn = base.EditForm;
                var nf = NewForm;
                rtrn.DataFields = nf.DataFields;
                rtrn.Items = nf.Items;
                return rtrn;
            }
        }
        public override LayoutConfiguration NewForm
        {
            get
            {
                var newform = base.NewForm;
                // Registers the non-column properties as data fields so the form carries them even
                // though the table has no such columns.
                newform.DataFields.AddTo("PledgeScheduleType")
                        .AddTo("PledgeEveryCount")
                        .AddTo("PledgeEveryInterval")
                        .AddTo("PledgeForCount")
                        .AddTo("PledgeForInterval")
                        .AddTo("DaysOfMonth");
                // Assigning a new list drops any items from base.NewForm, leaving Title followed
                // by the schedule fieldset.
                newform.Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("Title") };
                // The fieldset has a label width of 200 and contains two rows. The first, linked
                // to "Periodic", reads "every count interval for count interval". The second,
                // linked to "DaysOfMonth", shows DaysOfMonth followed by the same "for" count and
                // interval. Both rows bind PledgeForCount and PledgeForInterval, and each field is
                // paired with an integer.
                newform.Items.Add(ContainerConfiguration.Fieldset("Payment Schedule", new FieldSetConfiguration{LabelWidth=200, Items = new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.Auto("PledgeScheduleType"),
                    new Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){ { FieldConfiguration.TemplateField("<div class=\"x-form-item-label}}Donate every</div>"), 5},
                        { FieldConfiguration.NumberField("PledgeEveryCount", "", new NumberFieldConfiguration{AllowDecimals=false, AllowNegatives=false, MinValue = Decimal.One}), 5},
                        {FieldConfiguration.Picklist("PledgeEveryInterval", ""), 10},
                        {FieldConfiguration.TemplateField("&nbsp;&nbsp;for "),3},
                        {FieldConfiguration.NumberField("PledgeForCount","", new NumberFieldConfiguration{AllowNegatives=false, AllowDecimals=false, MinValue = Decimal.One}),5},
                        {FieldConfiguration.Picklist("PledgeForInterval", ""),10}
                    }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PledgeScheduleType", Type = DataAwareChangeTypeEnum.Equals, Value = "Periodic" })
                ,
                    new Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){ { FieldConfiguration.TemplateField("<div class=\"x-form-item-label}}Donate every Month on days of month:</div>"), 4},
                    { FieldConfiguration.Auto("DaysOfMonth"), 5},
                    { FieldConfiguration.TemplateField("&nbsp;&nbsp;for "),3},
                        { FieldConfiguration.NumberField("PledgeForCount", "", new NumberFieldConfiguration{ AllowNegatives=false, AllowDecimals=false, MinValue = Decimal.One }), 5},
                        { FieldConfiguration.Picklist("PledgeForInterval",""), 4}
                    }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PledgeScheduleType", Type = DataAwareChangeTypeEnum.Equals, Value = "DaysOfMonth" })
                }}));
                return newform;
            }
        }

        /// <summary>
        /// Gets a new Guid when a record is created. It is hidden and disabled, so users never type
        /// it.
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
        public virtual Guid PaymentScheduleTemplateID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String Title { get; set; }

        /// <summary>
        /// Holds the serialized schedule written by Save and parsed by Edit, shown as a text area.
        /// </summary>
        [IsRequired]
        [NiceName("TemplateJSON")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual String TemplateJSON { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time when a record is created; Modified
        /// also shows date and time.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Title is added at 240, the key at 0 and TemplateJSON at 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("PaymentScheduleTemplateID", 0);
                columns.Add("TemplateJSON", 120);
                return columns;
            }
        }
        public override String GridLabelText
        {
            get { return "Payment Schedule Templates"; }
        }
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }
        public override String EditFormTitle
        {
            get { return "Edit Payment Schedule Template: {{Title}}"; }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems wins when it is not null; otherwise the adjusted
                // NewFormFields are used. Then a modifiable fieldset for the key is appended.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(GetModifiableFieldset("PaymentScheduleTemplateID"));
                return fields;
            }
        }
        public override String[] EditFormAdditionalDataFields
        {
            get
            {
                // Each audit field is appended only if it is absent, so repeated names from
                // NewFormAdditionalDataFields are not added twice.
                var fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                return fields.ToArray();
            }
        }
        public override String NewFormTitle
        {
            get { return "Add Payment Schedule Template"; }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // These are the plain Title and raw TemplateJSON fields. They are separate from
                // the schedule layout built in NewForm.
                return new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("Title"), FieldConfiguration.Auto("TemplateJSON") };
            }
        }
        public override String[] NewFormAdditionalDataFields
        {
            // Carries the generated key as a data field even though it has no visible form field.
            get { return new String[] { "PaymentScheduleTemplateID" }; }
        }
    }
}
