/*
 * Sets up a request batch where each target is a person and the batch goes to that person and
 * alerts their guardians, through PersonForGuardiansOfMPFRequestBatchType. Targets are keyed by
 * PersonID, and titles are the person's first and last name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
	public class MultiPartFormRequestBatchTypePeopleSendToGuardiansView : MultiPartFormRequestBatchTypeViewBase
	{

		public override MPFRequestBatchTypeBase BatchType
		{
			get
			{
				return new PersonForGuardiansOfMPFRequestBatchType();
			}
		}

		public override string TargetIDPropertyName
		{
			get
			{
				return "PersonID";
			}
		}

		public override string FormTitle
		{
			get
			{
				return "Request Information from Person and Alert their Guardians";
			}
		}

		public override string TitleMethod(Guid TargetID, string BatchTitle, string MultiPartFormTitle)
		{
			// Loads the person by TargetID; BatchTitle and MultiPartFormTitle are not used.
			var P = Person.App.Get(TargetID);
			return String.Format("{0} {1}", P.Firstname, P.Lastname);
		}

		public override List<Candidate> ProcessCandidate(ParameterDictionary Record)
		{

			// The record's values are applied to a query object. The one candidate it yields takes
			// the person's default email address, and that person is both the original target and
			// the recipient.
			var P = new PersonStandardQueryBasic();
			P.ApplyDictionary(Record);

			var FullName = String.Format("{0} {1}", P.Firstname, P.Lastname);
			return new List<Candidate> { 
					new Candidate {OriginalTargetID = P.PersonID, PersonID = P.PersonID, Name = FullName, EmailAddress = P.DefaultEmailAddressTitle, OriginalTargetName = FullName}
				};

		}

	}



}
