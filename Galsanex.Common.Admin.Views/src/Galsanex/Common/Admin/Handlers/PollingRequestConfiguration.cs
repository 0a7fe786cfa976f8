/*
 * Handles a signed-in user's polling requests, chosen by PollingAction: acknowledging a system
 * message, polling for progress, or sending a chat message. Signed-out users get a bare Success
 * response. The static helpers keep per-user state in the ASP.NET cache under string keys built
 * from the current user ID: a message list under Long_Polling_For_, a presence flag under
 * Im.Online. that expires after 60 seconds, and one entry per chat message under Chat.To. with
 * recipient, sender and time. Readers find presence and chat entries by scanning every cache key
 * for these prefixes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Handlers
{
	public class PollingRequestConfiguration
	{
		/// <summary>
		/// Guards the read-modify-write of each user's message list, so concurrent requests neither
		/// lose added messages nor read a list while it is being removed.
		/// </summary>
		private static object _poll_lock = new object();

		public class PollingActions
		{
			public const string _Poll = "poll";
			public const string _SystemMessageAcknowledge = "sysmsg.ack";
			public const string _ChatTo = "chat.to";
		}

		/// <summary>
		/// Gets or sets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public ParameterDictionary Parameters { get; set; }
		
		/// <summary>
		/// Gets or sets the polling action.
		/// </summary>
		/// <value>The polling action.</value>
		public string PollingAction { get; set; }

		/// <summary>
		/// Writes the result to response.
		/// </summary>
		/// <param name="context">The context.</param>
		public void WriteResultToResponse(HttpContext context)
		{
			ValidateParameter.EnsureObjectIsNotNull<ActionRequestConfiguration>(context, "context", "WriteResultToResponse", true);

			if (false == PermissionHelper.LoggedIn)
				WriteStopResponse(context);
			else
			{
				var parameters = Parameters;

				switch (PollingAction)
				{
					case PollingActions._SystemMessageAcknowledge:
						{
							// Without an AcknowledgeSystemMessageID value, nothing is acknowledged
							// and nothing is written to the response.
							var GuidOrDefault = parameters.GetValueOr<Guid?>("AcknowledgeSystemMessageID", default(Guid?));

							if (GuidOrDefault.HasValue)
							{
								var toNotify = new ParameterDictionary("SystemMessageID", GuidOrDefault.Value);

								// The target is resolved at run time from an assembly-qualified
								// type name and called by method name.
								var methodConfig = Views.MethodConfiguration.MethodInvoke(Type.GetType("Galsanex.Platform.Application.SystemMessage+App,Galsanex.Platform.Application"), "AcknowledgeMessage");
								methodConfig.Invoke(toNotify);
							}
						}
						break;
					case PollingActions._Poll:
						{
							// Each poll refreshes presence before building the payload. Only
							// Progress is filled: it holds the latest progress message when that
							// result is a string, and null otherwise.
							ImOnline();

							var key = BuildPollingKey();

							var payload = new PollingPayload();
							var pollType = Type.GetType("Galsanex.Platform.Application.SystemMessage+App,Galsanex.Platform.Application");

							#region Progress Poll
							var progressAction = Views.MethodConfiguration.MethodInvoke(pollType, "GetLatestProgressMessage");
							var latestProgress = progressAction.Invoke(new ParameterDictionary());
							payload.Progress = latestProgress as string;
							#endregion

							var result = new ResultConfiguration(payload);

							result.WriteJson(context.Response.Output);
						}
						break;
					case PollingActions._ChatTo:
						ImOnline();

						var fromID = PermissionHelper.CurrentUserID;
						var toID = parameters.GetValueOr<Guid?>("ToID", default(Guid?));
						var message = parameters.GetValueOr<string>("Message", default(string));

						// A missing sender, recipient or message returns without storing or
						// writing anything.
						if (false == fromID.HasValue || false == toID.HasValue || null == message)
							return;

						StoreChatMessage(fromID.Value, toID.Value, message);
						break;
				}
			}
		}

		/// <summary>
		/// Writes the stop response.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void WriteStopResponse(HttpContext context)
		{
			var result = new ResultConfiguration(new { Success = true });

			result.WriteJson(context.Response.Output);
		}

		private static List<string> RedeemMessages()
		{
			// Reading with Dump set to true also removes the list, so each message is handed out
			// once.
			return GetMessages(Dump: true);
		}

		private static List<string> GetMessages(bool Dump)
		{
			var context = HttpContext.Current;

			if (null == context)
				return null;

			var key = BuildPollingKey();

			lock (_poll_lock)
			{
				var messages = context.Cache[key] as List<string>;
				if (Dump)
					context.Cache.Remove(key);

				return messages;
			}
		}

		/// <summary>
		/// Builds the polling key.
		/// </summary>
		/// <returns></returns>
		public static string BuildPollingKey()
		{
			var userid = PermissionHelper.CurrentUserID;

			if (false == userid.HasValue)
				return null;

			// A user whose ID is G gets the key Long_Polling_For_G; with no signed-in user the
			// method returns null.
			return string.Format("Long_Polling_For_{0}", userid.Value);
		}

		public static void AddMessageForCurrentUser(string Message)
		{
			var context = HttpContext.Current;

			if (null == context)
				return;

			var key = BuildPollingKey();

			lock (_poll_lock)
			{
				var messages = context.Cache[key] as List<string>;
				// The list is created on the first add and stored back under the key with no
				// expiration set here.
				messages = messages ?? new List<string>();
				messages.Add(Message);
				context.Cache[key] = messages;
			}
		}

		private const string _IMONLINE = "Im.Online.";
		public static string BuildImOnlineKey()
		{
			var userid = PermissionHelper.CurrentUserID;

			if (false == userid.HasValue)
				return null;

			return string.Format("{0}{1}", _IMONLINE, userid.Value);
		}

		public static void ImOnline()
		{
			var context = HttpContext.Current;

			if (null == context)
				return;

			var key = BuildImOnlineKey();

			if (String.IsNullOrEmpty(key))
				return;

			var cache = context.Cache;
			// Cache.Add keeps an existing entry rather than replacing it, so repeated calls within
			// the window do not push the 60-second absolute expiry forward.
			cache.Add(key, true, null, DateTime.Now.AddSeconds(60), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
		}

		public static List<Guid> GetOnlineUserIDs()
		{
			var context = HttpContext.Current;
			if (null == context)
				return null;

			var result = new List<Guid>();

			var cache = context.Cache;

			var enumerator = cache.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var key = enumerator.Key as string;
				if (key.StartsWith(_IMONLINE))
				{
					// The ID is whatever follows the prefix: the key Im.Online.G yields Guid G.
					var id = new Guid(key.Replace(_IMONLINE, ""));
					result.Add(id);
				}
			}

			return result;
		}

		private const string _CHATTO_FORMAT = "Chat.To.";

		public class PollingPayload
		{
			public object SystemMessages { get; set; }
			public List<ChatMessage> ChatMessages { get; set; }
			public string Progress { get; set; }
		}

		public class ChatMessage
		{
			public Guid ToID { get; set; }
			public Guid FromID { get; set; }
			public string Message { get; set; }
			public string SentOn { get; set; }
		}

		public static void StoreChatMessage(Guid FromID, Guid ToID, string Message)
		{
			var context = HttpContext.Current;

			if (null == context)
				return;

			var cache = context.Cache;

			var dateString = DateTime.UtcNow.ToProperStringFull();

			// The key reads Chat.To.{to}|{from}|{UTC time}, so the recipient's prefix finds it,
			// and the time separates repeated messages between the same pair.
			var key = string.Format("{0}{1}|{2}|{3}", _CHATTO_FORMAT, ToID, FromID, dateString);

			cache[key] = Message;
		}

		public static List<ChatMessage> GetChatMessageWaitingForCurrentUser()
		{
			var context = HttpContext.Current;

			if (null == context)
				return null;

			var userid = PermissionHelper.CurrentUserID;
			if (false == userid.HasValue)
				return null;

			var result = new List<ChatMessage>();
			var prefix = string.Format("{0}{1}|", _CHATTO_FORMAT, userid);

			var cache = context.Cache;

			var enumerator = cache.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var key = enumerator.Key as string;
				if (key.StartsWith(prefix))
				{
					// With the recipient prefix removed, the key reads {from}|{time}, which is
					// split on '|' into the sender and the sent time.
					var guids = key.Replace(prefix, "");
					var split = guids.Split(new char[] { '|' });
					var FromID = new Guid(split[0]);
					var SentOn = split[1];
					var Message = cache[key] as string;

					result.Add(new ChatMessage { ToID = userid.Value, FromID = FromID, Message = Message, SentOn = SentOn });

					// Each message read is removed from the cache, so it is delivered once.
					cache.Remove(key);
				}
			}

			return result;
		}
	}
}
