/*
 * Pick list bound to the join type. It reports that type as the one it operates on and the join
 * record view as its finder type.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class ExtendedCareParticipantJoinExtendedCareSession
    {
    	public class ExtendedCareParticipantJoinExtendedCareSessionPickList : PickList
    	{
    		public override List<PickListItem> GetItems(object key)
    		{
    			ParameterDictionary pd = key as ParameterDictionary;
    			return null;
    		}

    		/// <summary>
    		/// The empty setter keeps OperatingOnType fixed, whatever value is assigned.
    		/// </summary>
    		public override Type OperatingOnType { get => typeof(ExtendedCareParticipantJoinExtendedCareSession); set { } }

    		public override Type FinderType { get => typeof(Galsanex.Platform.Application.Views.ExtendedCareParticipantJoinExtendedCareSessionView); }
    	}
    }
}
