/*
 * Accounting item page driven by two buttons: authenticate starts authorization, and clear drops
 * the session entries again. A fresh load that finds both values in session calls
 * GetAuthTokensAsync with them, fetches every accounting item and writes the items as a nested
 * HTML list grouped by category.
 */
using System;
using System.Collections.Generic;
using System.Web;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;
using Intuit.Ipp.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Web
{
	public partial class qb : System.Web.UI.Page
	{
		/// <summary>
		/// Test page that lists the accounting items once both an authorization code and a realm ID
		/// are in this visitor's session, where the page the sign-in returns to keeps them.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
            // Runs on every request, postbacks included, ahead of the listing; HtmlEncode turns
            // markup characters in the cached value into entities.
            Response.Write(HttpUtility.HtmlEncode(Cache[AuthHelper.RealmID]));

            // Postbacks from either button skip the listing, so only a fresh load rebuilds it.
            if (!this.IsPostBack)
            {
                string code = Session["QBO.code"]?.ToString();
                string realmId = Session["QBO.realmId"]?.ToString();

                if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(realmId))
                {

                    AuthHelper.GetAuthTokensAsync(code, realmId);

                    List<QBOAccountingItem> items = QBOAccountingItem.GetAllAccountingItems();
                    
                    if (items != null)
                    {
                        // Each category opens a nested list, and the non-category items after it
                        // collect in category_buffer until the next category starts or the loop
                        // ends. For Cat A, item 1, item 2, Cat B, item 3 the output is Cat A, then
                        // a list holding items 1 and 2, then Cat B, then a list holding item 3,
                        // and finally the closing outer list and rule.
                        string categories_html = "<h1>ITEMS!!!</h1><ul>";
                        string category_buffer = "";
                        bool next_category = false;

                        foreach (QBOAccountingItem item in items)
                        {
                            if (item.Type == ItemTypeEnum.Category)
                            {
                                if(next_category)
                                {
                                    categories_html += category_buffer;
                                    categories_html += "</ul>";
                                    next_category = false;
                                }
                                categories_html += String.Format("<li><strong>CATEGORY: {0}:</strong> {1}</li><ul>", HttpUtility.HtmlEncode(item.QbExternalValue), HttpUtility.HtmlEncode(item.QbExternalTitle));
                                next_category = true;
                                category_buffer = "";
                            }
                            else
                            {
                                category_buffer += String.Format("<li><strong>{0}:</strong> {1} <em>({2})</em></li>", HttpUtility.HtmlEncode(item.QbExternalValue), HttpUtility.HtmlEncode(item.QbExternalTitle), HttpUtility.HtmlEncode(item.QbExternalDescription));
                            }
                        }

                        // Closes the last category's list; when there was no category at all, the
                        // buffered items go straight into the outer list.
                        if(next_category)
                        {
                            categories_html += category_buffer;
                            categories_html += "</ul>";
                        }
                        else
                        {
                            categories_html += category_buffer;
                        }

                        categories_html += "</ul><hr/>";
                        Response.Write(categories_html);

                        // The button is disabled only after a listing succeeds; ClearSession is
                        // the way back.
                        btnAuthenticate.Enabled = false;
                        btnAuthenticate.Text = "Already authenticated for this session";
                        btnClear.Visible = true;
                    }
                    else
                    {
                        Response.Write("query_response was null");
                    }
                }
            }
		}

        protected void AuthQBO(object sender, EventArgs e)
        {
            // Handler for the authenticate button; passes the whole HTTP context to InitiateAuth.
            AuthHelper.InitiateAuth(this.Context);
        }

        /// <summary>
        /// Only the two session entries are removed, so this clears the listing for this session only.
        /// </summary>
        protected void ClearSession(object sender, EventArgs e)
        {
            Session.Remove("QBO.code");
            Session.Remove("QBO.realmId");
            Response.Write("<h5>Session Cleared</h5>");
            // Reverses the button state that Page_Load sets after a listing.
            btnAuthenticate.Enabled = true;
            btnAuthenticate.Text = "Re-Authenticate with QBO";
            btnClear.Visible = false;
        }
	}
}
