/*
 * Defines the admin CRUD view for system messages, keyed by a Guid. Each property's attributes set
 * its label, sorting, search, length, default value on new and editability. The grid lists title,
 * type, dates and message, sorted by title. The new form edits five content fields and carries the
 * id as extra data. The edit form reuses the new-form fields, adds a tab with the message's users
 * and a modifiable tab, and also carries the four audit fields.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;
    using Common.Lib;
    using Common.Lib.Application;
    using static Common.Lib.Application.NewValue;
    using Common.Lib.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SystemMessageView : CrudViewBaseSimple<SystemMessage, SystemMessage.Full, SystemMessage.App, Data.tw_SystemMessage, Guid>
    {
        /// <summary>
        /// Primary key, hidden and disabled; SpecialValue.Guid gives it its value on new.
        /// </summary>
        [IsRequired]
        [NiceName("System Message")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PrimaryKey]
        [Hidden]
        [NewValue(SpecialValue.Guid)]
        [Disabled]
        public virtual Guid SystemMessageID { get; set; }

        /// <summary>
        /// Required text of up to 100 characters; its choices come from the
        /// SystemMessagesTypesPickList attribute.
        /// </summary>
        [IsRequired]
        [NiceName("Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [SystemMessagesTypesPickList]
        public virtual string Type { get; set; }

        /// <summary>
        /// Shown as a short date; SpecialValue.DateTime gives it its value on new.
        /// </summary>
        [IsRequired]
        [NiceName("Scheduled Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
        [NewValue(SpecialValue.DateTime)]
        [ManagedDateTime]
        public virtual DateTime ScheduledDate { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [IsRequired]
        [NiceName("Message")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Message { get; set; }

        /// <summary>
        /// Optional date held as a string of up to 50 characters; ManagedDate marks it as a date
        /// field, unlike the DateTime ScheduledDate.
        /// </summary>
        [NiceName("Expiration Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public virtual string ExpirationDate { get; set; }

        /// <summary>
        /// Audit fields Created, CreatedBy, Modified and ModifiedBy are disabled and absent from
        /// NewFormFields; they reach the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(SpecialValue.DateTime)]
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
        [NewValue(SpecialValue.DateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Columns appear in the order they are added, each with a width; Title comes first at 240.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var defaultColumns = new FastColumnList();

                defaultColumns.Add("Title", 240);
                // The key column is kept in the list but given a width of 0.
                defaultColumns.Add("SystemMessageID", 0);
                defaultColumns.Add("Type", 120);
                defaultColumns.Add("ScheduledDate", 120);
                defaultColumns.Add("Message", 120);
                defaultColumns.Add("ExpirationDate", 120);

                return defaultColumns;
            }
        }
      
        public override string GridLabelText => "System Messages";

        /// <summary>
        /// Rows start sorted by Title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };

        /// <summary>
        /// {{Title}} is a marker for the record's Title field.
        /// </summary>
        public override string EditFormTitle => "Edit System Message: {{Title}}";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is not null; otherwise it passes NewFormFields
                // through AdjustNewFormItems.
                var defaultFields =  OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // Appends a tab of width Anchor95 and height 400 that holds the
                // SystemMessageUserView subview, opened with the "FORSYSTEMMESSAGE" command, and
                // the modifiable tab keyed on SystemMessageID.
                defaultFields.Add( new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400)
                                                          , Items = new List<LayoutFieldConfiguration>{
                                                            SubviewConfiguration.SimpleAsFit("System Message Users", typeof(SystemMessageUserView), "FORSYSTEMMESSAGE")
                                                            , GetModifiableTab(nameof(SystemMessageID))}});                                

                return defaultFields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form extras, which today are only SystemMessageID.
                var baseValues = NewFormAdditionalDataFields;

                var templist = baseValues.ToList();

                // Each Contains check stops a name from being added twice if the base list already
                // has it; today the result is SystemMessageID, Created, CreatedBy, Modified,
                // ModifiedBy.
                if (!templist.Contains(nameof(Created)))
                    templist.Add(nameof(Created));

                if (!templist.Contains(nameof(CreatedBy)))
                    templist.Add(nameof(CreatedBy));

                if (!templist.Contains(nameof(Modified)))
                    templist.Add(nameof(Modified));

                if (!templist.Contains(nameof(ModifiedBy)))
                    templist.Add(nameof(ModifiedBy));


                baseValues = templist.ToArray();

                return baseValues;
            }
        }

        public override string NewFormTitle => "Add System Message";

        /// <summary>
        /// Built afresh on each read, so adding to the list returned here does not change later
        /// reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
           FieldConfiguration.Auto(nameof(Type))
            , FieldConfiguration.Auto(nameof(ScheduledDate))
            , FieldConfiguration.Auto(nameof(Title))
            , FieldConfiguration.Auto(nameof(Message))
            , FieldConfiguration.Auto(nameof(ExpirationDate))
        };
        
       
        /// <summary>
        /// The id is not a visible field, so it is sent as extra form data to keep the record's
        /// key.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[]
        {
            nameof(SystemMessageID)
        };
    }
}
