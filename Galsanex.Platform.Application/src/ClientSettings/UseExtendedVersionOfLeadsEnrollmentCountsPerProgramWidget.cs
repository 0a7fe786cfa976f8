/*
 * Defines a boolean Leads setting that chooses the extended version of the leads enrollment counts
 * per program widget, under the key dashboard.program.leads.enrollments.extended. Its database
 * default text is false.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget : ClientSettingBase<bool, UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget>
    {
        public override string Title => "Use Extended Version Of Leads Enrollment Counts Per Program Widget";
        public override string Key => "dashboard.program.leads.enrollments.extended";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
