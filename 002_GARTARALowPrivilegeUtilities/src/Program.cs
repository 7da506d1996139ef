namespace GARTARA.LowPrivilegeUtilities {
using System;
using System.ServiceProcess;

static class Program {
	static void Main(string[] args) {
		Service service = new Service ();
		if (Environment.UserInteractive) {
			service.RunDebug(args);
		} else {
			ServiceBase.Run(service);
		}
	}
}
}
