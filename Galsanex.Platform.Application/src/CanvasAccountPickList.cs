/*
 * Builds a pick list of accounts from the current Canvas client, using each account's name as the
 * label and its numeric id as the value. When no client is available, the list holds one item
 * carrying the not-authenticated message instead.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class CanvasAccountPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> accounts = new List<PickListItem>();
            JalmeVo.Integrations.SDKs.Canvas.Lib.Client client = Canvas.CanvasClient.Current;
            if (client != null)
            {
                IEnumerable<JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Account> canvasAccounts = client.AccountsManager.GetAll();
                foreach (JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Account account in canvasAccounts)
                {
                    accounts.Add(new PickListItem(account.Name, account.Id.ToString()));
                }

                // An empty account list still yields one placeholder item with a null value, so
                // callers always get at least one entry.
                if (accounts.Count == 0) accounts.Add(new PickListItem("No Accounts Found", null));
            }
            else accounts.Add(new PickListItem(Canvas.App.CANVAS_NO_AUTH_MESSAGE, null));
            return accounts;
        }
    }
}
