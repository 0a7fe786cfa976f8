using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class LeadContractLineItem
    {
        /// <summary>
        /// The program the line item is for (as on LeadContractLineItemTemplate), or none; the
        /// line item table has no column for it, so it is not stored.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.DropDown)]
        [NiceName("Program"), DoNotEncode, Sortable]
        public System.Nullable<System.Guid> ProgramID { get; set; }
    }
}
