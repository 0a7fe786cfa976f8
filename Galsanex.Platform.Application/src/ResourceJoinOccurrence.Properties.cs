/*
 * Declares the stored columns of a link between a resource and an occurrence: its own key, the two
 * foreign keys and the audit stamps. The attributes drive shared framework behaviour such as
 * required checks, display names, sorting, pick lists and values filled in when a record is
 * created.
 */
using System;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class ResourceJoinOccurrence : GalsanexPlatformObject<ResourceJoinOccurrence, tw_ResourceJoinOccurrence>
    {
        #region Persistent Properties
        /// <summary>
        /// A new GUID is assigned on creation, and the field is hidden and disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewID)]
        [IsRequired]
        [NiceName("Resource Join Occurrence")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ResourceJoinOccurrenceID { get; set; }

        /// <summary>
        /// Picked from the resource pick list. The ForeignKey attribute ties this field to the
        /// resource's Title and to the ResourceTitle property, which Full declares to hold that
        /// title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Resource.ResourcePickList), Mode = PicklistMode.Enumeration)]
        [ForeignKey(typeof(Resource), "Title", "ResourceTitle", "Resource")]
        [IsRequired]
        [NiceName("Resource")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ResourceID { get; set; }

        /// <summary>
        /// Same arrangement as ResourceID, with the occurrence's Title exposed through
        /// Full.OccurrenceTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Occurrence.OccurrencePickList), Mode = PicklistMode.Enumeration)]
        [ForeignKey(typeof(Occurrence), "Title", "OccurrenceTitle", "Occurrence")]
        [IsRequired]
        [NiceName("Occurrence")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid OccurrenceID { get; set; }

        /// <summary>
        /// Stamped with the current time when a record is created, and disabled for editing.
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
        public Guid? CreatedBy {get; set;}

        /// <summary>
        /// Also stamped with the current time on creation.
        /// </summary>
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
        public Guid? ModifiedBy {get; set;}
        #endregion
    }
}
