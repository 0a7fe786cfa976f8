namespace Galsanex.Platform.Application
{
	using System;
	
	/// <summary>
	/// SystemClassPair is used to assist with materialization mapping on the Database Views. 
	/// ParentSystemClassID is the SystemClassID that a Record is associated with
	/// and ParentID is the ID of that record.
	/// </summary>
	public class SystemClassPair
	{
		/// <summary>
		/// Both values are stored as given, with no check that the record exists or belongs to that
		/// class.
		/// </summary>
		public SystemClassPair(Guid parentid, int pscid)
		{
			ParentID = parentid;
			ParentSystemClassID = pscid;
		}

		public Guid ParentID { get; set; }
		public int ParentSystemClassID { get; set; }
	}
}
