/*
 * Holds the student progress scale as a nullable Guid, stored under the key
 * studentprogress.gradebookscaletemplateid in Student Progress.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentProgressScaleID : ClientSettingBase<Guid?, StudentProgressScaleID>
    {
        public override string Title => "Student Progress Scale";
        public override string Key => "studentprogress.gradebookscaletemplateid";
        public override string CategoryTitle => "Student Progress";
    }
}
