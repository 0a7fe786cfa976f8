/*
 * Lists the current user's saved filters for Student records by passing the Student system class
 * id to the shared filter pick list.
 */
using System.Web;

namespace Galsanex.Platform.Application
{
    public class StudentFilterPickList: ObjectFilterPickList
    {
        #region ObjectFilterPickList Implementation
        
        public override int SystemClassID
        {
            get { return new Student().GetSystemClassId(); }
        }

        #endregion ObjectFilterPickList Implementation
    }
}
