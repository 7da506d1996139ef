/*
 * Settings panel built on MiscAppSettingsControl that moves values between text boxes and typed
 * properties: a ping path, comma-separated dynamic file extensions and one prohibited folder per
 * line. The host should call SetAppDirectory first, because the stored folder decides whether
 * Browse is enabled, is where the file dialog opens, and must exist on disk for ValidateSettings
 * to accept any ping path. ValidateSettings clears old errors, marks each bad field on the
 * inherited errorProvider and returns false if any check failed.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using GARTARA.WinUICommons;

using GARTARA.Configuration;

namespace GARTARA.Explorer.WF.Controls
{
	public class MiscAppSettingsCtrl : MiscAppSettingsControl
	{
		OpenFileDialog pingDocOpenFileDialog;
		public TextBox pingPathTextBox;
		Label pingPathLabel;
		Button browseForPingPathButton;
		Label dynamicFileExtensionsLabel;
		TextBox dynamicFileExTextBox;
		Label label1;
		TextBox prohibitedDirectoriesTextBox;

		/// <summary>
		/// Full path given to SetAppDirectory. While it is null, ValidateSettings rejects every
		/// non-empty ping path.
		/// </summary>
		string appDirectory = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MiscAppSettingsCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		[Browsable(false)]
		public string KeepLoadedUrl
		{
			// An empty box reads as null, and the setter turns null back into empty text, so the
			// two match.
			get	{ return 0 == pingPathTextBox.Text.Length ? null : pingPathTextBox.Text; }
			set
			{
				if( null == value )
					value = String.Empty;
				pingPathTextBox.Text = value;
			}
		}
		 
		public void SetIsApplication( bool isApplication )
		{
			dynamicFileExTextBox.Visible = dynamicFileExtensionsLabel.Visible = isApplication;
		}

		[Browsable(false)]
		public string[] DynamicFileExtensions
		{
			get
			{
				List< string > ret = new List< string >();
				// Each comma-separated piece goes through WebAppConfigEntry.MassageExtension, and
				// pieces it returns null for are dropped.
				foreach( string s in dynamicFileExTextBox.Text.Split(new char[] { ',' }) )
					if( null != s )
					{
						string val = WebAppConfigEntry.MassageExtension(s);
						if( null != val )
							ret.Add(val);
					}
				return ret.ToArray();
			}
			set
			{
				if( null == value || 0 == value.Length )
					dynamicFileExTextBox.Text = String.Empty;
				else
				{
					// Entries that MassageExtension rejects are skipped. The rest are joined with
					// ", ", which the getter splits on again.
					StringBuilder sb = new StringBuilder();
					foreach( string s in value )
					{
						string val = WebAppConfigEntry.MassageExtension(s);
						if( null == val )
							continue;
						if( 0 < sb.Length )
							sb.Append(", ");
						sb.Append(val);
					}
					dynamicFileExTextBox.Text = sb.ToString();
				}
			}
		}

		public void ClearErrors()	{	Utility.ClearErrors( this, errorProvider );	} 

		public bool ValidateSettings()
		{
            ClearErrors();
			
			bool ok = true;
			// The ping path is checked only when the box is visible and not empty; an empty path
			// is allowed.
			if( pingPathTextBox.Visible && 0 < pingPathTextBox.Text.Length && !WebAppConfigEntry.IsValidPingPath(pingPathTextBox.Text) )
			{
				ok = false;
				errorProvider.SetError( pingPathTextBox, Properties.Resources.InvalidPingUrlValidationMsg );
			}
			StringBuilder sb = new StringBuilder();
			// File-name-invalid characters include path separators, so each entry must be a single
			// folder name: "bin" passes, "a\b" fails. All failing entries are quoted and joined
			// into one message.
			char[] invalidChars = Path.GetInvalidFileNameChars();
			foreach( string f in ProhibitedFolders )
				if( 0 <= f.IndexOfAny(invalidChars) )
				{
					if( 0 < sb.Length )
						sb.Append( ", " );
					sb.AppendFormat( "\"{0}\"", f );
				}
			if( 0 < sb.Length )
			{
				ok = false;
				string err = String.Format( Properties.Resources.InvalidProhibitedFolderValidationMsg, sb );
				errorProvider.SetError( prohibitedDirectoriesTextBox, err );
			}
			// This runs even when the box is hidden. SetError keeps one message per control, so it
			// replaces an earlier ping error.
			if( 0 < pingPathTextBox.Text.Length )
				if( null == appDirectory )
				{
					ok = false;
					errorProvider.SetError( pingPathTextBox,  Properties.Resources.AppDirMustBetSetForPingPathValidationMsg );
				}
				else if( !Directory.Exists(appDirectory) )
				{
					ok = false;
					string err = String.Format( Properties.Resources.AppDirDoesntExistValidationmsg, appDirectory );
					errorProvider.SetError( pingPathTextBox, err );
				}

			return ok;
		}

		public System.Collections.Generic.ICollection<string> ProhibitedFolders
		{
			get
			{
				List< string > ret = new List<string>();
				// Blank lines are skipped. Kept lines are added untrimmed, so a line of spaces
				// still counts.
				foreach( string s in prohibitedDirectoriesTextBox.Lines )
					if( !String.IsNullOrEmpty(s) && 0 < s.TrimEnd( new char[] { '\r', '\n' } ).Length )
						ret.Add( s );
				return ret;
			}
			set
			{
				// Null clears the box. Empty entries are skipped, and the rest are joined with
				// CRLF so each appears on its own line.
				if( null == value )
					prohibitedDirectoriesTextBox.Clear();
				else
				{
					StringBuilder sb = new StringBuilder();
					foreach( string s in value )
						if( String.IsNullOrEmpty(s) )
							continue;
						else
						{
							if( 0 < sb.Length )
								sb.Append( "\r\n" );
							sb.Append(s);
						}
					prohibitedDirectoriesTextBox.Text = sb.ToString();
				}
			}
		}

		public void SetAppDirectory( string appDir )
		{
			if( DesignMode )
				return;
			// Stored as a full path, both as the dialog's start folder and for later checks. Null
			// clears both.
			pingDocOpenFileDialog.InitialDirectory = appDirectory = appDir == null ? null : new DirectoryInfo(appDir).FullName;
			UpdateBrowsePingDocButton();
		}

		void UpdateBrowsePingDocButton()
		{
			// Browse is enabled only when a folder is set and exists on disk.
			browseForPingPathButton.Enabled = null != appDirectory && Directory.Exists(appDirectory);
		}

		private void browseForPingPathButton_Click(object sender, EventArgs e)
		{
			if( DialogResult.OK != pingDocOpenFileDialog.ShowDialog( this ) )
				return;
			// Comparison is case-insensitive through lower-casing. Both folders end in a separator
			// for the prefix test, so a sibling folder whose name starts with the app folder's
			// name does not pass.
			string appDir = appDirectory.TrimEnd( '\\', '/' ).ToLowerInvariant();

			FileInfo fiPingDoc = new FileInfo( pingDocOpenFileDialog.FileName );
			string fiStr = fiPingDoc.Directory.FullName.ToLowerInvariant();
			if( !(fiStr + Path.DirectorySeparatorChar).StartsWith( appDir + Path.DirectorySeparatorChar ) )
			{
				string msg = String.Format( Properties.Resources.WrongFolderForPingFileValidationMsg, appDirectory );
				MessageBox.Show( this, msg, Properties.Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
			}
			else
			{
				// The app folder's length is cut from the chosen file's full path and backslashes
				// are turned into slashes. Example: folder C:\Site and file C:\Site\sub\ping.aspx
				// give "/sub/ping.aspx".
				string res = fiPingDoc.FullName.Substring(appDir.Length).Replace( '\\', '/' );
				pingPathTextBox.Text = res;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiscAppSettingsCtrl));
			this.pingPathTextBox = new System.Windows.Forms.TextBox();
			this.browseForPingPathButton = new System.Windows.Forms.Button();
			this.pingDocOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.pingPathLabel = new System.Windows.Forms.Label();
			this.dynamicFileExtensionsLabel = new System.Windows.Forms.Label();
			this.dynamicFileExTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.prohibitedDirectoriesTextBox = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.miscSettingsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// compressionCheckBox
			// 
			this.compressionCheckBox.Checked = true;
			this.compressionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolTip.SetToolTip(this.compressionCheckBox, "When checked, some response types, like HTML, XML and\r\ntext, will be GZIP-compres" +
					"sed if client supports compression.");
			// 
			// staticContentNoAspNetcheckBox
			// 
			this.helpProvider.SetHelpString(this.staticContentNoAspNetcheckBox, "");
			this.helpProvider.SetShowHelp(this.staticContentNoAspNetcheckBox, true);
			this.toolTip.SetToolTip(this.staticContentNoAspNetcheckBox, resources.GetString("staticContentNoAspNetcheckBox.ToolTip"));
			// 
			// impersonateWinUserForStaticContentCheckBox
			// 
			this.impersonateWinUserForStaticContentCheckBox.Text = "I&mpersonate client Windows\r\nuser for static content";
			this.toolTip.SetToolTip(this.impersonateWinUserForStaticContentCheckBox, resources.GetString("impersonateWinUserForStaticContentCheckBox.ToolTip"));
			// 
			// directoryBrowsingCheckBox
			// 
			this.toolTip.SetToolTip(this.directoryBrowsingCheckBox, resources.GetString("directoryBrowsingCheckBox.ToolTip"));
			// 
			// miscSettingsGroupBox
			// 
			this.miscSettingsGroupBox.Location = new System.Drawing.Point(0, 3);
			this.miscSettingsGroupBox.Size = new System.Drawing.Size(181, 133);
			// 
			// pingPathTextBox
			// 
			this.pingPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider.SetHelpString(this.pingPathTextBox, "Not required. Relative path to a document that will be peridocally requested by " +
                    "the server in order to prevent application from unloading. Improves performance" +
                    " at the expense of hight memory usage.");
			this.pingPathTextBox.Location = new System.Drawing.Point(122, 142);
			this.pingPathTextBox.Name = "pingPathTextBox";
			this.helpProvider.SetShowHelp(this.pingPathTextBox, true);
			this.pingPathTextBox.Size = new System.Drawing.Size(230, 20);
			this.pingPathTextBox.TabIndex = 10;
			this.toolTip.SetToolTip(this.pingPathTextBox, "Specify to have application kept in memory\r\neven when it was idling for a while." +
					"\r\nUse F1 for more information.");
			// 
			// browseForPingPathButton
			// 
			this.browseForPingPathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseForPingPathButton.CausesValidation = false;
			this.browseForPingPathButton.Location = new System.Drawing.Point(369, 140);
			this.browseForPingPathButton.Name = "browseForPingPathButton";
			this.browseForPingPathButton.Size = new System.Drawing.Size(62, 23);
			this.browseForPingPathButton.TabIndex = 11;
			this.browseForPingPathButton.Text = "Browse...";
			this.toolTip.SetToolTip(this.browseForPingPathButton, "Select both default document and\r\nfolder with application files.");
			this.browseForPingPathButton.UseVisualStyleBackColor = true;
			this.browseForPingPathButton.Click += new System.EventHandler(this.browseForPingPathButton_Click);
			// 
			// pingDocOpenFileDialog
			// 
			this.pingDocOpenFileDialog.Filter = "All Files (*.*)|*.*";
			this.pingDocOpenFileDialog.RestoreDirectory = true;
			this.pingDocOpenFileDialog.Title = "Select \"ping\" document to keep application in memory";
			// 
			// pingPathLabel
			// 
			this.pingPathLabel.AutoSize = true;
			this.pingPathLabel.Location = new System.Drawing.Point(24, 145);
			this.pingPathLabel.Name = "pingPathLabel";
			this.pingPathLabel.Size = new System.Drawing.Size(97, 13);
			this.pingPathLabel.TabIndex = 9;
			this.pingPathLabel.Text = "Relative &ping URL:";
			// 
			// dynamicFileExtensionsLabel
			// 
			this.dynamicFileExtensionsLabel.AutoSize = true;
			this.dynamicFileExtensionsLabel.Location = new System.Drawing.Point(1, 168);
			this.dynamicFileExtensionsLabel.Name = "dynamicFileExtensionsLabel";
			this.dynamicFileExtensionsLabel.Size = new System.Drawing.Size(120, 13);
			this.dynamicFileExtensionsLabel.TabIndex = 12;
			this.dynamicFileExtensionsLabel.Text = "Dynamic file &extensions:";
			// 
			// dynamicFileExTextBox
			// 
			this.dynamicFileExTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dynamicFileExTextBox.Location = new System.Drawing.Point(3, 184);
			this.dynamicFileExTextBox.Name = "dynamicFileExTextBox";
			this.dynamicFileExTextBox.Size = new System.Drawing.Size(408, 20);
			this.dynamicFileExTextBox.TabIndex = 13;
			this.toolTip.SetToolTip(this.dynamicFileExTextBox, "Comma-delimited list of file extensions\r\nthat are handled by application server." +
					"\r\nAll remaining file extensions are treated\r\nas static resources, like content" +
					" files and\r\ndirectories.");
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(184, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Pro&hibited directories:";
			// 
			// prohibitedDirectoriesTextBox
			// 
			this.prohibitedDirectoriesTextBox.AcceptsReturn = true;
			this.prohibitedDirectoriesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.prohibitedDirectoriesTextBox.Location = new System.Drawing.Point(187, 22);
			this.prohibitedDirectoriesTextBox.Multiline = true;
			this.prohibitedDirectoriesTextBox.Name = "prohibitedDirectoriesTextBox";
			this.prohibitedDirectoriesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.prohibitedDirectoriesTextBox.Size = new System.Drawing.Size(224, 112);
			this.prohibitedDirectoriesTextBox.TabIndex = 15;
			this.toolTip.SetToolTip(this.prohibitedDirectoriesTextBox, "List of folders under site root\r\nfrom which files will never be\r\nsent to the cli" +
					"ent.");
			this.prohibitedDirectoriesTextBox.WordWrap = false;
			// 
			// MiscAppSettingsCtrl
			// 
			this.AllowResponseCompression = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.prohibitedDirectoriesTextBox);
			this.Controls.Add(this.pingPathLabel);
			this.Controls.Add(this.dynamicFileExtensionsLabel);
			this.Controls.Add(this.browseForPingPathButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pingPathTextBox);
			this.Controls.Add(this.dynamicFileExTextBox);
			this.Name = "MiscAppSettingsCtrl";
			this.Size = new System.Drawing.Size(434, 211);
			this.Controls.SetChildIndex(this.dynamicFileExTextBox, 0);
			this.Controls.SetChildIndex(this.pingPathTextBox, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.browseForPingPathButton, 0);
			this.Controls.SetChildIndex(this.dynamicFileExtensionsLabel, 0);
			this.Controls.SetChildIndex(this.pingPathLabel, 0);
			this.Controls.SetChildIndex(this.prohibitedDirectoriesTextBox, 0);
			this.Controls.SetChildIndex(this.miscSettingsGroupBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.miscSettingsGroupBox.ResumeLayout(false);
			this.miscSettingsGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
