using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using System.Reflection.Emit;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace InstallHelper
{
    /// <summary>
    /// ComVisible(false) keeps this helper out of any type library exported for its assembly.
    /// </summary>
    [ComVisible(false)]
    public static class ComHelper
    {
        /// <summary>
        /// Returns an HRESULT, as RegisterTypeLib below does; RegisterTypelib checks both.
        /// </summary>
        [DllImport("oleaut32.dll", EntryPoint = "LoadTypeLib", SetLastError = true,
            CharSet = CharSet.Auto)]
        private static extern int LoadTypeLib(string filename,
            [MarshalAs(UnmanagedType.IUnknown)] ref object pTypeLib);

        [DllImport("oleaut32.dll", EntryPoint = "RegisterTypeLib", SetLastError = true,
            CharSet = CharSet.Auto)]
        private static extern int RegisterTypeLib(
            [MarshalAs(UnmanagedType.IUnknown)] object pTypeLib,
            string fullpath, string helpdir);

        [DllImport("Kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string fullpath);

        [DllImport("Kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        private static extern int FreeLibrary(IntPtr hModule);

        [DllImport("Kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr handle, string lpprocname);

        private static readonly RegistrationServices comRegHelper = new RegistrationServices();

        //WIN32 ERROR Codes
        private const int WIN32ERROR_ProcNotFound = 127; //0x0000007F;
        private const int WIN32ERROR_FileNotFound = 2;

        /// <summary>
        /// RegistrationServices writes registry entries for the COM-visible types in the assembly.
        /// </summary>
        public static void RegisterComServer(Assembly assembly)
        {
            // RegisterAssembly() is used for registering this Interop assembly
            // For Interop assemblies, CodeBase is never used and is actually disallowed, so the AssemblyRegistrationFlag must be None (0)
            comRegHelper.RegisterAssembly(assembly, AssemblyRegistrationFlags.None);
        }

        public static void UnregisterComServer(Assembly assembly)
        {
            comRegHelper.UnregisterAssembly(assembly);
        }

        /// <summary>
        /// Unregistering first removes stale entries before fresh ones are written.
        /// </summary>
        public static void ReRegisterComServer(Assembly assembly)
        {
            UnregisterComServer(assembly);
            RegisterComServer(assembly);
        }

        public static void CopyToSysFolderANdRegisterComDllIfNecessary(string srcDllPath)
        {
            FileInfo srcdllFinfo = new FileInfo(srcDllPath);

            if (!srcdllFinfo.Exists)
            {
                throw new Exception(string.Format("COM DLL \"{0}\" does not exist.", srcdllFinfo.FullName));
            }

            FileInfo sysdllFinfo = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), srcdllFinfo.Name));

            // An existing file in the system folder is never overwritten, so the copy that gets
            // registered may differ from srcDllPath.
            if (!sysdllFinfo.Exists) // Copy only if there is no dll in the system folder.
            {
                srcdllFinfo.CopyTo(sysdllFinfo.FullName);
            }

            // Registration always uses the system folder path, so the COM entries point there
            // rather than at the source file.
            Register(sysdllFinfo.FullName);
        }

        public static void Register(string comLibrarPath)
        {
            string libraryExt = Path.GetExtension(comLibrarPath).ToLowerInvariant();

            switch (libraryExt)
            {
                case ".tlb":
                    RegisterTypelib(comLibrarPath, false);
                    break;
                case ".exe":
                    RegisterExeServer(comLibrarPath, false);
                    break;
                case ".ocx":
                case ".dll":
                    RegisterDllServer(comLibrarPath);
                    break;
                // Any other extension, or none, is handled as an in-process server.
                default:
                    RegisterDllServer(comLibrarPath);
                    break;
            }
        }

        public static void Unregister(string comLibrarPath)
        {
            string libraryExt = Path.GetExtension(comLibrarPath).ToLowerInvariant();

            switch (libraryExt)
            {
                case ".tlb":
                    RegisterTypelib(comLibrarPath, true);
                    break;
                case ".exe":
                    RegisterExeServer(comLibrarPath, true);
                    break;
                case ".ocx":
                case ".dll":
                    RegisterDllServer(comLibrarPath, true);
                    break;
                default:
                    RegisterDllServer(comLibrarPath, true);
                    break;
            }
        }

        /// <summary>
        /// This overload always throws when the entry point is missing.
        /// </summary>
        public static void RegisterDllServer(string path, bool unregister = false)
        {
            RegisterDllServer(path, unregister, true);
        }

        public static void RegisterDllServer(string path, bool unregister, bool raiseErrorOnFailure)
        {
            IntPtr DllHandle = new System.IntPtr();

            //Load the DLL
            DllHandle = LoadLibrary(path);
            // GetLastWin32Error must be read straight after the call, before any other P/Invoke
            // can overwrite it. SetLastError = true on the import is what makes the value
            // available.
            int lastError = Marshal.GetLastWin32Error();

            // A load counts as failed only when the handle is zero and an error code was also
            // recorded.
            if (DllHandle == IntPtr.Zero && lastError != 0)
            {
                throw new InvalidOperationException("Error loading dll : " + path);
            }

            //Find the exported entry point (DllRegisterServer)
            string entryPoint = "DllRegisterServer";
            string functionDisplayName = "register";

            if (unregister)
            {
                entryPoint = "DllUnregisterServer";
                functionDisplayName = "unregister";
            }

            IntPtr entryPointAddress = GetProcAddress(DllHandle, entryPoint);
            lastError = Marshal.GetLastWin32Error();

            if (entryPointAddress == IntPtr.Zero && lastError != 0)
            {
                // We didn't find an entry point so unload the dll and throw an exception
                FreeLibrary(DllHandle);

                // When raiseErrorOnFailure is false, a DLL without the entry point is skipped
                // quietly, but a DLL that fails to load still throws.
                if (raiseErrorOnFailure)
                {
                    string message = string.Format("Error {0}ing dll. {1} has no {2} function.", functionDisplayName, path, entryPoint);
                    throw new InvalidOperationException(message);// DllRegisterServer or DllUnregisterServer not found
                }
                else
                {
                    return;
                }
            }

            //Got it so free the dll from memory; the handle is spent, so finally does not free it again
            FreeLibrary(DllHandle);
            lastError = Marshal.GetLastWin32Error();
            DllHandle = IntPtr.Zero;

            // The entry point is called through a P/Invoke method emitted at run time, because the
            // DLL path is only known now and a static DllImport needs a constant library name.
            try
            {
                //Create a dynamic wrapper with fresh memory to the exported entry point function of the dll;
                //a failure HRESULT that it returns is thrown
                Marshal.ThrowExceptionForHR((int)DynamicPInvoke.DynamicDllFuncInvoke(path, entryPoint));
            }
            catch(Exception ex)
            {
                string message = "Error during registration " + ex.Message;
                throw new InvalidOperationException(message);
            }
            finally
            {
                if (DllHandle != IntPtr.Zero)
                {
                    FreeLibrary(DllHandle);
                }
            }
        }

        private static class DynamicPInvoke
        {

            public static object DynamicDllFuncInvoke(string fileName, string methodName)
            {
                // DllRegisterServer and DllUnregisterServer take no arguments and return an
                // HRESULT, so the emitted signature is an int with no parameters.
                Type retValType = typeof(System.Int32);
                Type[] paramTypes = null;
                object[] paramValues = null;

                // Use the AssemblyBuilder and MethodBuilder to create the DynamicMethod as a global method of 
                // a dynamic assembly

                var assemblyname = new AssemblyName();
                // Each call defines a new dynamic assembly with this same name in the current
                // AppDomain. With Run access it stays loaded for the life of the domain.
                assemblyname.Name = "dllRegAssembly";

                AssemblyBuilder dynamicAsm = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyname, AssemblyBuilderAccess.Run);

                // All P/Invoke methods must be global methods of a Module- 
                // they cannot be either a method of a Class or a method of an inteface.

                ModuleBuilder tempModule = dynamicAsm.DefineDynamicModule("tempModule");

                //Method attributes are: DLLImport, Assembly access and the method is static
                MethodAttributes attr = MethodAttributes.PinvokeImpl |
                MethodAttributes.Static | MethodAttributes.FamANDAssem | MethodAttributes.Family;

                //Define the p/Invoke method

                tempModule.DefinePInvokeMethod(
                                                methodName,
                                                fileName, attr, CallingConventions.Standard, retValType,
                                                paramTypes, CallingConvention.Winapi, CharSet.Ansi);

                //This method completes the type definition.
                tempModule.CreateGlobalFunctions();

                // CreateGlobalFunctions must run before GetMethod, otherwise the global method is
                // not yet visible on the module.
                MethodInfo meth = tempModule.GetMethod(methodName);

                // The boxed HRESULT is returned to the caller, which checks it.
                return meth.Invoke(null, paramValues); //This invokes the dynamically created global p/Invoke method and returns
            }

        }

        public static void RegisterTypelib(string path, bool unregister)
        {
            object typeLib = new object();
            int errCode = 0;

            errCode = LoadTypeLib(path, ref typeLib);//Load the typelib

            if (errCode != 0 || typeLib == null)
            {
                throw new InvalidOperationException("Error loading typelib " + path);
            }

            // For unregister, the typelib is only loaded to check that it is readable, and nothing
            // is removed from the registry.
            if (unregister)
            {
                return;
            }

            errCode = RegisterTypeLib(typeLib, path, null);//Register the typelib


            if (errCode != 0)
            {
                throw new InvalidOperationException("Error registering typelib " + path);
            }
        }

        public static void RegisterExeServer(string path, bool unregister)
        {
            //Create a process instance that runs the server executable

            Process server = new Process();
            server.StartInfo.FileName = path;

            if (unregister)
            {
                // The path is the FileName only; the server gets the switch alone.
                server.StartInfo.Arguments = "/unregserver";
            }
            else
            {
                server.StartInfo.Arguments = "/regserver";
            }

            // Both streams are redirected so the server's text can be read back. Redirection
            // requires UseShellExecute to be false.
            server.StartInfo.RedirectStandardOutput = true;
            server.StartInfo.RedirectStandardError = true;
            server.StartInfo.UseShellExecute = false;
            // The working directory is the server's own folder, so relative paths the server uses
            // resolve beside it.
            server.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(path);

            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(" Error Registering " + path + e.Message);
            }

            // Both streams are read while the server runs, so that a full pipe cannot block it.
            var errText = server.StandardError.ReadToEndAsync();
            var outText = server.StandardOutput.ReadToEndAsync();

            //Wait to exit
            bool exited = server.WaitForExit(5000);

            //The server didn't register lets check for timeout
            if (!exited || !server.HasExited)
            {
                // A server still running after 5000 ms is killed and treated as not being a COM
                // server.
                server.Kill();
                throw new InvalidOperationException(" Error " + path + " is not a COM server");
            }

            //No problems registering so its a COM there are no return values or output
            //However if the server doesn't support them then the regsrv outputs to error
            //Check it and return
            string errorOutput = errText.Result;

            // Any text on standard error counts as a failure, whatever the exit code.
            if (errorOutput.Length > 0)
            {
                throw new InvalidOperationException(" Error " + path + " doesn't support the /regserver option" + Environment.NewLine + "Error: " + errorOutput);
            }

            string output = outText.Result;

            // Standard output is treated the same way, because a server that registers correctly
            // is expected to print nothing.
            if (output.Length > 0)
            {
                throw new InvalidOperationException(" Error " + path + " doesn't support the /regserver option" + Environment.NewLine + "Error: " + output);
            }
        }
    }
}
