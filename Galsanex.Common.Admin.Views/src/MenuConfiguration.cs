/*
 * A container configuration for a menu. Type always reads Container, and ContainerType always
 * reads Menu.
 */
using Newtonsoft.Json;
using System;
using System.Web;

namespace Galsanex.Common.Admin.Views
{
	public class MenuConfiguration : ContainerConfiguration
	{
		public override LayoutFieldType Type
		{
			get
			{
				return LayoutFieldType.Container;
			}
		}

		public override ContainerType ContainerType
		{
			get
			{
				return ContainerType.Menu;
			}
			set
			{
				// Unlike the chat and box form setters, this one passes the value to the base, but
				// the getter above still returns Menu.
				base.ContainerType = value;
			}
		}

    }
}
