/*
 * Lists the current user's saved filters for Address records by passing the Address system class
 * id to the shared filter pick list.
 */
using System.Web;

namespace Galsanex.Platform.Application
{
    public class AddressFilterPickList: ObjectFilterPickList
    {
        #region ObjectFilterPickList Implementation
        
        public override int SystemClassID
        {
            get { return new Address().GetSystemClassId(); }
        }

        #endregion ObjectFilterPickList Implementation
    }
}
