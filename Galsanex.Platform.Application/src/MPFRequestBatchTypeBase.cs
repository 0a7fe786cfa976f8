/*
 * Abstract contract for a multi-part form request batch type. Each subclass supplies a fixed ID,
 * title, system class number and datasource, along with a query that limits which person IDs apply
 * for a given person.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;
using Galsanex.Platform.Application.Datasources;
namespace Galsanex.Platform.Application
{
    #region class MPFRequestBatchTypeBase
    public abstract class MPFRequestBatchTypeBase
    {
        #region Public Properties
        public abstract Guid MPFRequestBatchTypeID
        {
            get;
        }
        public abstract string Title
        {
            get;
        }
        public abstract int SystemClassID
        {
            get;
        }
        public abstract IGalsanexDatasource Datasource
        {
            get;
        }
        #endregion

        #region Public Methods
        #region Implement Public Methods
        /// <summary>
        /// Returns an IQueryable built on the supplied DataContext, so the caller can compose it
        /// into a larger query before it runs.
        /// </summary>
        public abstract IQueryable<Guid> CanViewPersonIDsWhereClause(DataContext Context, Guid PersonID);
        #endregion
        #endregion
    }
    #endregion
}
