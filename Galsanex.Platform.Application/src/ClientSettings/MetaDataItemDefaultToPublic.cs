/*
 * Declares a bool client setting deciding whether new meta data items are public by default, filed
 * under Custom Forms.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class MetaDataItemDefaultToPublic : ClientSettingBase<bool, MetaDataItemDefaultToPublic>
    {
        public override string Title
        {
            get
            {
                return "Set Meta Data Items to Public by default?";
            }
        }
        public override string Key
        {
            get
            {
                return @"metadataitem.defaultto.public";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Custom Forms";
            }
        }
        /// <summary>
        /// The default is lowercase "true", so items lean public unless another value is stored. It
        /// sits under the same category as the custom form Guid settings.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "true";
            }
        }
    }
}
