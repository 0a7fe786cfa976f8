/*
 * Defines three admin actions: RestoreTesting, BackupLive and BackupOneTime. Each getter builds a
 * new ActionConfiguration on every read. The action calls a method on Connection that is named by
 * a string through MethodInvoke, and it asks for a refresh afterwards. The compiler does not check
 * those names against Connection, so renaming RestoreTestingDB, BackupLiveDB or BackupOneTime
 * there breaks these actions without any build error.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Views
{
    public partial class ClientSettingView : ViewConfiguration
    {
        public ActionConfiguration RestoreTesting
        {
            get
            {
                // A new instance is returned on every read, so a caller that changes it does not
                // affect later reads.
                return new ActionConfiguration
                {
                    Command = "RESTORETESTING",
                    Label = LabelConfiguration.TextAndIcon("Restore Testing Database", "tw-icon-advanced"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Connection), "RestoreTestingDB"),
                    Refresh = true
                };
            }
        }

        public ActionConfiguration BackupLive
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "BACKUPLIVE",
                    Label = LabelConfiguration.TextAndIcon("Backup Production Database", "tw-icon-advanced"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Connection), "BackupLiveDB"),
                    Refresh = true
                };
            }
        }

        public ActionConfiguration BackupOneTime
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "BACKUPONETIME",
                    Label = LabelConfiguration.TextAndIcon("Backup Database One Time", "tw-icon-advanced"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Connection), "BackupOneTime"),
                    Refresh = true
                };
            }
        }
    }
}
