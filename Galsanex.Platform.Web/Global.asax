<%@ Application Language="C#" %>
<%@ Import Namespace="System.Web.Routing" %>
<%@ Import Namespace="Galsanex.Platform.Application.Handlers" %>
<script runat="server">
    // Routes for the platform's own handlers (Galsanex.Platform.Application's Handlers) and the pages read by route value.
    void Application_Start(object sender, EventArgs e)
    {
        RouteCollection routes = RouteTable.Routes;
        routes.Add(new Route("calendars/single/{TagFilterID}.ics", new GalsanexCalendarFeedRouteHandler()));
        routes.Add(new Route("calendars/single/rss/{TagFilterID}.rss", new GalsanexCalendarFeedRouteHandler()));
        routes.Add(new Route("private/documents/{documentid}", new GalsanexDocumentRouteHandler()));
        routes.Add(new Route("public/documents/{code}/{filename}", new GalsanexDocumentRouteHandler()));
        routes.Add(new Route("api/{module}/{action}", new GalsanexAPIRouteHandler()));
        routes.MapPageRoute("DonationForm", "forms/donation/{title}", "~/forms/donation/Default.aspx");
        routes.MapPageRoute("EmbeddedDonationForm", "forms/embed/donation/{title}", "~/forms/embed/donation/Default.aspx");
    }
</script>
