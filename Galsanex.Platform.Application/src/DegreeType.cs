/*
 * Defines the stored degree-type record, whose attributes set its validation, the defaults for new
 * records, sorting, search and display. Data access goes through a PlatformDataContext built from
 * the record's connection string. The nested App class supplies CRUD operations through its
 * generic base, and Full is the XML-serializable extended form that can be filled from another
 * object or an argument array. The pick list searches all degree types sorted by title and turns
 * each one into a title and ID item.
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
    /// A kind of degree (diploma, certificate ...) a graduation program awards.
    /// </summary>
    [HasDefaultTrait]
    public class DegreeType : GalsanexPlatformObject<DegreeType, tw_DegreeType>
    {
        #region Fields

        /// <summary>
        /// Each new record gets a fresh Guid key from its NewValue attribute.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Degree Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid DegreeTypeID { get; set; }

        [IsRequired]
        [StringLength(100)]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Default { get; set; }

        /// <summary>
        /// Created and Modified both start at the current time on a new record. CreatedBy and
        /// ModifiedBy have no NewValue attribute, so they start null.
        /// </summary>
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

        public DegreeType() { }

        public DegreeType(tw_DegreeType obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // LINQ to SQL counts this in seconds, so 36000 allows ten hours per command.
            context.CommandTimeout = 36000;
            return context;
        }

        protected static PlatformDataContext NewDataContext
        {
            // A throwaway instance is built only to reach its connection string. Each read returns
            // a new context, which the caller must dispose.
            get { return new DegreeType().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type DegreeType does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "DegreeType"; }
        }

        public class App : GalsanexCrudApplicationLogic<DegreeType, tw_DegreeType, DegreeType.Full, System.Guid, DegreeType.App>
        {
        }

        [XmlType("DegreeTypeFull", Namespace = "https://www.vendor.example/schemas/DegreeTypeFull")]
        public class Full : DegreeType, IExtend<DegreeType, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Both argument constructors fill the new instance through ApplicationCommon.Apply
            /// after the base constructor has run.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
        }

        /// <summary>
        /// Picks a <see cref="DegreeType"/> by its title.
        /// </summary>
        public class DegreeTypePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // With a null modifier passed in, the search is sorted by Title.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                var page = DegreeType.App.Search(modifier);
                // With no results, a single "None to display" item with a null value is returned,
                // so the list is never empty.
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // Each item's value is the ID as a string, and a null Title becomes an empty
                // label.
                return page.Select(item => new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.DegreeTypeID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(DegreeType); }
                // Assignments are ignored, so the type is always DegreeType.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.DegreeTypeView); }
            }
        }
    }
}
