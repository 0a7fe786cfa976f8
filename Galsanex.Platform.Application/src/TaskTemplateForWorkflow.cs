/*
 * Extends a task template with the per-task state a workflow view needs, such as identity,
 * assignment, scheduling, closure and a tab class, plus a parent record named by an ID and a
 * system class ID. It only carries data; nothing here loads or saves it.
 */
using System;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using System.IO.Compression;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public class TaskTemplateForWorkflow : TaskTemplate
    {
        public bool IsClosed { get; set; }
        public Guid? TaskID { get; set; }
        public String AssignedTitle { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? CompletedDateTime { get; set; }
        public DateTime? CancelledDateTime { get; set; }
        public String TabClass { get; set; }
        public Guid? ParentID { get; set; }
        public int? ParentSystemClassID { get; set; }
    }
}
