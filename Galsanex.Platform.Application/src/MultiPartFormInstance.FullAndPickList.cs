/*
 * Extends MultiPartFormInstance with two nested types: Full, a serializable shape that adds the
 * form title, class ID, description, pages, responsible person and payment and signature HTML; and
 * a pick list. The pick list searches instances with StartedOn as default sorting, optionally
 * filtered to one instance ID, and turns each result into a label/value item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public partial class MultiPartFormInstance
		: GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance>
	{

		#region FinderTypes

		[XmlType("MultiPartFormInstanceFull", Namespace = "https://www.jalmevo.com/schemas/MultiPartFormInstanceFull")]
		public class Full
			: MultiPartFormInstance
			, IExtend<MultiPartFormInstance, Full>
		{
			public Full()
			{

			}

			public Full(object obj)
			{
				// Wraps the single argument in a one-element array so both constructors populate
				// the object through the same Apply call.
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField]
			[NiceName("Multi-Page Form")]
			public string MultiPartFormTitle { get; set; }
			public int? MultiPartFormSystemClassID { get; set; }
			public string Description { get; set; }

			public List<MultiPartFormPage.Full> Pages { get; set; }

            public Guid? ResponsiblePersonID { get; set; }

            public string PaymentHtml { get; set; }

            public string SignatureHtml { get; set; }
        }
		#endregion

		#region Picklist

		public class MultiPartFormInstancePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var pl = new List<PickListItem>();
				var qm = QueryModifier.EnsureDefaultSorting(null, "StartedOn");
				PagedResult<MultiPartFormInstance.Full> records = null;
				var okToSearch = (true);
				// A key that is null or not a ParameterDictionary becomes an empty dictionary, so
				// the search runs without an ID filter.
				var search = key as ParameterDictionary ?? new ParameterDictionary();
				if (search != null && search.ContainsKey("MultiPartFormInstanceID")){
					var id = search["MultiPartFormInstanceID"];
					// A null ID adds no filter.
					if (id != null) qm.AddSearch("MultiPartFormInstanceID", id.ToString());
				}
				if (okToSearch) records = GalsanexCrudApplicationLogicBase<MultiPartFormInstance, tw_MultiPartFormInstance, MultiPartFormInstance.Full, MultiPartFormInstance.App>.Search(qm);
				// Null or zero results give one "None to display" item with a null value, never an
				// empty list.
				if (records == null || records.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				// The label is the StartedOn text and the value is the ID as a string.
				foreach (var r in records) pl.Add(new PickListItem(Convert.ToString(r.StartedOn), Convert.ToString(r.MultiPartFormInstanceID)));
				return pl;
			}

			/// <summary>
			/// The setter discards assignments, so the type stays fixed.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(MultiPartFormInstance); } set { } }
			public override Type FinderType { get { return typeof(MultiPartFormInstanceView); } }
		}
		#endregion
	}
}
