/*
 * Provides short builder types for horizontal rows. FH wraps a horizontal container whose items
 * are an FFH field list. FastHoriz is a horizontal container at anchor 95 whose Add sets a field's
 * flex as it appends it.
 */
using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class FFH : Fast.Fields.Horizontal
    {
        public FFH()
        {

        }
    }

    public class FH : Fast.Horizontal
    {
        public FH() : base() { }
        public FH(FFH items) : base(items)
        {
                
        } 
        // Lets the row's fields be added by a builder: new FH(x => { x.Add(...); }).
        public FH(System.Action<FFH> build) : this(new FFH())
        {
            // Relies on Items being the FFH passed to the chained constructor; the cast throws if
            // it is not.
            build((FFH)this.Items);
        }
    }

    public class FastHoriz : ContainerConfiguration
    {
        public FastHoriz()
        {
            this.ContainerType = ContainerType.Horizontal;
            this.Size = SizeConfiguration.Anchor95;
            this.Items = new List<LayoutFieldConfiguration>();
        }

        public void Add(LayoutFieldConfiguration item, int Flex)
        {
            FieldConfiguration fc = item as FieldConfiguration;
            // Only field configurations receive the flex; other layout items are appended with
            // their size unchanged.
            if (fc != null) fc.Flex(Flex); 

            this.Items.Add(item);
        }
    }
}
