/*
 * Stores the IP address a record was submitted from, keyed to that parent by ParentID and
 * ParentSystemClassID, with its fields described by attributes. The nested App class builds rows
 * with both parent fields set, saves them through Update and finds them by ParentID through
 * Search. Create is the usual entry point: it calls New(ParentID, ParentSystemClassID), fills in
 * the address and description, then saves. Composite holds the same instance as both Target and
 * Join, and UpdateComposite saves a copy of its properties rather than the composite itself.
 */
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using V = Galsanex.Common.Lib.Validation;
using System.Collections.Generic;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The IP address a record (an online inquiry, ...) was submitted from, kept against that
    /// record as its parent.
    /// </summary>
    [JoinTrait(typeof(tw_IPAddressTracking), typeof(IPAddressTrackingTrait))]
    public class IPAddressTracking : GalsanexPlatformObject<IPAddressTracking, tw_IPAddressTracking>
    {
        public IPAddressTracking() : base() { }
        public IPAddressTracking(tw_IPAddressTracking obj) : base(obj) { }

        #region Properties
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("IP Address Tracking")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid IPAddressTrackingID { get; set; }

        [IsRequired]
        [NiceName("IP Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string IPAddress { get; set; }

        /// <summary>
        /// GetByParentID filters on this value alone, so rows of different parent types that share
        /// a Guid would both match.
        /// </summary>
        [IsRequired]
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentID { get; set; }

        [IsRequired]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int ParentSystemClassID { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Description { get; set; }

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
        #endregion

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // DataContext.CommandTimeout is in seconds, so 36000 lets a command run for up to ten
            // hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read builds a throwaway IPAddressTracking just to reach GetDataContext, so every
        /// access returns a new context.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return (new IPAddressTracking().GetDataContext() as PlatformDataContext); } }

        public override int GetSystemClassId()
        {
            // Every call throws, so code that asks this type for its system class id fails rather
            // than receiving a value.
            throw new Exception("The type IPAddressTracking does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "IPAddressTracking";
            }
        }

        public class App : GalsanexCrudApplicationLogic<IPAddressTracking, tw_IPAddressTracking, Full, Guid, App>
        {
            /// <summary>
            /// Records that the parent record was submitted from IPAddress.
            /// </summary>
            public static V.ValidationResultCollection Create(string IPAddress, Guid ParentID, int ParentSystemClassID, string Description)
            {
                var obj = New(ParentID, ParentSystemClassID);
                obj.IPAddress = IPAddress;
                obj.Description = Description;
                // Update's result is returned as is, so a validation failure reaches the caller
                // and nothing else reports it.
                return Update(obj);
            }

            public static IPAddressTracking New(Guid ParentID, int ParentSystemClassID)
            {
                var obj = New();
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                return obj;
            }

            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                // A modifier passed in is changed in place: the ParentID filter is added to the
                // caller's object, so reusing one modifier across calls adds one more filter each
                // time.
                modifier = modifier ?? new QueryModifier();
                // The Guid is passed as a string along with its type name, "System.Guid", for the
                // filter to interpret.
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                return Search(modifier);
            }

            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var target = New(ParentID, ParentSystemClassID);
                // One instance is passed for both roles, so Target and Join refer to the same
                // object and a change through either shows in both.
                return new Composite(target, target);
            }

            public static V.ValidationResultCollection UpdateComposite(Composite obj)
            {
                // A fresh IPAddressTracking is saved instead of obj, so only the values
                // CopyProperties moves across are written.
                var target = new IPAddressTracking();
                Galsanex.Common.Lib.Extension.CopyProperties(target, obj);
                return Update(target);
            }
        }

        [System.Xml.Serialization.XmlType("IPAddressTrackingFull", Namespace = "https://www.schemas.example/schemas/IPAddressTrackingFull")]
        public class Full : IPAddressTracking, IExtend<IPAddressTracking, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("IP Address Tracking")]
            public string IPAddressTrackingTitle { get; set; }
        }

        /// <summary>
        /// The tracking row together with its parent link; both halves are the same row.
        /// </summary>
        [System.Xml.Serialization.XmlType("IPAddressTrackingComposite", Namespace = "https://www.schemas.example/schemas/IPAddressTrackingComposite")]
        public class Composite : Full, IComposite<IPAddressTracking, IPAddressTracking>
        {
            public Composite() { }

            public Composite(IPAddressTracking obj, IPAddressTracking join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                // Target and Join are assigned after Apply, so these references are set regardless
                // of what Apply copied.
                Target = obj;
                Join = join;
            }

            public IPAddressTracking Target { get; set; }
            public IPAddressTracking Join { get; set; }
        }
    }
}
