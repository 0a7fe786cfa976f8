using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Handlers
{
	public class TicketRequestConfiguration
	{
		/// <summary>
		/// Gets or sets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public ParameterDictionary Parameters { get; set; }
		
		/// <summary>
		/// Writes the result to response.
		/// </summary>
		/// <param name="context">The context.</param>
		public void WriteResultToResponse(HttpContext context)
		{
			ValidateParameter.EnsureObjectIsNotNull<ActionRequestConfiguration>(context, "context", "WriteResultToResponse", true);

			// Stores the request parameters and returns an ID for them.
			// GalsanexFrameworkPageHandler later exchanges that ID for the stored data through its
			// ticket value.
			var id = Lib.Tickets.TicketOffice.New(Parameters);

			// The reply has a single ID field, which the client passes back as the ticket.
			var result = new ResultConfiguration(new {
				ID = id
			});

			result.WriteJson(context.Response.Output);
		}
	}
}
