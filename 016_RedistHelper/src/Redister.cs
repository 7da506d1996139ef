/*
 * Finds the Redist folder beside the running assembly and the prerequisite folders that several
 * installer tools use on this machine. It copies an MSI into each subfolder named in
 * copyToFolderNames under Redist, or deletes the MSIs there. Errors are traced as warnings per
 * folder, not thrown. Each Get...PrereqPath(s) method returns the destination folder or folders it
 * finds, and gives the matching source path under Redist through an out parameter, so a caller can
 * pair one source with its destinations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using GARTARA.Framework;
using Microsoft.Win32;

namespace RedistHelper
{
	public static class Redister
	{
		public const string productName = "ObnoRel Web Server Pro";
		const string redistFolderName = "Redist";
		const string visualStudioRedistFolderName = "Visual Studio";
		const string InstallShieldRedistSrouce = @"InstallShield\ObnoRel Web Server Pro.prq";
		const string AdvancedInstallerRedistSource = @"Advanced Installer\ObnoRel Web Server Pro.aip";
		
		/// <summary>
		/// These subfolders of RedistFolderPath are where CopyMsiToRedistFolders writes and
		/// DeleteRedistMsiFiles clears.
		/// </summary>
		public static readonly string[] copyToFolderNames = new string[] { visualStudioRedistFolderName };
		
		const string x64regKeyPart = @"\Wow6432Node";
		const string vs2008key = @"SOFTWARE\Wow6432Node\Microsoft\GenericBootstrapper\3.5";
		const string vs2010key = @"SOFTWARE\Wow6432Node\Microsoft\GenericBootstrapper\4.0";
		
		#region Public Properties
		/// <summary>
		/// This is the directory of the executing assembly, taken from its Location.
		/// RedistFolderPath and every source path are built from it.
		/// </summary>
		public static DirectoryInfo InstalledDir
		{
			get 
			{
				string exePath = Assembly.GetExecutingAssembly().Location;
				FileInfo fi = new FileInfo(exePath);
				return fi.Directory;
			}
		}

		public static string RedistFolderPath
		{
			get
			{
				return Path.Combine(InstalledDir.FullName, redistFolderName);
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns 0 if msiPath is null or does not exist. Otherwise it returns the number of
		/// folders that received the copy, between 0 and copyToFolderNames.Length, which is 1 with
		/// the current single entry. Existing copies are overwritten.
		/// </summary>
		public static int CopyMsiToRedistFolders(FileInfo msiPath)
		{			
			if (msiPath == null || !msiPath.Exists)
				return 0;

			int copied = 0;
			foreach (string folderName in copyToFolderNames)
			{
				string destPath = Path.Combine(RedistFolderPath, folderName);					
				try
				{					
					if (!Directory.Exists(destPath))
						Directory.CreateDirectory(destPath);
					File.Copy(msiPath.FullName, Path.Combine(destPath,msiPath.Name), true);
					copied++;
				}
				catch (Exception ex)
				{
					// A failure here is logged and the loop moves on, so a caller sees it only as
					// a lower count.
					Trace.TraceWarning("Failed to copy \"{0}\" file to \"{1}\" folder due to\r\n{2}",
						 msiPath.FullName, folderName, ex);
				}
			}
			return copied;
		}

		/// <summary>
		/// Deletes every *.msi file in each copy-to folder and skips folders that do not exist. An
		/// error stops deletion for that folder only.
		/// </summary>
		public static void DeleteRedistMsiFiles()
		{
			foreach (string folderName in copyToFolderNames)
			{
				string toolPath = Path.Combine(RedistFolderPath, folderName);
				try
				{
					DirectoryInfo toolDir = new DirectoryInfo(toolPath);
					if (toolDir.Exists)
					{
						FileInfo[] toolFiles = toolDir.GetFiles("*.msi");
						foreach (FileInfo fileInfo in toolFiles)
						{
							File.Delete(Path.Combine(toolPath,fileInfo.Name));
						}
					}
				}
				catch (Exception ex)
				{
					Trace.TraceWarning("Failed to delete MSI files from  \"{0}\" folder due to\r\n{1}",
						folderName, ex);
				}
			}
		}

		static string GetVS2005PrereqPath()
		{
			// On a 64-bit OS the path is built from the ProgramFiles(x86) variable. Otherwise it
			// uses ProgramFiles.
			string programFilesPath = Environment.GetEnvironmentVariable(SystemUtilites.Is64BitOperatingSystem ? "ProgramFiles(x86)" : "ProgramFiles");
			return  Path.Combine(programFilesPath, @"Microsoft Visual Studio 8\SDK\v2.0\Bootstrapper\Packages");
		}

		/// <summary>
		/// The key constants include the Wow6432Node segment, and on a 32-bit OS it is removed. For
		/// example, vs2008key becomes SOFTWARE\Microsoft\GenericBootstrapper\3.5. The method
		/// returns null if the key or its Path value is missing. Otherwise it returns Path joined
		/// with "Packages".
		/// </summary>
		static string GetBootstrapperPathFromRegistry(string keyName)
		{			
			if (!SystemUtilites.Is64BitOperatingSystem)
				keyName = keyName.Replace(x64regKeyPart, String.Empty);
			
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, false))
			{
				if (key == null)
					return null;

				string path = key.GetValue("Path") as string;

				if (path != null)
					path = Path.Combine(path, "Packages");

				return path;
			}
		}

		/// <summary>
		/// Checks up to three candidates in order: the GetVS2005PrereqPath result, then vs2008key,
		/// then vs2010key. It keeps only folders that exist, so the list can be empty.
		/// </summary>
		public static List<String> GetVisualStudioPrereqPaths(out string sourcePath)
		{
			List<String> prereqPaths = new List<string>();
			string vs2005reqFolder = GetVS2005PrereqPath();

			if (vs2005reqFolder != null && Directory.Exists(vs2005reqFolder))
				prereqPaths.Add(vs2005reqFolder);

			string vs2008path = GetBootstrapperPathFromRegistry(vs2008key);
			if (vs2008path != null && Directory.Exists(vs2008path))
				prereqPaths.Add(vs2008path);

			string vs2010path = GetBootstrapperPathFromRegistry(vs2010key);
			if (vs2010path != null && Directory.Exists(vs2010path))
				prereqPaths.Add(vs2010path);

			sourcePath = Path.Combine(RedistFolderPath, visualStudioRedistFolderName);
			return prereqPaths;
		}

		/// <summary>
		/// Returns one fixed folder under CommonApplicationData without checking that it exists.
		/// The source is the .aip file under Redist.
		/// </summary>
		public static string GetAdvancedInstallerPrereqPath(out string sourcePath)
		{
			sourcePath = Path.Combine(RedistFolderPath, AdvancedInstallerRedistSource);
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				@"Caphyon\Advanced Installer\Prerequisites\ObnoRel Web Server Pro");
		}

		/// <summary>
		/// Scans each direct subfolder of installShieldDirPath. It keeps that subfolder's
		/// SetupPrerequisites folder only when the folder holds at least one .prq file.
		/// </summary>
		public static List<String> GetInstallShieldPrereqPaths(out string sourcePath)
		{
			List<string> prereqPaths = new List<string>();
			string installShieldDirPath = Path.Combine(SystemUtilites.ProgramFilesDir.FullName, "InstallShield");
			DirectoryInfo isDir = new DirectoryInfo(installShieldDirPath);
			if (isDir.Exists)
			{
				DirectoryInfo[] dirs = isDir.GetDirectories();
				foreach (DirectoryInfo dir in dirs)
				{
					string prereqPath = Path.Combine(dir.FullName, "SetupPrerequisites");
					DirectoryInfo prereqDir = new DirectoryInfo(prereqPath);
					if (prereqDir.Exists && prereqDir.GetFiles("*.prq").Length > 0)
						prereqPaths.Add(prereqPath);
				}
			}
			sourcePath = Path.Combine(RedistFolderPath, InstallShieldRedistSrouce);
			return prereqPaths;
		}

		#endregion
	}
}
