/*
 * An attribute that adds one setting, a TemplateText string, to FieldConfigurationAttribute.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
	public class TemplateColumnDisplay : FieldConfigurationAttribute
	{
        public string TemplateText { get; set; }
	}

}
