/*
 * Defines a LINQ to SQL data context over the shared database that exposes the world region, world
 * country and user action tables as queryable Table properties. Each constructor passes either a
 * connection string or an IDbConnection to DataContext. The class-wide attribute mapping is used
 * unless a mapping source is supplied.
 */
using System.Data.SqlClient;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application.Data
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="jalmevo_client_shared_db")]
	public class GalsanexSharedDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// One AttributeMappingSource serves all instances, so the attribute-based model is built
		/// once and reused by every context created without its own mapping source.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public GalsanexSharedDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public GalsanexSharedDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public GalsanexSharedDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public GalsanexSharedDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// GetTable returns the table for the mapped entity type; its queries run only when
		/// enumerated.
		/// </summary>
		public System.Data.Linq.Table<tw_WorldRegion> tw_WorldRegions
		{
			get
			{
				return this.GetTable<tw_WorldRegion>();
			}
		}
		
		public System.Data.Linq.Table<tw_WorldCountry> tw_WorldCountries
		{
			get
			{
				return this.GetTable<tw_WorldCountry>();
			}
		}
		
		public System.Data.Linq.Table<tw_UserAction> tw_UserActions
		{
			get
			{
				return this.GetTable<tw_UserAction>();
			}
		}
	}
}
