/*
 * Maps one medication category row to an object holding a title, a description and audit fields,
 * and serves it through App, the generic CRUD logic keyed by System.Guid. App adds an exact-title
 * lookup and Finder, the text-only shape of one import row. Full adds an ExcludeCategory flag. The
 * pick list shows every category, sorted and labelled by title. Get opens its own context through
 * NewDataContext and disposes it before returning.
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
    /// A category of medication that a person's health info can list medications under.
    /// </summary>
    public partial class HealthMedicationCategory : GalsanexPlatformObject<HealthMedicationCategory, tw_HealthMedicationCategory>
    {
        #region Fields

        /// <summary>
        /// Primary key; the pick list uses its string form as the item value.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Medication Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid HealthMedicationCategoryID { get; set; }

        /// <summary>
        /// Required, and at most 100 characters; Get and the pick list both look categories up by
        /// this text.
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
        /// Has no length limit and is edited as a text area, unlike Title.
        /// </summary>
        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Nullable and not required, unlike Modified, so a stored row can lack a creation time.
        /// </summary>
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime? Created { get; set; }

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

        public HealthMedicationCategory() { }

        public HealthMedicationCategory(tw_HealthMedicationCategory obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // CommandTimeout counts seconds, so each command may run for up to 36000 s.
            context.CommandTimeout = 36000;
            return context;
        }

        /// <summary>
        /// Each read builds a throwaway instance and returns a new context, which the caller
        /// disposes, as Get does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new HealthMedicationCategory().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Every call throws, so no system class ID is available for this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type HealthMedicationCategory does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "HealthMedicationCategory"; }
        }

        public class App : GalsanexCrudApplicationLogic<HealthMedicationCategory, tw_HealthMedicationCategory, HealthMedicationCategory.Full, System.Guid, HealthMedicationCategory.App>
        {
            /// <summary>
            /// The first HealthMedicationCategory with this title, or null when none has it.
            /// </summary>
            public static HealthMedicationCategory.Full Get(string Title)
            {
                // FirstOrDefault runs the query while the context is still open, so the object is
                // loaded before disposal. When several categories share the title, the query's
                // order decides which one is returned.
                using (PlatformDataContext context = NewDataContext)
                    return search_query(context, null).Where(x => x.Title == Title).FirstOrDefault();
            }

            /// <summary>
            /// One import row; the import maps spreadsheet columns onto these properties by name.
            /// </summary>
            public class Finder
            {
                /// <summary>
                /// Every Finder field is a string, so values such as PrescribedDate, Verified or
                /// Refridgerate stay unparsed text in this class.
                /// </summary>
                public string PersonsExternalDbID { get; set; }
                public string ExternalDbID { get; set; }
                public string ExternalDbName { get; set; }
                public string HealthMedicationTitle { get; set; }
                public string HealthMedicationDescription { get; set; }
                public string MedicationName { get; set; }
                public string Type { get; set; }
                public string Form { get; set; }
                public string Frequency { get; set; }
                public string Instructions { get; set; }
                public string SideEffects { get; set; }
                public string Warnings { get; set; }
                public string Refridgerate { get; set; }
                public string PrescribedDate { get; set; }
                public string ExpirationDate { get; set; }
                public string Verified { get; set; }
                public string Active { get; set; }
            }
        }

        [XmlType("HealthMedicationCategoryFull", Namespace = "https://www.vendor.example/schemas/HealthMedicationCategoryFull")]
        public partial class Full : HealthMedicationCategory, IExtend<HealthMedicationCategory, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            /// <summary>
            /// A per-object flag on Full only; it has no DataField attribute, unlike the stored
            /// fields.
            /// </summary>
            public bool ExcludeCategory { get; set; }
        }

        /// <summary>
        /// Picks a <see cref="HealthMedicationCategory"/> by its title.
        /// </summary>
        public class HealthMedicationCategoryPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // Sorted by Title, so the list reads alphabetically by category name.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                var page = HealthMedicationCategory.App.Search(modifier);
                // A null or empty result gives one "None to display" item with a null value.
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // Each item shows the title and carries the category's GUID as a string.
                return page.Select(item => new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.HealthMedicationCategoryID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(HealthMedicationCategory); }
                // The setter ignores its value, so the type is always HealthMedicationCategory.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.HealthMedicationCategoryView); }
            }
        }
    }
}
