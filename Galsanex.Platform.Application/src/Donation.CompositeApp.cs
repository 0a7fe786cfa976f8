/*
 * Builds, loads and saves donation composites, which pair a donation with a second record holding
 * the same DonationID. Get finds one by parent and donation ID, NewComposite creates and links
 * both parts, and UpdateComposite writes them inside one read-committed transaction.
 */
using System;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	public partial class Donation
	{
		public partial class App : GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Full, Guid, App>
		{
			public static Composite Get(Guid DonationID, Guid ParentID)
			{
				QueryModifier Modifier = new QueryModifier();
				Modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
				Modifier.AddColumnFilter(new ColumnFilter("DonationID", typeof(Guid).FullName, DonationID.ToString()));

				using (var DB = NewDataContext)
				{
					var Q = search_query_composite(DB, Modifier).Select(D => D);

					// Both column filters apply together, and FirstOrDefault yields null when no
					// composite matches.
					return Q.Apply(DB, Modifier).FirstOrDefault();
				}
			}

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
			{
				var Donation = App.New();
				var PersonInfo = New(ParentID, ParentSystemClassID);
				// Gives both records one shared DonationID.
				PersonInfo.DonationID = Donation.DonationID;

				var Composite = new Composite(Donation, PersonInfo);

				return Composite;
			}

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
			{
				var Composite = NewComposite(ParentID, ParentSystemClassID);

				var Trait = TraitAttribute.CreateOn<ExpandsTrait, Donation>(Composite.Target);
				// Without the trait, From is ignored and the plain composite is returned.
				if (Trait != null)
					Composite.ApplyDictionary(Trait.Expand(From));

				return Composite;
			}

			public static ValidationResultCollection UpdateComposite(Composite obj)
			{
				using (var Scope = TransactionHelper.NewReadCommitted())
				{
					var Target = new Donation();
					Target.CopyProperties(obj);

					var Includes = new Donation();
					Includes.CopyProperties(obj);

					var Status = ValidationResultCollection.Success;

					try
					{
						Status += Update(Target);
					}
					catch (FoundSimilar xs)
					{
						// On a similar existing donation, the second update is pointed at that
						// donation's ID rather than failing.
						Includes.DonationID = xs.SimilarObject.GetValue<Guid>("DonationID");
					}

					if (Status.WasSuccessful)
						Status += Update(Includes);

					// Complete is reached only when every update succeeded; otherwise the scope is
					// disposed without it.
					if (Status.WasSuccessful)
						Scope.Complete();

					return Status;
				}
			}
		}
	}
}
