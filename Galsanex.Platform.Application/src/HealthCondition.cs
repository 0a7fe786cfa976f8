/*
 * Health conditions are stored as tw_HealthCondition rows, and each field's attributes set its
 * defaults, limits and form behaviour. Lookups open a fresh data context with a long timeout
 * through NewDataContext. App adds a search by title and a string-only Finder row shape for
 * imports, while Full adds one report-only flag. The pick list lists every condition, sorted by
 * title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A health condition (an allergy, asthma ...) that a person's health info can list.
    /// </summary>
    public partial class HealthCondition : GalsanexPlatformObject<HealthCondition, tw_HealthCondition>
    {
        #region Fields

        /// <summary>
        /// Each new record gets a fresh Guid key, which stays hidden and read-only in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Condition")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid HealthConditionID { get; set; }

        /// <summary>
        /// Title is required and limited to 100 characters. It starts empty, so a value must be
        /// typed before saving.
        /// </summary>
        [IsRequired]
        [StringLength(100)]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// Description has no length limit here and is edited as a multi-line text area.
        /// </summary>
        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Type is optional, unlike Title, and holds at most 50 characters.
        /// </summary>
        [StringLength(50)]
        [NiceName("Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Type { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on a new object, and users cannot
        /// edit either one.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// CreatedBy and ModifiedBy have no default here and stay null until something sets them.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        public HealthCondition() { }

        public HealthCondition(tw_HealthCondition obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // LINQ to SQL reads CommandTimeout in seconds, so 36000 lets each command run for up
            // to 10 hours.
            context.CommandTimeout = 36000;
            return context;
        }

        /// <summary>
        /// Each access builds a new context, so the caller owns it and must dispose it, as Get does
        /// with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new HealthCondition().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Always throws, so any caller that asks this type for a system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type HealthCondition does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            // The securable name is a fixed string, so renaming the class leaves it unchanged.
            get { return "HealthCondition"; }
        }

        public class App : GalsanexCrudApplicationLogic<HealthCondition, tw_HealthCondition, HealthCondition.Full, System.Guid, HealthCondition.App>
        {
            /// <summary>
            /// The first HealthCondition with this title, or null when none has it.
            /// </summary>
            public static HealthCondition.Full Get(string Title)
            {
                // FirstOrDefault runs the query inside the using block, so the context is still
                // open when it executes.
                using (PlatformDataContext context = NewDataContext)
                    return search_query(context, null).Where(x => x.Title == Title).FirstOrDefault();
            }

            /// <summary>
            /// One import row; the import maps spreadsheet columns onto these properties by name.
            /// </summary>
            public class Finder
            {
                /// <summary>
                /// Every field is a string, so cell text is kept as typed and nothing is parsed or
                /// checked here.
                /// </summary>
                public string PersonsExternalDbID { get; set; }
                public string ExternalDbID { get; set; }
                public string ExternalDbName { get; set; }
                public string HealthConditionTitle { get; set; }
                public string HealthConditionDescription { get; set; }
                public string HealthConditionType { get; set; }
                public string Severity { get; set; }
                public string Symptoms { get; set; }
                public string Treatment { get; set; }
                public string Notes { get; set; }
                public string ContactGuardian { get; set; }
                public string ContactPhysician { get; set; }
                public string Verified { get; set; }
                public string Active { get; set; }
            }
        }

        [XmlType("HealthConditionFull", Namespace = "https://www.vendor.example/schemas/HealthConditionFull")]
        public partial class Full : HealthCondition, IExtend<HealthCondition, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>Set on the report's parameters form: leave this condition out of the report.</summary>
            public bool ExcludeCondition { get; set; }
        }

        /// <summary>
        /// Picks a <see cref="HealthCondition"/> by its title.
        /// </summary>
        public class HealthConditionPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // The key argument is ignored, so the list always holds every record, sorted by
                // Title.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                var page = HealthCondition.App.Search(modifier);
                // A null or empty page yields a single "None to display" item whose value is null.
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // Each item shows the Title and carries the ID as its value, in Guid.ToString's
                // hyphenated 36-character form.
                return page.Select(item => new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.HealthConditionID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(HealthCondition); }
                // Assignments are ignored, so the operated type is always HealthCondition.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.HealthConditionView); }
            }
        }
    }
}
