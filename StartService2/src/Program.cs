using System;
using System.Linq;
using System.ServiceProcess;

namespace StartService2
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Count() == 0)
            {
                System.Console.WriteLine("StartService2 CopyRight by garveRio.");
                System.Console.WriteLine("use status: StartService2 <ServiceName1> <ServiceName2> <ServiceName3> ... <ServiceNameN>");
                return;
            }
            foreach (var sName in args)
            {
                try
                {
                    using (ServiceController service = new ServiceController(sName))
                    {
                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            System.Console.WriteLine("Service:{0} is already running.", service.DisplayName);
                        }
                        else
                        {
                            // Start only sends the start request and returns without waiting, so the
                            // message below reports a request, not a confirmed Running state. A
                            // service in StartPending or StopPending reaches this branch too.
                            service.Start();
                            System.Console.WriteLine("Service:{0} try to update status to Running...", service.DisplayName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as an unknown name or missing rights, is reported here and
                    // the loop continues with the next name.
                    System.Console.WriteLine("error:" + ex.Message);
                }
            }
        }
    }
}
