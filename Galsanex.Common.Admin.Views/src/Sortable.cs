using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
	/// <summary>
	/// Attribute for a grid field; Allow defaults to true, so a field stays sortable unless Allow
	/// is set false.
	/// </summary>
	public class SortableAttribute : FieldConfigurationAttribute
	{
		public SortableAttribute(bool Allow = true)
		{
			this.Allow = Allow;
		}
		public bool Allow
		{
			get { return _sortable; }
			set { _sortable = value; }
		}
		private bool _sortable = true;
		/// <summary>
		/// Marks the column a grid sorts by when no sort is asked for.
		/// </summary>
		public bool Default { get; set; }
	}
}
