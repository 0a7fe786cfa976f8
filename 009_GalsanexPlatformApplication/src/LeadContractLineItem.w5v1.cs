using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class LeadContractLineItem
    {
        /// <summary>
        /// The program the line item is for (as on LeadContractLineItemTemplate), or none.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.DropDown)]
        [NiceName("Program"), DataField, DoNotEncode, Sortable]
        public System.Nullable<System.Guid> ProgramID { get; set; }
    }
}
