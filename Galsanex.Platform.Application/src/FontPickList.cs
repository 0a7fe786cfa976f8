/*
 * Supplies a fixed list of font family names for a font selector. Each entry uses the same string
 * for its label and its stored value, so the saved value is exactly the family name, such as
 * "Times New Roman". Every constant in the class is added once, and callers can compare saved
 * values against these constants.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class FontPickList : PickList
    {
        public const string Arial = "Arial";
        public const string BodoniMT = "Bodoni MT";
        public const string CaeciliaLight = "Caecilia LT Std Light";
        public const string CaeciliaRoman = "Caecilia LT Std Roman";
        public const string ElderkinBold = "Elderkin-Bold";
        public const string ElderkinCompressed = "Elderkin-Compressed";
        public const string ElderkinLight = "Elderkin-Light";
        public const string ElderkinMedium = "Elderkin-Medium";
        public const string Garamond = "Garamond";
        public const string Helvetica = "Helvetica";
        public const string OpenSansLight = "Open Sans Light";
        public const string Sagittar = "Sagittar";
        public const string TimesNewRoman = "Times New Roman";
        public const string MetaProBook = "MetaPro-Book";

        public override List<PickListItem> GetItems(object key)
        {
            // Items are added in alphabetical order of font name, not in the order the constants
            // are declared. A new font needs both a constant and an Add call placed in
            // alphabetical order; otherwise it will be missing or out of place.
            List<PickListItem> items = new List<PickListItem>();
            items.Add(new PickListItem(Arial, Arial));
            items.Add(new PickListItem(BodoniMT, BodoniMT));
            items.Add(new PickListItem(CaeciliaLight, CaeciliaLight));
            items.Add(new PickListItem(CaeciliaRoman, CaeciliaRoman));
            items.Add(new PickListItem(ElderkinBold, ElderkinBold));
            items.Add(new PickListItem(ElderkinCompressed, ElderkinCompressed));
            items.Add(new PickListItem(ElderkinLight, ElderkinLight));
            items.Add(new PickListItem(ElderkinMedium, ElderkinMedium));
            items.Add(new PickListItem(Garamond, Garamond));
            items.Add(new PickListItem(Helvetica, Helvetica));
            // MetaProBook is declared last among the constants but is added here, between
            // Helvetica and Open Sans Light, to keep the list alphabetical.
            items.Add(new PickListItem(MetaProBook, MetaProBook));
            items.Add(new PickListItem(OpenSansLight, OpenSansLight));
            items.Add(new PickListItem(Sagittar, Sagittar));
            items.Add(new PickListItem(TimesNewRoman, TimesNewRoman));
            return items;
        }
    }
}
