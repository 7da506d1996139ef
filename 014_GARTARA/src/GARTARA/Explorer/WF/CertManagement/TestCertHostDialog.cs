using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ObnoRel.Framework.WinForms;

namespace GARTARA.Explorer.WF.CertManagement
{
  /// <summary>
  /// Summary description for TestCertHostDialog.
  /// </summary>
  public class TestCertHostDialog : ModalDialog
  {
    Label label1;
    public HostComboBox hostComboBox;
    /// <summary>
    /// Its Enabled state marks a pending first click; its interval is the system double-click time,
    /// set in the constructor.
    /// </summary>
    private System.Windows.Forms.Timer comboDoubleClickTimer;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public TestCertHostDialog()
    {
      //
      // Required for Windows Forms Designer support
      //
      InitializeComponent();
      //
      // Initialize single-click support
      //
      comboDoubleClickTimer.Interval = SystemInformation.DoubleClickTime;
    }

    /// <summary>
    /// Only an empty entry is flagged; any non-empty text passes this check.
    /// </summary>
    private void TestCertHostDialog_ValidateForm(object sender, System.EventArgs e)
    {
      if (hostComboBox.CommonNameSlashHost.Length == 0)
        SetError(hostComboBox, GARTARA.Explorer.WF.Properties.Resources.CNMissingValidationMsg);
    }

    private void hostComboBox_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      HandleMouseDoulbeClick();
    }

    private void HandleMouseDoulbeClick()
    {
      ClearDoubleClickState();

      // An empty entry neither sets a result nor closes the dialog, but the pending click state
      // has already been cleared.
      if (hostComboBox.CommonNameSlashHost.Length > 0)
      {
        DialogResult = DialogResult.OK;
        Close();
      }
    }
    /// <summary>
    /// A second click on the same entry arriving while the timer still runs counts as a
    /// double-click, so a click on the already highlighted entry still confirms it.
    /// </summary>
    private void hostComboBox_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      //
      // This code handles single-click on the highlighted entry
      //
      if (comboDoubleClickTimer.Enabled && prevSelection == hostComboBox.CommonNameSlashHost)
      {
        HandleMouseDoulbeClick();
      }
      else
      {
        prevSelection = hostComboBox.CommonNameSlashHost;

        comboDoubleClickTimer.Enabled = true;
      }
    }

    //
    // This code handles single-click on the highlighted entry
    //
    #region SINGLE & DOUBLE-CLICK SUPPORT
    string prevSelection = string.Empty;
    /// <summary>
    /// Fires once the double-click time passes without a matching second click, ending the window.
    /// </summary>
    private void comboDoubleClickTimer_Tick(object sender, System.EventArgs e)
    {
      ClearDoubleClickState();
    }

    private void ClearDoubleClickState()
    {
      comboDoubleClickTimer.Enabled = false;
      // A null previous selection never equals the non-null entry text, so the next click starts a
      // fresh window instead of confirming.
      prevSelection = null;
    }
    #endregion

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

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.label1 = new System.Windows.Forms.Label();
      this.hostComboBox = new GARTARA.Explorer.WF.HostComboBox();
      this.comboDoubleClickTimer = new System.Windows.Forms.Timer(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // m_OKButton
      // 
      this.m_OKButton.Location = new System.Drawing.Point(16, 146);
      this.m_OKButton.TabIndex = 2;
      // 
      // m_cancelButton
      // 
      this.m_cancelButton.Location = new System.Drawing.Point(95, 146);
      this.m_cancelButton.TabIndex = 3;
      // 
      // m_helpButton
      // 
      this.m_helpButton.Location = new System.Drawing.Point(173, 146);
      this.m_helpButton.TabIndex = 4;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(6, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(240, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Host name or IP address to serve as SSL identity:";
      // 
      // hostComboBox
      // 
      this.hostComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
      this.hostComboBox.FormattingEnabled = true;
      this.hostComboBox.Items.AddRange(new object[] {
            "localhost",
            "127.0.0.1"});
      this.hostComboBox.Location = new System.Drawing.Point(9, 25);
      this.hostComboBox.Name = "hostComboBox";
      this.hostComboBox.Size = new System.Drawing.Size(235, 111);
      this.hostComboBox.TabIndex = 1;
      this.hostComboBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.hostComboBox_MouseClick);
      this.hostComboBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.hostComboBox_MouseDoubleClick);
      // 
      // comboDoubleClickTimer
      // 
      this.comboDoubleClickTimer.Tick += new System.EventHandler(this.comboDoubleClickTimer_Tick);
      // 
      // TestCertHostDialog
      // 
      this.ClientSize = new System.Drawing.Size(260, 182);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.hostComboBox);
      this.m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
      this.Name = "TestCertHostDialog";
      this.m_helpProvider.SetShowHelp(this, true);
      this.Text = "Select Host or IP";
      this.ValidateForm += new System.EventHandler(this.TestCertHostDialog_ValidateForm);
      this.Controls.SetChildIndex(this.hostComboBox, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.m_OKButton, 0);
      this.Controls.SetChildIndex(this.m_cancelButton, 0);
      this.Controls.SetChildIndex(this.m_helpButton, 0);
      ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
