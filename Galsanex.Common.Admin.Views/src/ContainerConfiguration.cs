/*
 * Two container configurations, for a chat and a box form. Each adds Collapsible and Collapsed
 * flags and pins ContainerType to one fixed value.
 */
using Newtonsoft.Json;
using System.Web;

namespace Galsanex.Common.Admin.Views
{
    public class ChatConfiguration : ContainerConfiguration
    {
        public ChatConfiguration() : base() { }
        public bool Collapsible { get; set; }
        public bool Collapsed { get; set; }

        public override ContainerType ContainerType
        {
            get
            {
                return ContainerType.Chat;
            }
            // The setter discards any assigned value, so ContainerType always reads Chat, even
            // after a serializer or caller sets it.
            set
            {
                //ignore
            }
        }
    }

    public class BoxFormConfiguration : ContainerConfiguration
    {
        public BoxFormConfiguration() : base() { }

        public bool Collapsible { get; set; }
        public bool Collapsed { get; set; }

        public override ContainerType ContainerType
        {
            get
            {
                return ContainerType.BoxForm;
            }
            // The setter likewise discards assignments, so this always reads BoxForm.
            set
            {
                //ignore
            }
        }
    }
}
