/*
 * Holds a single qualifier row and resolves the qualifiers for a filter. GetList loads the filter,
 * parses its OperatingOnType as a system class id, creates an instance of the matching type and
 * asks it, as an IFilterQualifier, for its qualifiers sorted by title. GetListForWorkflow reaches
 * the same path through a workflow's checkpoint filter.
 */
using System;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class FilterQualifier
    {
        public System.Guid QualifierID { get; set; }
        public string Title { get; set; }
        public int SystemClassID { get; set; }
        public string TypeDescription { get; set; }
        public string EditorViewType { get; set; }
        public string MapQualifierIDTo { get; set; }

        /// <summary>
        /// Returns null when no ID is given or the filter does not exist, and throws when the
        /// filter's type cannot be resolved into a working qualifier source.
        /// </summary>
        public static PagedResult<FilterQualifier> GetList(Guid? FilterID, QueryModifier modifier = null)
        {
            if (!FilterID.HasValue) return null;

            Filter filter = Filter.App.Get(FilterID.Value);
            if (filter == default(Filter)) return null;
            //sort by qualifier title
            modifier = QueryModifier.EnsureDefaultSorting(modifier, "Title");
            // The qualifier implementation receives the filter ID through the modifier rather than
            // as a separate argument.
            modifier.FilterID = FilterID;
            
            int dataType = -1;

            // OperatingOnType must be an integer string: "12" becomes class id 12, while "abc"
            // throws.
            if (!int.TryParse(filter.OperatingOnType, out dataType)) throw new Exception("The filters OperatingOnType (" + filter.OperatingOnType + ") could not be resolved to a class.");

            Type type = SystemClass.App.GetType(dataType);

            if (type == null) throw new Exception("A filter's SystemClassID returned no known Type when GetDataType was called. (" + dataType.ToString() + ")");

            // Activator.CreateInstance requires a public parameterless constructor, and the as
            // cast yields null for a type that does not implement IFilterQualifier.
            IFilterQualifier qualifier = Activator.CreateInstance(type) as IFilterQualifier;

            if (qualifier == null) throw new Exception("The type " + type.Name + " does not implement IFilterQualifier and therefore cannot be used in Workflow Qualifier queries.");


            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                return qualifier.GetQualifiers(modifier);
            }
        }
        //used for getting the list of qualifiers for a given workflow
        public static PagedResult<FilterQualifier> GetListForWorkflow(Guid WorkflowID, QueryModifier modifier = null)
        {
            ValidateParameter.EnsureGuidIsNotEmpty<FilterQualifier>(WorkflowID, "WorkflowID", "GetList", true);
            Workflow workflow = Workflow.App.Get(WorkflowID);
            // Unlike GetList, a missing record causes an exception here instead of a null result.
            if (workflow == default(Workflow)) throw new Exception("A WorkflowID was provided to GetList which does not exist in the database.");

            // A workflow with no checkpoint filter, or an empty Guid for one, gets an empty result
            // with TotalRecords set to 0 rather than null.
            if (!workflow.CheckpointFilterID.HasValue || workflow.CheckpointFilterID == Guid.Empty) return new PagedResult<FilterQualifier>() { TotalRecords = 0 };

            return GetList(workflow.CheckpointFilterID, modifier);
        }

    }
}
