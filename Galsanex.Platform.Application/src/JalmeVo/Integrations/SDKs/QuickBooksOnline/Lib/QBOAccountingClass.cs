using System.Collections.Generic;
using System.Linq;

namespace JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib
{
    /// <summary>
    /// A QuickBooks Online class (Id, Name, FullyQualifiedName) as offered for mapping to an
    /// accounting class. Include is ticked in the picker grid.
    /// </summary>
    public class QBOAccountingClass
    {
        public string QbExternalValue { get; set; }
        public string QbExternalTitle { get; set; }
        public string QbExternalTitleFull { get; set; }
        public string QbExternalDescription { get; set; }
        public bool Include { get; set; }

        public static List<QBOAccountingClass> GetAllAccountingClasses()
        {
            var rows = QuickBooksOnlineQuery.Select("Class");
            if (rows == null) return null;
            return rows.Select(r => new QBOAccountingClass()
            {
                QbExternalValue = (string)r["Id"],
                QbExternalTitle = (string)r["Name"],
                QbExternalTitleFull = (string)r["FullyQualifiedName"]
            }).ToList();
        }
    }
}
