/*
 * One chart value: a program, its group and a lead.
 */
using System;

namespace Galsanex.Platform.Application {
    public class ChartDataColumnValue {
        public Guid ProgramID { get; set; }
        public Guid? ProgramGroupID { get; set; }
        public Guid LeadID { get; set; }
    }
}
