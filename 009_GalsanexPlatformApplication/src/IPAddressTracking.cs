using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The address a request came from, recorded against the object it made (ParentID of the
    /// class ParentSystemClassID), e.g. an online inquiry.
    /// </summary>
    [JoinTrait(typeof(tw_IPAddressTracking), typeof(IPAddressTrackingTrait))]
    public partial class IPAddressTracking : GalsanexPlatformObject<IPAddressTracking, tw_IPAddressTracking>
    {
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
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string IPAddress { get; set; }

        [IsRequired]
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentID { get; set; }

        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.HiddenFilterable)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int ParentSystemClassID { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(200)]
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

        public IPAddressTracking() { }

        public IPAddressTracking(tw_IPAddressTracking obj) : base(obj) { }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            get { return new IPAddressTracking().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>Read from the system class list.</summary>
        public override int GetSystemClassId()
        {
            int? id = SystemClass.App.GetClassID(typeof(IPAddressTracking));
            if (id == null)
                throw new Exception("The type IPAddressTracking does not have its SystemClassId set!");
            return id.Value;
        }

        public override string SecurableName
        {
            get { return "IPAddressTracking"; }
        }

        public class App : GalsanexCrudApplicationLogic<IPAddressTracking, tw_IPAddressTracking, Full, Guid, App>
        {
            /// <summary>Records that IPAddress made the object ParentID (of class ParentSystemClassID).</summary>
            public static ValidationResultCollection Create(string IPAddress, Guid ParentID, int ParentSystemClassID, string Description)
            {
                IPAddressTracking t = New(ParentID, ParentSystemClassID);
                t.IPAddress = IPAddress ?? "";
                t.Description = Description ?? "";
                return Update(t);
            }

            public static IPAddressTracking New(Guid ParentID, int ParentSystemClassID)
            {
                IPAddressTracking t = New();
                t.ParentID = ParentID;
                t.ParentSystemClassID = ParentSystemClassID;
                return t;
            }

            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
                return Search(modifier);
            }

            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var query = search_query(ctx, modifier).Where(s => s.ParentID == ParentID).Select(obj => new Composite
                    {
                        IPAddressTrackingID = obj.IPAddressTrackingID,
                        IPAddress = obj.IPAddress,
                        ParentID = obj.ParentID,
                        ParentSystemClassID = obj.ParentSystemClassID,
                        Description = obj.Description,
                        Created = obj.Created,
                        CreatedBy = obj.CreatedBy,
                        ParentSystemClassTitle = obj.ParentSystemClassTitle
                    });
                    return query.Apply(ctx, modifier);
                }
            }

            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                IPAddressTracking t = New(ParentID, ParentSystemClassID);
                return new Composite(t, t);
            }

            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                IPAddressTracking t = new IPAddressTracking();
                t.CopyProperties(obj);
                return Update(t);
            }
        }

        public class Full : IPAddressTracking, IExtend<IPAddressTracking, Full>
        {
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [NiceName("Item Type")]
            [DataField]
            public string ParentSystemClassTitle { get; set; }
        }

        /// <summary>The record is its own join: the tracking row names its parent itself.</summary>
        public class Composite : Full, IComposite<IPAddressTracking, IPAddressTracking>
        {
            public Composite() { }

            public Composite(IPAddressTracking obj, IPAddressTracking join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = obj;
                Join = join;
            }

            public IPAddressTracking Target { get; set; }
            public IPAddressTracking Join { get; set; }
        }
    }
}
