/*
 * Gives a five-type-parameter shorthand for the compound-key CRUD logic base, supplying T again as
 * that base's third type argument and adding no members of its own.
 */
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using System.Transactions;

namespace Galsanex.Common.Lib.Application
{
	public class GalsanexCrudApplicationLogicCompound<T, Tdata, TPrimaryKey0, TPrimaryKey1, Tapp> :
		GalsanexCrudApplicationLogicCompound<T, Tdata, T, TPrimaryKey0, TPrimaryKey1, Tapp>

		where T : GalsanexLinqObject<T, Tdata>
		where Tdata : class
		where Tapp : class
	{
	}
}
