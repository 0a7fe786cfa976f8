/*
 * Declares the admission cutoff date as a client setting holding a nullable DateTime, so the
 * setting can carry no date at all.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AdmissionCutoffDate : ClientSettingBase<DateTime?, AdmissionCutoffDate>
    {
        public override string Title
        {
            get
            {
                return "Admission Cutoff Date";
            }
        }
        /// <summary>
        /// Only the title, key and category are overridden. No DefaultValueForDatabase override
        /// appears, unlike the bool and int settings that supply one.
        /// </summary>
        public override string Key
        {
            get
            {
                return @"admission.cutoffdate";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Admissions";
            }
        }
    }
}
