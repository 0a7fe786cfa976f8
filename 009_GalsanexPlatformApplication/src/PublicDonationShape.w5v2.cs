using System;

namespace Galsanex.Platform.Application
{
public partial class PublicDonationShape
{
	/// <summary>The form the public donation views call: WithReconcile off.</summary>
	public static PublicDonationShape NewWithLoggedInPersonIntact(Guid? DonorProfileID) => NewWithLoggedInPersonIntact(DonorProfileID, false);
}
}
