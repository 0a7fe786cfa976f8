/*
 * Finds and caches one instance of each invoice line item type. On first call it reflects over the
 * assembly that defines Person and creates an instance of every type whose direct base is
 * InvoiceLineItemTypeBase, sorted by Title. Later calls return the same cached list. A subclass of
 * a subclass is not picked up, and each direct subclass needs a parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application {
	public abstract class InvoiceLineItemTypeBase {
		public abstract string Title { get; }
		public abstract string Abbreviation { get; }
		public abstract string Code { get; }
		public abstract int Order { get; }



		private static List<InvoiceLineItemTypeBase> _all_types = null;
		public static List<InvoiceLineItemTypeBase> GetAllTypes() {
			if (_all_types == null) {
				var referenced = Assembly.GetAssembly(typeof(Person)).GetTypes().Where(x => x.BaseType == typeof(InvoiceLineItemTypeBase)).Select(x => Activator.CreateInstance(x) as InvoiceLineItemTypeBase).OrderBy(x => x.Title).ToList();

				_all_types = referenced.ToList();
			}
			return _all_types;
		}
	}
}
