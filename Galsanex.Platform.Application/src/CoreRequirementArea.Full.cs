/*
 * Extends the core requirement area with display-only values from its parent join record (join,
 * requirement, program and program group titles, capture type) plus an Earned decimal, so views
 * can show them beside the area's own fields. Instances start empty or are filled from another
 * object or an argument array by ApplicationCommon.Apply.
 */
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    public partial class CoreRequirementArea
    {
        #region child classes
        [XmlType("CoreRequirementAreaFull", Namespace = "https://schemas.example/schemas/CoreRequirementAreaFull")]
        public partial class Full : CoreRequirementArea, IExtend<CoreRequirementArea, CoreRequirementArea.Full>
        {
            #region Constructors
            public Full()
            {
                
            }
            
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion
            [DataField]
            [NiceName("Core Requirement Join")]
            public string CoreRequirementJoinTitle { get; set; }
            /// <summary>
            /// These four names match the keys in App.AdditionalSelections, and App.NewFull copies
            /// them from the join record.
            /// </summary>
            public string CoreRequirementTitle { get; set; }
            public string CaptureType { get; set; }
            public string ProgramTitle { get; set; }
            public string ProgramGroupTitle { get; set; }
            public decimal Earned { get; set; }
        }        
        #endregion
    }
}
