/*
 * Builds a pick list of the configured type and writes its items as JSON. It instantiates Type,
 * checks login and permission, then asks the list for items using Parameters, or an empty
 * dictionary when none were set. With mode=twitter the items are reshaped for type-ahead; any
 * other mode writes them through ResultConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;

namespace Galsanex.Common.Admin.Handlers
{
	public class PickListRequestConfiguration
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public System.Type Type { get; set; }
		
		/// <summary>
		/// Gets or sets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public ParameterDictionary Parameters { get; set; }
		
		/// <summary>
		/// Writes the result to response.
		/// </summary>
		/// <param name="context">The context.</param>
		public void WriteResultToResponse(HttpContext context)
		{
			ValidateParameter.EnsureObjectIsNotNull<ActionRequestConfiguration>(context, "context", "WriteResultToResponse", true);

			if (Type == null)
			{
				context.Response.Write(string.Format(@"{{ ""Success"": true, ""Message"": 'Picklist Type was not provided.' }}"));
				return;
			}

			// Type needs a public parameterless constructor. A type that is not a PickList fails
			// at the cast with an InvalidCastException.
			var pickList = (PickList)Activator.CreateInstance(Type);

			if (null == pickList)
				throw new Exception("The pick list type could not be created. (" + Type.Name + ")");

			// A non-public list needs a signed-in user. Past that check, a set SecureWith demands
			// its permission from public and non-public lists alike.
			if (false == pickList.IsPublic && false == HttpContext.Current.User.Identity.IsAuthenticated)
			{
				throw new Exception("User must be logged in to access this picklist (" + Type.Name + ")");
			}
			else if (null != pickList.SecureWith && 
				false == PermissionHelper.UserHasPermission(pickList.SecureWith.PermissionableName, pickList.SecureWith.PermissionCode))
			{
				throw new Exception("User does not have permission to access this picklist.");
			}

			var pickListItems = pickList.GetPickList(Parameters ?? new ParameterDictionary());

			ResultConfiguration result;

			if(context.Request["mode"] == "twitter") {
				var decoratedData = new List<PickListItemForTypeAhead>();
				if (null != pickListItems)
					foreach (var pli in pickListItems)
					{
						// Tokens are the words of Text longer than two characters, and they are
						// also stored back on the item: "Go to Main Street" gives ["Main",
						// "Street"].
						var split = pli.Text
							.Split(new char[] { ' ' });

						if (null != split && 0 < split.Length)
						{
							split = split
								.Where(x => x.Length > 2)
								.ToArray();
							pli.Tokens = split;
						}

						// ID takes the item's Value, while text and value both take its Text.
						decoratedData.Add(new PickListItemForTypeAhead {
							ID = pli.Value,
							text = pli.Text,
							value = pli.Text,
							tokens = pli.Tokens
						});
					}
				var twitterResult = SimpleJSON.Serialize(decoratedData);

				context.Response.Write(twitterResult);
			} else {
				result = new ResultConfiguration(pickListItems);
				result.WriteJson(context.Response.Output);
			}
		}
	}
}
