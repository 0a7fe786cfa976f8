/*
 * Public calendar built on PublicEventCalendarView in which events open for editing. The
 * edit-target properties return EventView and EDIT and ignore assignments. The items method wraps
 * the parent's method and points each returned item at EventView's EDIT state.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class EditablePublicEventCalendarView : PublicEventCalendarView
    {
        public override Type EventEditViewName
        {
            get
            {
                return typeof(EventView);
            }
            set {
            }
        }

        public override string EventEditStateCommand
        {
            get
            {
                return "EDIT";
            }
            set
            {
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Editable Public Events Calendar";
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                // The parent's method is taken once when this property is read; the lambda then
                // calls it on each request. If the result is not a List<CalendarItem>, the as cast
                // yields null and null is returned.
                MethodConfiguration method = base.ItemsMethodConfiguration;

                return MethodConfiguration.LambdaMethod((p) => {
                
                    List<CalendarItem> items = method.Invoke(p) as List<CalendarItem>;

                    if (items != null)
                    {
                        foreach (CalendarItem c in items)
                        {
                            c.ViewName = typeof(EventView);
                            c.StateCommand = "EDIT";
                        }
                    }

                    return items;
                });
            }
        }
    }
}
