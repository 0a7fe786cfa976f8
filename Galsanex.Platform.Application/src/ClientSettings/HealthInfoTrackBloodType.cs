/*
 * Declares a bool client setting deciding whether the blood type field shows in health info, filed
 * under Health Info.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthInfoTrackBloodType : ClientSettingBase<bool, HealthInfoTrackBloodType>
    {
        public override string Title
        {
            get
            {
                return "Show the Blood Type field in health info.";
            }
        }
        public override string Key
        {
            get
            {
                return @"healthinfo.bloodtype.track";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Health Info";
            }
        }
        /// <summary>
        /// true.ToString() yields "True" with a capital T. That differs from the lowercase "true"
        /// literals the sibling settings return.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return true.ToString();
            }
        }
    }
}
