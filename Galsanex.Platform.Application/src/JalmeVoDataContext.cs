using Galsanex.Platform.Application.Data;

namespace JalmeVo.Data
{
    /// <summary>
    /// The data context of the earlier (JalmeVo) data layer, on the same database as the platform.
    /// </summary>
    public class JalmeVoDataContext : System.Data.Linq.DataContext
    {
        public JalmeVoDataContext() : base(Galsanex.Platform.Application.Data.Connection.GetConnectionString()) { }
    }
}
