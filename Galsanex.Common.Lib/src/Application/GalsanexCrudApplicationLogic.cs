/*
 * Declares shortcut generic CRUD logic classes that reuse the entity type T as the full type
 * TFull, so callers pass one fewer type argument. The composite variant also overrides
 * AdditionalSelections and BigGathers to return null.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Passes T again as TFull, so the entity type also serves as the full-row type; it adds no
    /// members of its own.
    /// </summary>
    public class GalsanexCrudApplicationLogicWithComposite<T, Tdata, Tcomposite, TPrimaryKey, Tapp> : GalsanexCrudApplicationLogicWithComposite<T, Tdata, T, Tcomposite, TPrimaryKey, Tapp>
        where T : GalsanexLinqObject<T, Tdata>
        where Tdata : class
        where Tcomposite : class
        where Tapp : class
    {
    }

    public class GalsanexCrudApplicationLogicWithComposite<T, Tdata, TFull, Tcomposite, TPrimaryKey, Tapp> : GalsanexCrudApplicationLogicBase<T, Tdata, TFull, Tapp>
        where T : GalsanexLinqObject<T, Tdata>
        where Tdata : class
        where TFull : class, IGalsanexLinqObject
        where Tcomposite : class
        where Tapp : class
    {
        /// <summary>
        /// By default, do not perform checks on anything added
        /// </summary>
        /// <param name="Context">The Linq DataContext</param>
        /// <returns></returns>
        public override System.Collections.Generic.Dictionary<string, System.Linq.Expressions.Expression<Func<Tdata, object>>> AdditionalSelections(DataContext Context)
        {
            return null;
        }

        /// <summary>
        /// Returns null, so this class supplies no gather expressions over paged results; a
        /// subclass can override it to add some.
        /// </summary>
        public override Dictionary<string, Expression<Func<PagedResult<TFull>, object>>> BigGathers()
        {
            return null;
        }
    }

    /// <summary>
    /// The same shortcut for the non-composite logic: TFull becomes T in the five-argument
    /// GalsanexCrudApplicationLogic.
    /// </summary>
    public class GalsanexCrudApplicationLogic<T, Tdata, TPrimaryKey, Tapp> : GalsanexCrudApplicationLogic<T, Tdata, T, TPrimaryKey, Tapp>
        where T : GalsanexLinqObject<T, Tdata>
        where Tdata : class
        where Tapp : class
    {
    }
}
