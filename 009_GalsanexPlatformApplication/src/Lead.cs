using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application.Data;
using Newtonsoft.Json;
using System.Data.Linq;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using JalmeVo.Common;

namespace Galsanex.Platform.Application
{
public partial class Lead : GalsanexPlatformObject<Lead, Galsanex.Platform.Application.Data.tw_Lead>
                                          , IFilterable
								          , ITitleExpression<tw_Lead>
{

    public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>
    {

        /// <summary>
        /// Every GetBy method below follows this pattern and differs only in the column name and
        /// the Guid it filters on.
        /// </summary>
        public static PagedResult<Full> GetByHeardAboutID(Guid HeardAboutID, QueryModifier modifier = null)
        {
            // A null modifier is replaced by a new QueryModifier, so the only filter is the one
            // added next.
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            // The filter goes onto the caller's modifier, not a copy, so a modifier reused across
            // calls keeps every filter added before. The Guid is passed in its hyphenated
            // 8-4-4-4-12 text form.
            modifier.AddColumnFilter(new ColumnFilter("HeardAboutID", "System.Guid", HeardAboutID.ToString()));
            return Search(modifier);
        }
        /// <summary>
        /// Creates a Lead with HeardAboutID already set. Each NewWith method does the same for its
        /// own column.
        /// </summary>
        public static Lead NewWithHeardAboutID(Guid HeardAboutID)
        {
            // The key is a plain string, so a misspelled column name is not caught by the
            // compiler.
            Lead d = New(new ParameterDictionary().AddTo("HeardAboutID", HeardAboutID));
            return d;
        }
        public static PagedResult<Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("ProgramID", "System.Guid", ProgramID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithProgramID(Guid ProgramID)
        {
            Lead d = New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
            return d;
        }
        public static PagedResult<Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithStudentID(Guid StudentID)
        {
            Lead d = New(new ParameterDictionary().AddTo("StudentID", StudentID));
            return d;
        }
        public static PagedResult<Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("SuperTermID", "System.Guid", SuperTermID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithSuperTermID(Guid SuperTermID)
        {
            Lead d = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
            return d;
        }
        public static PagedResult<Full> GetByStartingTermID(Guid StartingTermID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("StartingTermID", "System.Guid", StartingTermID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithStartingTermID(Guid StartingTermID)
        {
            Lead d = New(new ParameterDictionary().AddTo("StartingTermID", StartingTermID));
            return d;
        }

    }

}

}
