/*
 * Edits a legacy Cassini application's settings in the shared application settings layout, keeping
 * only the physical location and network address pages. The overrides work as a set:
 * SetApplicationAndHost labels the move button, InitFormFields fills the form, and
 * GetConfigFromForm validates and then collects the two pages. The register, unregister and move
 * overrides call the Metabase, using the version flag from IsAspNet1. That flag is set when the
 * current host's ID equals one fixed legacy host ID.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ObnoRel.Framework.Windows;

using GARTARA.Configuration;

namespace GARTARA.Explorer.WF
{
  /// <summary>
  /// Summary description for CassiniAppManagementControl.
  /// </summary>
  public class CassiniAppManagementControl : ApplicationSettingsControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    //
    // Constructors
    //
    public CassiniAppManagementControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Set once at construction, before any fields are filled; RegCassiniApp later reads the port
      // from this same control.
      networkAddressCtrl.SetLegacyCassiniMode(true);

      // Remove UI features not meant for this app type
      appSettingsTabControl.TabPages.Remove(miscSettingsTabPage);
      // Only the physical location and network address pages remain, matching the two pages
      // GetConfigFromForm validates and collects.
      appSettingsTabControl.TabPages.Remove(authTabPage);
    }

    //
    // Methods
    //
    public override void SetApplicationAndHost(ListenEndpoint selectedApp, HostProcessNodeData selectedHost)
    {
      base.SetApplicationAndHost(selectedApp, selectedHost);
      // IsAspNet1 reads the host's config entry, so the label is refreshed only when a host is
      // given; otherwise the button keeps its previous text.
      if (selectedHost != null)
      {
        moveToHostButton.Text = IsAspNet1 ? 
          Properties.Resources.ChangeCassiniAppAspNetVto2 :
          Properties.Resources.ChangeCassiniAppAspNetVto1;
      }
    }

    //
    // Protected Methods
    //
    protected override void InitFormFields()
    {
      // Physical location fields need an application to read from; network address fields are
      // filled in either case.
      if (Application != null)
        InitPhysicalLocationFormFields();

      InitNetworkAddressFormFields();
    }

    /// <summary>
    /// Validation runs physical location first, then network address. The first failing page is
    /// brought to the front and false is returned before anything is collected, so nothing is
    /// collected from a half-valid form.
    /// </summary>
    protected override bool GetConfigFromForm()
    {
      bool isDataValid;

      // Validate subset of settings we need to move this app to another host
      isDataValid = this.appPhysicalLocationCtrl.ValidateSettings();
      if (!isDataValid)
      {
        appSettingsTabControl.SelectedTab = appPhysicalLocationTabPage;
        return false;
      }

      isDataValid = networkAddressCtrl.ValidateSettings();
      if (!isDataValid)
      {
        appSettingsTabControl.SelectedTab = this.networkAddressTabPage;
        return false;
      }

      // Collect physical location settings
      CollectPhysicalLocationSettings();

      // Network Address
      CollectNetworkSettings();

      return true;
    }

    private bool IsAspNet1
    {
      get
      {
        // True only when the current host's ID equals the legacy CLR 1.x host ID; any other host
        // ID gives false.
        System.Guid appPoolId = host.hostConfigEntry.HostID;
        return (appPoolId == 
                AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID);
      }
    }

    /// <summary>
    /// The passed host entry is ignored; the version flag comes from the current host through
    /// IsAspNet1.
    /// </summary>
    protected override void RegisterTheApp(HostProcessConfigEntry hostEntry)
    {
      RegCassiniApp(IsAspNet1);
    }

    private void RegCassiniApp(bool isAspNet1)
    {
      using (new WaitCursor())
      {
        // ID, name, description, directory and default document come from the stored application,
        // but the port comes from the network address editor, so the port currently entered on the
        // form is the one registered.
        Metabase.RegisterLegacyCassiniApp(Application.ID,
                                              isAspNet1,
                                              Application.ApplicationName,
                                              this.networkAddressCtrl.GetCassinAppPort(),
                                              Application.ApplicationDescription,
                                              Application.PhysicalDirectory,
                                              Application.DefaultDocument,
                                              false);
      }
    }

    protected override void UnregTheApp()
    {
      Metabase.UnregisterCassiniApplication(Application.ID);
    }

    /// <summary>
    /// Re-registers the same application with the flag inverted. For example, an app on the 1.x
    /// host (IsAspNet1 true) is registered with false; the button label set in
    /// SetApplicationAndHost is chosen from the same flag.
    /// </summary>
    protected override void MoveToAnotherHost()
    {
      RegCassiniApp(! IsAspNet1);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CassiniAppManagementControl));
      this.authTabPage.SuspendLayout();
      this.miscSettingsTabPage.SuspendLayout();
      this.appSettingsTabControl.SuspendLayout();
      this.networkAddressTabPage.SuspendLayout();
      this.appPhysicalLocationTabPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // authTabPage
      // 
      this.authTabPage.Size = new System.Drawing.Size(552, 217);
      // 
      // miscSettingsTabPage
      // 
      this.miscSettingsTabPage.Size = new System.Drawing.Size(552, 217);
      // 
      // moveToHostButton
      // 
      this.moveToHostButton.Location = new System.Drawing.Point(343, 38);
      this.moveToHostButton.Size = new System.Drawing.Size(125, 39);
      this.moveToHostButton.Text = "Change ASP.NET\r\nto v. 2.0 and 3.x";
      this.toolTip.SetToolTip(this.moveToHostButton, "Move this application to another host process");
      // 
      // appSettingsTabControl
      // 
      this.appSettingsTabControl.Size = new System.Drawing.Size(560, 243);
      // 
      // networkAddressTabPage
      // 
      this.networkAddressTabPage.Size = new System.Drawing.Size(552, 217);
      // 
      // appPhysicalLocationTabPage
      // 
      this.appPhysicalLocationTabPage.Size = new System.Drawing.Size(552, 217);
      // 
      // appPhysicalLocationCtrl
      // 
      this.appPhysicalLocationCtrl.Size = new System.Drawing.Size(546, 211);
      // 
      // networkAddressCtrl
      // 
      this.networkAddressCtrl.ListenAddresses = new GARTARA.Configuration.ListenAddress[] {
            ((GARTARA.Configuration.ListenAddress)(resources.GetObject("networkAddressCtrl.ListenAddresses")))};
      this.networkAddressCtrl.Size = new System.Drawing.Size(546, 211);
      // 
      // miscAppSettingsCtrl
      // 
      this.miscAppSettingsCtrl.DynamicFileExtensions = new string[0];
      this.miscAppSettingsCtrl.ProhibitedFolders = ((System.Collections.Generic.ICollection<string>)(resources.GetObject("miscAppSettingsCtrl.ProhibitedFolders")));
      this.miscAppSettingsCtrl.Size = new System.Drawing.Size(552, 217);
      // 
      // unregAppButton
      // 
      this.unregAppButton.Location = new System.Drawing.Point(468, 38);
      this.toolTip.SetToolTip(this.unregAppButton, "Unregister this application");
      this.toolTip.SetToolTip(this.saveButton, "Save changes in application configuration");
      this.toolTip.SetToolTip(this.revertButton, "Reset form fields to currently saved application configuration data");
      this.toolTip.SetToolTip(this.browseAppButton, "Run the application in default browser.\r\n(Hold SHIFT key to avoid showing menu\r\n" +
              "and browse to the first item in the URL list)");
      // 
      // titleLabel
      // 
      this.titleLabel.Size = new System.Drawing.Size(339, 17);
      this.titleLabel.Text = "Legacy Cassini Site or ASP.NET Application Settings";
      // 
      // fileExplorerControl
      // 
      this.fileExplorerControl.Location = new System.Drawing.Point(0, 341);
      this.fileExplorerControl.Size = new System.Drawing.Size(559, 196);
      // 
      // CassiniAppManagementControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "CassiniAppManagementControl";
      this.Size = new System.Drawing.Size(563, 540);
      this.authTabPage.ResumeLayout(false);
      this.miscSettingsTabPage.ResumeLayout(false);
      this.appSettingsTabControl.ResumeLayout(false);
      this.networkAddressTabPage.ResumeLayout(false);
      this.appPhysicalLocationTabPage.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion
  }
}
