using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class CoreRequirementArea
    {
        public partial class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// This method is called on the delete to see if the core requirement area has any dependent records
            /// </summary>
            /// <param name="to_delete">The object to be deleted.</param>
            /// <param name="Confirmed">Is this the second time for an actual delete or is this the first time for an is this okay confirmation.</param>
            /// <param name="ctx">The datacontext can be used to make extra checks and can be ignored.</param>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // Objects of any other type pass through unchecked with success.
                var to_return = ValidationResultCollection.Success;

                //determine if this object is of the correct type.
                CoreRequirementArea target = to_delete as CoreRequirementArea;
                if (target == null) return to_return;

                // The scope is completed only when every step succeeded, so the link deletes
                // belong to one read-committed unit.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var messageString = "";
                    var count = 0;

                    //check to see if the area is linked to any courses
                    var se_objs = Galsanex.Platform.Application.CoreRequirementAreaJoinCourse.App.GetByCoreRequirementAreaID(target.CoreRequirementAreaID, null);
                    if (se_objs != null && se_objs.TotalRecords > 0)
                    {
                        // Second pass, after the user confirmed: delete every link. First pass:
                        // only count the links for the prompt.
                        if (Confirmed)
                        {
                            //walk the objects to the end and delete them
                            foreach (var obj in se_objs)
                            {
                                to_return += Galsanex.Platform.Application.CoreRequirementAreaJoinCourse.App.Delete(obj.CoreRequirementAreaJoinCourseID, true);
                                // Stops at the first failure and returns before scope.Complete is
                                // reached.
                                if (!to_return.WasSuccessful) return to_return;
                            }
                        }
                        else
                        {
                            // TotalRecords is nullable; null counts as zero.
                            count = se_objs.TotalRecords ?? 0;
                            if (count > 0) messageString += string.Format("<b>{0}</b> Core Requirement Area Join Courses will also be deleted.<br/>", count);
                        }
                    }

                    // Same two passes as for course links, here for course template links.
                    var cjc2_objs = Galsanex.Platform.Application.CoreRequirementAreaJoinCourseTemplate.App.GetByCoreRequirementAreaID(target.CoreRequirementAreaID, null);
                    if (cjc2_objs != null && cjc2_objs.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //walk the objects to the end and delete them
                            foreach (var obj in cjc2_objs)
                            {
                                to_return += Galsanex.Platform.Application.CoreRequirementAreaJoinCourseTemplate.App.Delete(obj.CoreRequirementAreaJoinCourseTemplateID, true);
                                if (!to_return.WasSuccessful) return to_return;
                            }
                        }
                        else
                        {
                            count = cjc2_objs.TotalRecords ?? 0;
                            if (count > 0) messageString += string.Format("<b>{0}</b> Core Requirement Area Join Course Templates will also be deleted.<br/>", count);
                        }
                    }

                    // A confirm prompt is added only on the first pass and only when links exist;
                    // with no links the delete goes ahead without a prompt. The message is HTML.
                    if (!string.IsNullOrEmpty(messageString) && to_return.WasSuccessful)
                        to_return.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + messageString });
                    if (to_return.WasSuccessful) scope.Complete();

                    return to_return;
                }
            }
        }
    }
}
