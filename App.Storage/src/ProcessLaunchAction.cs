using System;
using System.Diagnostics;

namespace App.Storage
{
    internal sealed class ProcessLaunchAction : QueryActionBase
    {
        public ProcessLaunchAction(PropertyList e) : base(e)
        {
        }

        public override void Execute()
        {
            ReportService service = ServiceCache.Instance.GetService(typeof(ReportService)) as ReportService;
            // Name and version are added only when the service is registered.
            if (service != null)
            {
                Host.AddPair("", service.Name);
                Host.AddPair("", service.Version);
            }

            Host[""] = DateTime.Now;
            // Milliseconds since system start; the value wraps after about 24.9 days.
            Host[""] = Environment.TickCount;

            using (Process process = Process.GetCurrentProcess())
            {
                if (process != null)
                    Host[""] = process.StartTime;
            }
        }
    }
}
