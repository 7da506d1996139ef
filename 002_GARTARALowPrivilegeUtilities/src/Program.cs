/*
 * Runs the service in the console when interactive, otherwise hands it to the service control
 * manager.
 */
namespace GARTARA.LowPrivilegeUtilities {
using System;
using System.ServiceProcess;
using ObnoRel.Framework.Windows;

static class Program {
	static void Main(string[] args) {
		Service service = new Service ();
		if (ServiceUtilities.IsInteractive) {
			service.RunDebug(args);
		} else {
			ServiceBase.Run(service);
		}
	}
}
}
