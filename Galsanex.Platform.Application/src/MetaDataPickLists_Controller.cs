/*
 * Supplies pickers for metadata field types, value types, the metadata keys already in use on
 * several record classes, and request batch types. The layout and non-layout pickers split the
 * entries of MetaDataTypePickList's dictionary with IsNonInputType. The unique-key pickers are
 * public and use each key as both label and value. MetaDataValueTypePickList defines the integer
 * value-type codes, aliases for them, and conversions between those codes and item type strings.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class MetaDataLayoutTypesOnlyPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Each dictionary key is the label and its dictionary value the item value; only
            // entries IsNonInputType accepts are kept.
            List<PickListItem> list = MetaDataTypePickList.MetaDataTypeDictionary.Keys.Where(x => MetaDataTypePickList.IsNonInputType(MetaDataTypePickList.MetaDataTypeDictionary[x])).Select(x => new PickListItem(x, MetaDataTypePickList.MetaDataTypeDictionary[x])).ToList(); ;
            return list;
        }      
    }

    public class MetaDataNonLayoutTypePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // The negated test of the layout picker, so every dictionary entry lands in exactly
            // one of the two lists.
            List<PickListItem> list = MetaDataTypePickList.MetaDataTypeDictionary.Keys.Where(x => !MetaDataTypePickList.IsNonInputType(MetaDataTypePickList.MetaDataTypeDictionary[x])).Select(x => new PickListItem(x, MetaDataTypePickList.MetaDataTypeDictionary[x])).ToList(); ;
            return list;
        }
    }
    public class MetaDataUniqueKeysForLeadApplicationPickList : PickList
    {
        public override bool IsPublic { get { return true; } set {; } }

        public override List<PickListItem> GetItems(object key)
        {
            var leadMetaData = MetaDataValue.App.GetUniqueKeysForSystemClassID(new LeadApplication().GetSystemClassId());
            // Label and value are both the metadata key, as GetUniqueKeysForSystemClassID returns
            // it for the LeadApplication class.
            return leadMetaData.Select(x => new PickListItem(x, x)).ToList();
        }
    }
    public class MetaDataUniqueKeysForLeadPickList : PickList
    {
        public override bool IsPublic { get { return true; } set {; } }

        public override List<PickListItem> GetItems(object key)
        {
            // Lead keys come from their own query rather than from a system class ID lookup.
            var leadMetaData = MetaDataValue.App.GetUniqueKeysForLead();           
            return leadMetaData.Select(x => new PickListItem(x, x)).ToList();
        }
    }
    public class MetaDataUniqueKeysForLeadInquiryPickList : PickList
    {
        public override bool IsPublic { get { return true; } set {; } }

        public override List<PickListItem> GetItems(object key)
        {
            var leadMetaData = MetaDataValue.App.GetUniqueKeysForSystemClassID(new LeadInquiry().GetSystemClassId());
            return leadMetaData.Select(x => new PickListItem(x, x)).ToList();
        }
    }    
    public class MetaDataUniqueKeysForMultiPartFormRequestPickList : PickList
    {
        public override bool IsPublic { get { return true; } set {; } }

        public override List<PickListItem> GetItems(object key)
        {
            // Keys are drawn from multi-part form request data through
            // GetUniqueKeysForMultiPartFormRequests.
            var leadMetaData = MetaDataValue.App.GetUniqueKeysForMultiPartFormRequests();
            return leadMetaData.Select(x => new PickListItem(x, x)).ToList(); ;
        }
    }
    public class MetaDataUniqueKeysForPersonPickList : PickList
    {
        public override bool IsPublic { get { return true; } set {; } }

        public override List<PickListItem> GetItems(object key)
        {
            var leadMetaData = MetaDataValue.App.GetUniqueKeysForSystemClassID(new Person().GetSystemClassId());
            return leadMetaData.Select(x => new PickListItem(x, x)).ToList(); ;
        }
    }
    /// <summary>
    /// The value type codes of MetaDataValueTypePickList under the names the callers use.
    /// </summary>
    public static class MetaDataValueType
    {
        public const int String = MetaDataValueTypePickList.TEXT;
        public const int Guid = MetaDataValueTypePickList.GUID;
    }
    public class MetaDataValueTypePickList : PickList
    {
        /// <summary>
        /// The codes run from 1 to 6; the mixed-case names below are aliases that share the same
        /// numbers.
        /// </summary>
        public const int TEXT = 1;
        public const int DATETIME = 2;
        public const int DECIMAL = 3;
        public const int INTEGER = 4;
        public const int BOOLEAN = 5;
        public const int GUID = 6;
        public const int String = TEXT;
        public const int DateTime = DATETIME;
        public const int Decimal = DECIMAL;
        public const int WholeNumber = INTEGER;
        public const int Bool = BOOLEAN;
        public const int Guid = GUID;
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem> ()
            {
                new PickListItem("Text", TEXT.ToString()),
                new PickListItem("DateTime", DATETIME.ToString()),
                new PickListItem("Decimal", DECIMAL.ToString()),
                new PickListItem("Integer", INTEGER.ToString()),
                new PickListItem("Boolean", BOOLEAN.ToString()),
                new PickListItem("Guid", GUID.ToString()),
            };
        }

        /// <summary>
        /// True only for the six codes from 1 to 6; zero, negatives and anything above 6 are
        /// rejected.
        /// </summary>
        public static bool IsValid (int TypeCheck)
        {
            return TypeCheck == TEXT || TypeCheck == DATETIME || TypeCheck == DECIMAL || TypeCheck == INTEGER || TypeCheck == BOOLEAN || TypeCheck == GUID;
        }

        /// <summary>
        /// The match is case-sensitive and never yields GUID; "Date", null or any unknown type
        /// string falls back to TEXT.
        /// </summary>
        public static int GetForMetaDataItemType (string MetaDataGroupItemType)
        {
            switch (MetaDataGroupItemType)
            {
                // For example, "money" and "decimal" both give 3, and "date" and "datetime" both
                // give 2.
                case "date":
                case "datetime":
                    return DATETIME;
                case "bool":
                    return BOOLEAN;
                case "int":
                    return INTEGER;
                case "decimal":
                case "money":
                    return DECIMAL;
            }
            return TEXT;
        }

        /// <summary>
        /// Reverses GetForMetaDataItemType, but not exactly: DATETIME gives "date" even if the item
        /// type was "datetime", and GUID, like any unknown code, gives "string".
        /// </summary>
        public static string GetEquivalent (int MetaDataValueType)
        {
            switch (MetaDataValueType)
            {
                case TEXT:
                    return "string";
                case BOOLEAN:
                    return "bool";
                case INTEGER:
                    return "int";
                case DECIMAL:
                    return "decimal";
                case DATETIME:
                    return "date";
                case GUID:
                    return "string";
            }
            return "string";
        }

    }

    public class MPFBatchRequestTypeForPeoplePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Offers the batch types for the Person class, each valued by MPFRequestBatchTypeID.
            return MultiPartFormRequestBatchTypeHelper.GetForSystemClassID(new Person().GetSystemClassId()).Select(x => new PickListItem(x.Title, x.MPFRequestBatchTypeID.ToString())).ToList();
        }
    }
    public class MPFBatchRequestTypeForEnrollmentsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Same as the people picker, for the Enrollment class.
            return MultiPartFormRequestBatchTypeHelper.GetForSystemClassID(new Enrollment().GetSystemClassId()).Select(x => new PickListItem(x.Title, x.MPFRequestBatchTypeID.ToString())).ToList();
        }
    }
}
