/*
 * Request parameter models for the web API. Every model derives from ApiParametersBase. That base
 * class checks the IntegrationCode, writing a 422 response when the check fails, and builds help
 * listings by reflecting over the model's own properties and their attributes. The generic read
 * model turns property values that match properties of the entity type T, plus the free-text
 * Search, into filters and searches on a QueryModifier. Both generic models get
 * ObjectSystemClassID by creating a throwaway T.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Common.Admin.Views;
using System.Web;
using Required = Newtonsoft.Json.Required;

namespace Galsanex.Platform.Web.Api
{
	public class ApiParametersBase : ICloneable
	{
		[JsonProperty(Required = Required.Always)]
		[ApiHelpText(HelpText = "Specifies which external system is accessing JalmeVo API. (QUICKBOOKS_DESKTOP, QUICKBOOKS_ONLINE, CANVAS")]
		public string IntegrationCode { get; set; }
		[ApiHelpText(HelpText = "Set to True to see this response!")]
		public bool? Help { get; set; }

		/// <summary>
		/// Returns false after writing a 422 status and a message listing the valid codes. A
		/// missing code and an unknown code get different messages. The caller is expected to stop
		/// handling the request on false, because the response body has already been written.
		/// </summary>
		public bool Validate(HttpContext context)
		{
			if (!IntegrationCodePickList.Validate(IntegrationCode))
			{
				context.Response.StatusCode = 422;
				if (!string.IsNullOrEmpty(IntegrationCode))
					context.Response.Write($"Integration Code {IntegrationCode} is not a valid Integration Code. Valid Integration codes: {string.Join(", ", IntegrationCodePickList.GetIntegrationCodes())}");
				else
					context.Response.Write($"An Integration Code is required. Valid Integration codes: {string.Join(", ", IntegrationCodePickList.GetIntegrationCodes())}");
				return false;
			}
			return true;
		}

		/// <summary>
		/// MemberwiseClone is shallow, so a clone shares reference-typed members such as a read
		/// model's Modifier with the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Lists every public property of the runtime type, including inherited ones. A property
		/// with no ApiHelpText attribute still appears, with only its name and Required flag. A
		/// property marked IgnoreOnHelp is left out entirely.
		/// </summary>
		public List<ApiHelpText> HelpText()
		{
			var retVal = new List<ApiHelpText>();
			var thisType = this.GetType();
			var thisProps = thisType.GetProperties();

			foreach (var prop in thisProps)
			{
				var item = new ApiHelpText();
				item.Name = prop.Name;

				if (prop.HasCustomAttribute(typeof(ApiHelpTextAttribute)))
				{

					var custAttrib = prop.GetCustomAttribute(typeof(ApiHelpTextAttribute)) as ApiHelpTextAttribute;
					if (custAttrib.IgnoreOnHelp)
					{
						continue;
					}
					var propType = prop.PropertyType;
					// A List<X> property is expanded one level deep. This happens only when it has
					// an ApiHelpText attribute. Activator.CreateInstance needs X to have a public
					// parameterless constructor.
					if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(List<>))
					{
						Type itemType = prop.PropertyType.GetGenericArguments()[0];
						var typeInstance = Activator.CreateInstance(itemType);
						item.Properties = new List<ApiHelpText>();

						foreach (var prop2 in typeInstance.GetType().GetProperties())
						{
							var item2 = new ApiHelpText();
							item2.Name = prop2.Name;

							if (prop2.HasCustomAttribute(typeof(ApiHelpTextAttribute)))
							{
								var custAttrib2 = prop2.GetCustomAttribute(typeof(ApiHelpTextAttribute)) as ApiHelpTextAttribute;
								if (custAttrib2.IgnoreOnHelp)
								{
									continue;
								}
								item2.HelpText = custAttrib2.HelpText;
							}

							if (prop2.HasCustomAttribute(typeof(JsonPropertyAttribute)))
							{
								var jsonPropAttrib2 = (prop2.GetCustomAttribute(typeof(JsonPropertyAttribute)) as JsonPropertyAttribute);
								if (jsonPropAttrib2.Required == Required.Always)
								{
									item2.Required = true;
								}
							}

							item.Properties.Add(item2);
						}
					}
					item.HelpText = custAttrib.HelpText;

				}

				if (prop.HasCustomAttribute(typeof(JsonPropertyAttribute)))
				{
					var jsonPropAttrib = (prop.GetCustomAttribute(typeof(JsonPropertyAttribute)) as JsonPropertyAttribute);
					// Only Required.Always counts as required. AllowNull and DisallowNull leave
					// Required false.
					if (jsonPropAttrib.Required == Required.Always)
					{
						item.Required = true;
					}
				}
				retVal.Add(item);
			}
			return retVal;
		}
	}

	public class ApiSetParameters : ApiParametersBase
	{
		[ApiHelpText(HelpText = "Optional Note for the event record")]
		public string EventNote { get; set; }
		[ApiHelpText(HelpText = "Name of the Outside Source")]
		public string OccurredVia { get; set; }
		[ApiHelpText(HelpText = "Outside source namespace")]
		public string OccurredViaNamespace { get; set; }
		[ApiHelpText(HelpText = "Outside source version")]
		public string OccurredViaVersion { get; set; }
	}

	public class ApiSetParameters<T> : ApiSetParameters where T : class, IGalsanexPlatformObject, new()
	{
		public ApiSetParameters()
		{
		}

		public ApiSetParameters(ApiSetParameters<T> obj)
		{
			ApplicationCommon.Apply(this, obj);
		}
		[ApiHelpText(HelpText = "System Class ID", IgnoreOnHelp = true)]
		public int ObjectSystemClassID
		{
			// Each read creates a fresh T just to ask for its class id, so T's constructor runs
			// every time.
			get
			{
				T instance = new T();
				return instance.GetSystemClassId();
			}
		}
	}

	public class ApiGetParameters : ApiParametersBase
	{
		[ApiHelpText(HelpText = "Primary Key Guid for the Object you wish to return")]
		public Guid? ObjectID { get { return _ObjectID; } set { this._ObjectID = value; } }

		/// <summary>
		/// Protected backing store for ObjectID, so subclasses can set the id without going through
		/// the public setter.
		/// </summary>
		protected Guid? _ObjectID { get; set; }
		[ApiHelpText(HelpText = "Text to search on, obeys the same search rules as JalmeVo Grid")]
		public string Search { get; set; }
		[ApiHelpText(HelpText = "True: Only Return results which were synched at one point, but are currently marked Out of Sync. False/Empty: No affect on results")]
		public bool? ShowOnlyChanged { get; set; }
		[ApiHelpText(HelpText = "True: Only return results that are synched. False: Only return results that are marked Out of Sync, or have no mapping yet. Empty: No affect on results")]
		public bool? IncludeSynched { get; set; }
		[JsonIgnore]
		public QueryModifier Modifier { get; set; } = new QueryModifier();
	}

	public class ApiGetParameters<T> : ApiGetParameters where T : class, IGalsanexPlatformObject, new()
	{
		public ApiGetParameters()
		{
		}

		public ApiGetParameters(ApiGetParameters<T> obj)
		{
			// Apply runs first so that the reflection loop below reads whatever values it leaves
			// on this. Modifier is then replaced so filters are not added to a QueryModifier
			// shared with obj.
			ApplicationCommon.Apply(this, obj);
			Modifier = new QueryModifier();
			var paramType = this.GetType();
			var thisParams = paramType.GetProperties();
			// Entity properties come from the first generic argument of the runtime type's direct
			// base. This expects a subclass whose base is the closed ApiGetParameters<T>.
			var dbProps = paramType.BaseType.GetGenericArguments()[0].GetProperties().ToList();
			

			foreach (var param in thisParams)
			{
				var value = param.GetValue(this, null);
				// Any non-null property of this that shares a name with an entity property becomes
				// a column filter. For example, Name = "Smith" on an entity with a Name property
				// gives ColumnFilter("Name", "String", "Smith"). ObjectSystemClassID is an int, so
				// it is never null and is filtered whenever the entity has a property of that
				// name.
				if (value != null && dbProps.Select(x => x.Name).Contains(param.Name))
				{
					Modifier.AddColumnFilter(new ColumnFilter(param.Name, param.PropertyType.Name, value.ToString()));
				}
			}

			// Search is read from obj rather than this. The term is added once for each entity
			// property marked Searchable, and an empty or null term adds nothing.
			if (!string.IsNullOrEmpty(obj.Search))
			{
				foreach (var prop in dbProps.Where(x => x.HasCustomAttribute(typeof(SearchableAttribute))))
				{
					Modifier.AddSearch(prop.Name, obj.Search);
				}
			}
		}
		[ApiHelpText(HelpText = "System Class ID", IgnoreOnHelp = true)]
		public int ObjectSystemClassID
		{
			get
			{
				T instance = new T();
				return instance.GetSystemClassId();
			}
		}
	}
}
