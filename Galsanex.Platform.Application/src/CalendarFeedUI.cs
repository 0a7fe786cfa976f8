/*
 * Holds a calendar feed's title, description and URL for display.
 */
namespace Galsanex.Platform.Application
{
    public class CalendarFeedUI
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }

    }
}
