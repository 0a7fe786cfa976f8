using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportNew.Students;

namespace Galsanex.Platform.Application.Reporting.ReportNew
{
    /// <summary>
    /// The layout of the reports that came without a designer file: one detail band holding a
    /// label per public property of the datasource's row type, each bound to that field, and a
    /// detail report per list property of rows, holding a label per plain property of its items
    /// and a detail report per list property of those; and a top margin band, where the wrapper
    /// says a report with no rows was empty (as a designed report's).
    /// </summary>
    internal static class PlainDetailLayout
    {
        public static void Build(DevExpressReportWrapper report)
        {
            Type rowType = RowTypeOf(report.ReportDatasource?.GetType());
            report.Bands.Add(new TopMarginBand() { Name = "TopMargin" });
            report.Bands.Add(DetailOf(rowType, ""));
            if (rowType != null) ListsOf(report, rowType, "", rowType);
        }

        // A list of the row (EmergencyContactsQuery's Contacts) prints in a detail report, once an item;
        // a list of its items (a guardian's Emails) in one nested in it, DataMember the path (Parents.Emails);
        // items of the kind of a row around them (StudentForFull's Relatives) without theirs, which would nest without end.
        private static void ListsOf(XtraReportBase parent, Type rowType, string path, params Type[] outer)
        {
            foreach (var p in rowType.GetProperties().Where(x => ItemTypeOf(x.PropertyType) != null))
            {
                Type item = ItemTypeOf(p.PropertyType);
                var list = new DetailReportBand() { Name = "Detail" + p.Name, DataMember = path + p.Name, Level = parent.Bands.OfType<DetailReportBand>().Count() };
                list.Bands.Add(DetailOf(item, path + p.Name + "."));
                if (!outer.Contains(item)) ListsOf(list, item, path + p.Name + ".", outer.Concat(new[] { item }).ToArray());
                parent.Bands.Add(list);
            }
        }

        // A detail band holding a label per plain property of the row type, bound to path + its name,
        // then one per plain property of a member whose type is declared beside the row type's
        // (DonationSummary's GivingSummary), bound to path + the member's name + its name.
        private static DetailBand DetailOf(Type rowType, string path)
        {
            var detail = new DetailBand() { Name = "Detail" };
            float top = 0F;
            if (rowType != null)
            {
                var fields = PlainOf(rowType).Concat(rowType.GetProperties().Where(x => x.PropertyType.IsClass && x.PropertyType != rowType && x.PropertyType.Namespace == rowType.Namespace && ItemTypeOf(x.PropertyType) == null && !IsPlain(x.PropertyType))
                    .SelectMany(x => PlainOf(x.PropertyType).Select(f => x.Name + "." + f)));
                foreach (var field in fields)
                {
                    var label = new XRLabel()
                    {
                        Name = "lbl" + field.Replace(".", ""),
                        LocationFloat = new DevExpress.Utils.PointFloat(0F, top),
                        SizeF = new System.Drawing.SizeF(650F, 23F)
                    };
                    label.DataBindings.Add(new XRBinding("Text", null, path + field));
                    detail.Controls.Add(label);
                    top += 23F;
                }
            }
            detail.HeightF = top;
            return detail;
        }

        // The names of the plain properties of the type.
        private static IEnumerable<string> PlainOf(Type type)
        {
            return type.GetProperties().Where(x => x.GetIndexParameters().Length == 0 && IsPlain(x.PropertyType)).Select(x => x.Name);
        }

        // The row type is the second type argument of GalsanexReportDatasourceBase<,>.
        private static Type RowTypeOf(Type datasource)
        {
            for (var t = datasource; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(GalsanexReportDatasourceBase<,>))
                    return t.GetGenericArguments()[1];
            return null;
        }

        // The item type of a list property (List<T>) whose items are rows (not plain values, as SelectedIDs' are), else null.
        private static Type ItemTypeOf(Type t)
        {
            return t.IsGenericType && typeof(System.Collections.IList).IsAssignableFrom(t) && !IsPlain(t.GetGenericArguments()[0]) ? t.GetGenericArguments()[0] : null;
        }

        private static bool IsPlain(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid);
        }
    }

    /// <summary>
    /// A plain-layout report that declares the parameters its datasource reads as the first
    /// commit's report T declares them: those of T's parameters that the datasource's parameters
    /// object has, with T's pick lists, choices, nice names, data awareness, dynamic lists and
    /// first values, so the report form asks from lists rather than a box for every datasource property.
    /// </summary>
    public abstract class PlainReportLike<T> : DevExpressReportWrapper where T : DevExpressReportWrapper, new()
    {
        private readonly T like = new T();

        protected PlainReportLike()
        {
            PlainDetailLayout.Build(this);
            var reads = ReportDatasource.GetParametersObject().GetType();
            foreach (Parameter p in like.Parameters)
                if (reads.GetProperty(p.Name) != null)
                    Parameters.Add(new Parameter { Name = p.Name, Visible = false, Type = p.Type, Value = p.Value });
        }

        public override Dictionary<string, Type> PropertyPickListMap { get { return like.PropertyPickListMap; } }
        public override Dictionary<string, List<PickListItem>> RadioGroups { get { return like.RadioGroups; } }
        public override Dictionary<string, string> PropertyNiceNameMap { get { return like.PropertyNiceNameMap; } }
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness { get { return like.DataAwareness; } }
        public override Dictionary<string, string> DynamicPickList { get { return like.DynamicPickList; } }
        public override Dictionary<string, object> InitialValues { get { return like.InitialValues; } }
    }

    /// <summary>
    /// A plain-layout report over the school directory rows of a term (or year) and its programs,
    /// asking for them as the program list (ProgramListWithoutAddressReport) does.
    /// </summary>
    public abstract class TermAndProgramPlainReport : PlainReportLike<ProgramListWithoutAddressReport>
    {
    }
}
