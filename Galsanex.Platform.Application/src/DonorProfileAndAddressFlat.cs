using System;
namespace Galsanex.Platform.Application
{
/// <summary>
/// Holds a donor profile alongside one of its addresses, carrying both the IDs and the loaded
/// objects with their people.
/// </summary>
public class DonorProfileAndAddressFlat
{
	/// <summary>
	/// {DonorProfileID}-{AddressID} 
	/// </summary>
	public string DonorProfileAddressID {
		get;
		set;
	}

	public string DonorProfileAddressTitle { get; set; }

	public Guid DonorProfileID {
		get;
		set;
	}

	public Guid AddressID {
		get;
		set;
	}

	public DonorProfile DonorProfile {
		get;
		set;
	}

	public Address Address {
		get;
		set;
	}

	/// <summary>
	/// DonorProfile.PersonID
	/// </summary>
	public Person.Full PersonInDonorProfile {
		get;
		set;
	}

	/// <summary>
	/// Person for whom this address is at.
	/// </summary>
	public Person.Full PersonAtAddress {
		get;
		set;
	}
}
}
