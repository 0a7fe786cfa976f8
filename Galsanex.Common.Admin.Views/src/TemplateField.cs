/*
 * An attribute with no members beyond those of FieldConfigurationAttribute.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
	public class TemplateFieldAttribute : FieldConfigurationAttribute
	{

	}

}
