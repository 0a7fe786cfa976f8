/*
 * Numbered types for integration mapping values. Each is offered with a label that shows its
 * number and is stored as the number's text. IntegrationMapping is the type it operates on, and
 * IntegrationMappingView is the finder.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public class IntegrationMappingValueTypePickList : PickList
    {
        public const int TEXT = 1;
        public const int DATETIME = 2;
        public const int DECIMAL = 3;
        public const int INTEGER = 4;
        public const int BOOLEAN = 5;
        public const int GUID = 6;

        public override List<PickListItem> GetItems(object key)
        {

            return new List<PickListItem>() 
            { 
                new PickListItem("Text (1)",TEXT.ToString()), 
                new PickListItem("DateTime ("+DATETIME+")", DATETIME.ToString()), 
                new PickListItem("Decmial ("+DECIMAL+")",DECIMAL.ToString()), 
                new PickListItem("Integer ("+INTEGER+")",INTEGER.ToString()), 
                new PickListItem("Boolean ("+BOOLEAN+")",BOOLEAN.ToString()), 
                new PickListItem("Guid ("+GUID+")",GUID.ToString()), 
            };
        }

        /// <summary>
        /// The setter ignores any assignment, keeping the type fixed.
        /// </summary>
        public override Type OperatingOnType { get { return typeof(IntegrationMapping); } set { } }

        public override Type FinderType
        {
            get
            {
                return typeof(IntegrationMappingView);
            }
        }
    }
}
