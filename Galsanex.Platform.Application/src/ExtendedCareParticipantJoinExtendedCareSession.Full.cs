using System;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;


using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public partial class ExtendedCareParticipantJoinExtendedCareSession
	{
		/// <summary>
		/// Full is a concept inside the Galsanex Framework that defines a tunneled
		/// connection to additional Securable properties.  Normally not used because
		/// of the extra cost involved.  Instead see <seealso cref="GalsanexCrudApplicationLogic<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, System.Guid, ExtendedCareParticipantJoinExtendedCareSession.App>"/>
		/// for more details.
		/// </summary>
		[XmlType("ExtendedCareParticipantJoinExtendedCareSessionFull", Namespace = "https://www.vendor.example/schemas/ExtendedCareParticipantJoinExtendedCareSessionFull")]
		public class Full : ExtendedCareParticipantJoinExtendedCareSession, IExtend<ExtendedCareParticipantJoinExtendedCareSession, Full>
		{
			#region Constructors
			/// <summary>
			/// Constructor, this constructor is used to create an
			/// empty Full object.
			/// </summary>
			/// <returns><see cref="Galsanex.Common.Lib.Application.GalsanexObject`2"/></returns>
            public Full() 
                : base() 
			{
			}

			/// <summary>
			/// Constructor, this constructor is used to create a
			/// Full object and populate it from the values of the one passed
			/// to it.
			/// </summary>
			/// <param name="obj"><see cref="System.Object"/></param>
			/// <returns><see cref="Galsanex.Common.Lib.Application.GalsanexObject`2"/></returns>
            public Full(Object obj) 
                : base()
            {
                // Copies the values of obj onto this Full. NewForParticipant uses this to turn a
                // plain New record into a Full. The title properties below are named to match the
                // third argument of the ForeignKey attributes. PersonTitle, Firstname and Lastname
                // match the AdditionalSelections keys, which is how they get their derived values.
                ApplicationCommon.Apply(this, obj);               
            }
			/// <summary>
			/// Constructor, this constructor is used to create a
			/// Full object and populate it from the values of the ones passed
			/// to it.
			/// </summary>
			/// <param name="args"><see cref="System.Object []"/></param>
			/// <returns><see cref="Galsanex.Common.Lib.Application.GalsanexObject`2"/></returns>
            public Full(Object[] args)
                : base()
            {
				// Same as the single-object constructor, except the values come from each element
				// of args.
				ApplicationCommon.Apply(this, args);               
            }
			#endregion Constructors

			#region Derived Properties
			#region iTunnel Properties
			/// <summary>
			/// PreferredExtendedCareSessionGroupTitle
			///
			/// A jalmeVo tw_ExtendedCareParticipantJoinExtendedCareSession is defined by the
			/// following properties.
			/// </summary>
			[DataField]
			[NiceName("Preferred Extended Care Session Group")]
			public String PreferredExtendedCareSessionGroupTitle { get; set; }

			/// <summary>
			/// MultiPartFormInstanceTitle
			///
			/// A jalmeVo tw_ExtendedCareParticipantJoinExtendedCareSession is defined by the
			/// following properties.
			/// </summary>
			[DataField]
			[NiceName("Multi Part Form Instance")]
			public String MultiPartFormInstanceTitle { get; set; }

			/// <summary>
			/// ExtendedCareSessionTitle
			///
			/// A jalmeVo tw_ExtendedCareParticipantJoinExtendedCareSession is defined by the
			/// following properties.
			/// </summary>
			[DataField]
			[NiceName("Extended Care Session")]
			public String ExtendedCareSessionTitle { get; set; }

			/// <summary>
			/// ExtendedCareParticipantTitle
			///
			/// A jalmeVo tw_ExtendedCareParticipantJoinExtendedCareSession is defined by the
			/// following properties.
			/// </summary>
			[DataField]
			[NiceName("Extended Care Participant1")]
			public String ExtendedCareParticipantTitle { get; set; }

			/// <summary>
			/// Participant
			///
			/// A jalmeVo tw_ExtendedCareParticipantJoinExtendedCareSession is defined by the
			/// following properties.
			/// </summary>
			[NiceName("Participant")]
			public String PersonTitle { get; set; }

			/// <summary>
			/// Firstname
			///
			/// A jalmeVo tw_ExtendedCareParticipantJoinExtendedCareSession is defined by the
			/// following properties.
			/// </summary>
			public String Firstname { get; set; }

			/// <summary>
			/// Lastname
			///
			/// A jalmeVo tw_ExtendedCareParticipantJoinExtendedCareSession is defined by the
			/// following properties.
			/// </summary>
			public String Lastname { get; set; }
			#endregion iTunnel Properties
		    #endregion Derived Properties
		}
	}
}
