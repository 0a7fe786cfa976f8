/*
 * Pick lists of workflows, each returning title/ID pairs filtered by statefulness or by parent.
 * Three of them search all workflows with a default "Order" sort and sort again by Order in
 * memory. One reads the children of the ParentWorkflowID given in the key. One starts from the
 * top-level workflows by title and hands each to the inherited ProcessWorkflow. A missing or empty
 * search result gives an empty list, but a missing parent ID gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class WorkflowsChildrenNotStatefulPickList : Workflow.WorkflowPickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();
            ParameterDictionary kv = (key as ParameterDictionary) ?? new ParameterDictionary();
            Guid? workflowID = kv.GetValueOr<Guid?>("ParentWorkflowID", null);
            // Returns null, not an empty list, when the key has no ParentWorkflowID.
            if(!workflowID.HasValue)
                return null;
            var cs = Workflow.App.GetByParentWorkflow(workflowID, null);
            if(cs?.PagedData != null)
            {
                // Children are ordered by Order, and only those that are not stateful are kept.
                foreach (var _full in cs.OrderBy(x=>x.Order))
                {
                    if(!_full.IsStateful)
                        results.Add(new PickListItem(_full.Title, _full.WorkflowID.ToString()));
                }
            }
            return results;
        }
    }
    public class WorkflowsStatefulPickList : Workflow.WorkflowPickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();

            // The search is asked for default sorting by Order, and the in-memory OrderBy below
            // applies that order again to the rows returned.
            var cs = Workflow.App.Search(QueryModifier.EnsureDefaultSorting(null, "Order"));
            if (cs?.PagedData != null)
            {
                foreach (var _full in cs.OrderBy(x => x.Order))
                {
                    if (_full.IsStateful)
                        results.Add(new PickListItem(_full.Title, _full.WorkflowID.ToString()));
                }
            }
            return results;
        }
    }

    public class WorkflowsNotStatefulPickList : Workflow.WorkflowPickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();

            var cs = Workflow.App.Search(QueryModifier.EnsureDefaultSorting(null, "Order"));
            if (cs?.PagedData != null)
            {
                foreach (var _full in cs.OrderBy(x => x.Order))
                {
                    if (!_full.IsStateful)
                        results.Add(new PickListItem(_full.Title, _full.WorkflowID.ToString()));
                }
            }
            return results;
        }
    }

    public class WorkflowsWithoutChildrenPickList : Workflow.WorkflowPickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();

            var cs = Workflow.App.Search(QueryModifier.EnsureDefaultSorting(null, "Order"));
            if(cs?.PagedData != null)
            {
                // Only workflows without a parent start the walk; each is passed to
                // ProcessWorkflow with 0 and true, and a null result adds nothing.
                foreach (var _full in cs.PagedData.Where(f => !f.ParentWorkflowID.HasValue).OrderBy(f=>f.Title))
                {
                    var tempResults = ProcessWorkflow(_full, 0, true);
                    if (tempResults != null)
                        results.AddRange(tempResults);
                }
            }
            return results;
        }
        
    }

}
