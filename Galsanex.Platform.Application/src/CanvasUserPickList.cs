/*
 * Offers the Canvas users linked to the logged-in user. When a Canvas client is available, it
 * reads the IntegrationData children of that user whose rows carry the Canvas integration code,
 * the Canvas user model's type name and the key id. It looks up each stored value through the
 * client's UsersManager and lists the names found, keyed by Canvas user ID. Without a client, it
 * returns a single placeholder carrying the no-auth message.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    #region CanvasUserPickList

    public class CanvasUserPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> pl = new List<PickListItem>();
            User u = User.App.GetLoggedIn();
            JalmeVo.Integrations.SDKs.Canvas.Lib.Client client = Canvas.CanvasClient.Current;

            if (client != null)
            {

                QueryModifier qme1 = new QueryModifier();

                qme1.AddColumnFilter(new ColumnFilter("IntegrationCode", "System.String", IntegrationCodePickList.CANVAS));
                qme1.AddColumnFilter(new ColumnFilter("Namespace", typeof(String).FullName, typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName));
                qme1.AddColumnFilter(new ColumnFilter("Key", typeof(String).FullName, "id"));

                List<IntegrationData.Full> canvasUserLog = IntegrationData.App.GetByParentID(u.UserID, qme1).PagedData;

                foreach (var entry in canvasUserLog)
                {
                    JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User canvasUser = client.UsersManager.Get(entry.Value);
                    // An entry whose stored ID does not resolve to a Canvas user is skipped
                    // without any message.
                    if (canvasUser!=null)
                        pl.Add(new PickListItem(canvasUser.Name, canvasUser.Id.ToString()));
                }

                // The placeholder appears only when a client exists but no user was found.
                if (pl.Count == 0)
                    pl.Add(new PickListItem("No Users Found", null));
            }
            else
                pl.Add(new PickListItem(Canvas.App.CANVAS_NO_AUTH_MESSAGE, null));

            return pl;
        }
    }
    #endregion
}
