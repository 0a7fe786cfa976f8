/*
 * Extends the scale item with GradebookTitle, the title of its gradebook, and this is the type
 * that App's searches return. The object and array constructors fill the instance through
 * ApplicationCommon.Apply.
 */
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	public partial class GradebookScaleItem
	{
		[XmlTypeAttribute(TypeName = "GradebookScaleItemFull", Namespace = "https://www.school-platform.example/schemas/GradebookScaleItemFull")]
		public class Full : GradebookScaleItem, IExtend<GradebookScaleItem, Full>
		{
			public Full() : base() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
			[DataField]
			[NiceName("Gradebook")]
			public string GradebookTitle { get; set; }
		}
	}
}
