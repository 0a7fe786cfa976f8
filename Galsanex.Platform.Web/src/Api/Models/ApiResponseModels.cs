/*
 * Plain data shapes for sync results: an IntegrationSyncResult pairs an integration code with
 * IntegrationActionResult records, each tying a key/value pair and optional external timestamp to
 * a parent object.
 */
using Newtonsoft.Json;
using System;
using Intuit.Ipp.Data;

namespace Galsanex.Platform.Web.Api.Models
{
	public class IntegrationActionResult
	{
		public Guid ParentID { get; set; }
		public int ParentSystemClassID { get; set; }
		public string Namespace { get; set; }
		public string Key { get; set; }
		public string Value { get; set; }
		public int Type { get; set; }
		public string ExternalTimestamp { get; set; }
		public int? ExternalTimestampType { get; set; }
	}

	public class IntegrationSyncResult
	{
		public string IntegrationCode { get; set; }
		public IntegrationActionResult[] Actions { get; set; }
	}
}
