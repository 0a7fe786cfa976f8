/*
 * Reads the linked company's items through QuickBooksOnlineQuery and turns each JSON row into a
 * QBOAccountingItem, parsing its Type into the SDK's ItemTypeEnum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intuit.Ipp.Data;

namespace JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib
{
    /// <summary>
    /// A QuickBooks Online item (Id, Name, FullyQualifiedName, Description, Type) as offered for
    /// mapping to an accounting item. Include is ticked in the picker grid.
    /// </summary>
    public class QBOAccountingItem
    {
        public string QbExternalValue { get; set; }
        public string QbExternalTitle { get; set; }
        public string QbExternalTitleFull { get; set; }
        public string QbExternalDescription { get; set; }
        public ItemTypeEnum Type { get; set; }
        public bool Include { get; set; }

        public static List<QBOAccountingItem> GetAllAccountingItems()
        {
            // Null, meaning not linked or no answer, is passed on as null rather than as an empty
            // list, so callers can tell it apart from a company with no items.
            var rows = QuickBooksOnlineQuery.Select("Item");
            if (rows == null) return null;
            return rows.Select(r =>
            {
                ItemTypeEnum type;
                // The parse is case-sensitive. If Type is missing or is not a name of
                // ItemTypeEnum, type keeps the enum's default (zero) value and no error is raised.
                Enum.TryParse((string)r["Type"], out type);
                // Include is left false, so no item starts out ticked.
                return new QBOAccountingItem()
                {
                    QbExternalValue = (string)r["Id"],
                    QbExternalTitle = (string)r["Name"],
                    QbExternalTitleFull = (string)r["FullyQualifiedName"],
                    QbExternalDescription = (string)r["Description"],
                    Type = type
                };
            }).ToList();
        }
    }
}
