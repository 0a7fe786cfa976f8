/*
 * Maps one vaccination definition row to an object holding its title, description, date
 * requirements, required flag, dose count and audit fields. App is the generic CRUD logic keyed by
 * System.Guid; it adds an exact-title lookup and Finder, the text-only shape of one import row.
 * Full adds an exclude flag and three text fields about doses. The pick list shows every
 * vaccination, sorted and labelled by title. Get opens its own context through NewDataContext and
 * disposes it before returning.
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
    /// A vaccination that a person's health info can record, and which dates and how many doses it asks for.
    /// </summary>
    public class HealthVaccination : GalsanexPlatformObject<HealthVaccination, tw_HealthVaccination>
    {
        #region Fields

        /// <summary>
        /// Primary key; the pick list uses its string form as the item value.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Vaccination")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid HealthVaccinationID { get; set; }

        [IsRequired]
        [StringLength(100)]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Starts as false on a new record, like the other two flags below.
        /// </summary>
        [IsRequired]
        [NiceName("Require Vaccinated Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool RequireVaccinatedDate { get; set; }

        [IsRequired]
        [NiceName("Require Expiration Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool RequireExpirationDate { get; set; }

        /// <summary>
        /// The [IsRequired] attribute and this bool property share a name; C# resolves the
        /// attribute to its attribute class, so the two do not clash.
        /// </summary>
        [IsRequired]
        [NiceName("Is Required")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsRequired { get; set; }

        /// <summary>
        /// Starts at 1 on a new record; no range is enforced here, so zero or a negative count
        /// would pass this class.
        /// </summary>
        [IsRequired]
        [NiceName("Required Doses")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(1)]
        public int RequiredDoses { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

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

        public HealthVaccination() { }

        public HealthVaccination(tw_HealthVaccination obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // CommandTimeout counts seconds, so each command may run for up to 36000 s.
            context.CommandTimeout = 36000;
            return context;
        }

        protected static PlatformDataContext NewDataContext
        {
            // Each read builds a throwaway instance and returns a new context, which the caller
            // disposes, as Get does.
            get { return new HealthVaccination().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Every call throws, so no system class ID is available for this type.
            throw new Exception("The type HealthVaccination does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "HealthVaccination"; }
        }

        public class App : GalsanexCrudApplicationLogic<HealthVaccination, tw_HealthVaccination, HealthVaccination.Full, System.Guid, HealthVaccination.App>
        {
            /// <summary>
            /// The first HealthVaccination with this title, or null when none has it.
            /// </summary>
            public static HealthVaccination.Full Get(string Title)
            {
                // FirstOrDefault runs the query before the using block disposes the context; when
                // several vaccinations share the title, the query's order decides which one comes
                // back.
                using (PlatformDataContext context = NewDataContext)
                    return search_query(context, null).Where(x => x.Title == Title).FirstOrDefault();
            }

            /// <summary>
            /// One import row; the import maps spreadsheet columns onto these properties by name.
            /// </summary>
            public class Finder
            {
                public string PersonsExternalDbID { get; set; }
                public string ExternalDbID { get; set; }
                public string ExternalDbName { get; set; }
                public string HealthVaccinationTitle { get; set; }
                public string HealthVaccinationDescription { get; set; }
                /// <summary>
                /// Stays text, like every Finder field; the two Require flags and the dates are not
                /// parsed into bool or DateTime here.
                /// </summary>
                public string HealthVaccinationRequireVaccinatedDate { get; set; }
                public string HealthVaccinationRequireExpirationDate { get; set; }
                /// <summary>
                /// Dose is a string, so a value such as "2" has to be parsed before it can be
                /// compared with RequiredDoses.
                /// </summary>
                public string Dose { get; set; }
                public string VaccinatedDate { get; set; }
                public string ExpirationDate { get; set; }
                public string ExemptionType { get; set; }
                public string ExemptionDate { get; set; }
                public string Verified { get; set; }
            }
        }

        [XmlType("HealthVaccinationFull", Namespace = "https://www.vendor.example/schemas/HealthVaccinationFull")]
        public class Full : HealthVaccination, IExtend<HealthVaccination, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            /// <summary>
            /// Lives on Full only, with no DataField attribute, unlike the stored fields above.
            /// </summary>
            public bool ExcludeVaccination { get; set; }
            /// <summary>
            /// All three dose fields are strings on Full, so they hold display text, not numbers or
            /// dates.
            /// </summary>
            public string DoseCompletionStatus { get; set; }
            public string DosesVerified { get; set; }
            public string LatestDoseExpirationBefore { get; set; }
        }

        /// <summary>
        /// Picks a <see cref="HealthVaccination"/> by its title.
        /// </summary>
        public class HealthVaccinationPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // Sorted by Title, so the list reads alphabetically by vaccination name.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                var page = HealthVaccination.App.Search(modifier);
                // A null or empty result gives one "None to display" item with a null value.
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // Each item shows the title and carries the vaccination's GUID as a string.
                return page.Select(item => new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.HealthVaccinationID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(HealthVaccination); }
                // The setter ignores its value, so the type is always HealthVaccination.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.HealthVaccinationView); }
            }
        }
    }
}
