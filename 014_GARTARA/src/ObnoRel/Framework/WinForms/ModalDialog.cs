/*
 * Base dialog that keeps OK from closing the form until validation passes. A click on OK goes
 * through OnOkButtonPressed to OnValidateForm, which raises ValidateForm so subclasses can mark
 * bad controls with SetError, and then scans the marks in tab order. Only when no control is
 * marked does it set DialogResult to OK, which ends the modal dialog. Otherwise ValidationFailed
 * lists every mark in a message box. On load, the Help button is hidden when no help file is set,
 * and each validating control has its mark cleared once it passes validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ObnoRel.Framework.WinForms
{
	public class ModalDialog : Form
	{
		public System.Windows.Forms.Button m_OKButton;
		public System.Windows.Forms.Button m_cancelButton;
		protected System.Windows.Forms.HelpProvider m_helpProvider;
		protected System.Windows.Forms.ErrorProvider m_errorProvider;
		public System.Windows.Forms.Button m_helpButton;
		protected System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		private static Regex m_reFldNameExcludedSymbols = new Regex("[&:]");

		[Category("Focus")]
		[Description("Fired when user clicks the OK button. Event handler must call SetError() function to prevent dialog from closing.")]
		public event EventHandler ValidateForm;

		public ModalDialog()
		{
			InitializeComponent();
			// With None, a click on OK does not close the dialog. It closes only when
			// OnValidateForm sets the form's DialogResult to OK.
			m_OKButton.DialogResult = DialogResult.None;
		}

		public static Type MyType
		{
			get
			{
				return typeof(ModalDialog);
			}
		}

		/// <summary>
		/// The assembly that defines ModalDialog itself, even when reached through a subclass.
		/// </summary>
		public static Assembly MyAssembly
		{
			get
			{
				return MyType.Assembly;
			}
		}

		public static String AssemblyName
		{
			get
			{
				return MyAssembly.GetName().Name;
			}
		}

		public bool HasHelpFile
		{
			get
			{
				return m_helpProvider.HelpNamespace != null;
			}
		}

		/// <summary>
		/// The characters GetFieldName strips from label text. Subclasses may override the default
		/// '&amp;' and ':' pattern.
		/// </summary>
		protected virtual Regex FieldNameSpecialSymbols
		{
			get
			{
				return m_reFldNameExcludedSymbols;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_helpProvider = new System.Windows.Forms.HelpProvider();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider();
			this.m_helpButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// m_OKButton
			// 
			this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_OKButton.Location = new System.Drawing.Point(153, 90);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.TabIndex = 1000;
			this.m_OKButton.Text = "OK";
			this.m_OKButton.Click += new System.EventHandler(this.OKorApplyButton_Click);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancelButton.CausesValidation = false;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_cancelButton.Location = new System.Drawing.Point(232, 90);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 1001;
			this.m_cancelButton.Text = "Cancel";
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.m_errorProvider.ContainerControl = this;
			// 
			// m_helpButton
			// 
			this.m_helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_helpButton.CausesValidation = false;
			this.m_helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_helpButton.Location = new System.Drawing.Point(310, 90);
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpButton.TabIndex = 1003;
			this.m_helpButton.Text = "Help";
			this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
			// 
			// ModalDialog
			// 
			this.AcceptButton = this.m_OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(397, 126);
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModalDialog";
			this.m_helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ModalDialog";
			this.ResumeLayout(false);

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (!this.DesignMode)
			{
				// Turning an empty namespace into null makes HasHelpFile false, which hides the
				// Help button.
				if (m_helpProvider.HelpNamespace == String.Empty)
					m_helpProvider.HelpNamespace = null;
				if (!HasHelpFile)
					m_helpButton.Visible = false;
			}

			// Only controls that exist at load are hooked. When such a control passes validation,
			// its error mark is cleared.
			for (Control ctrl = this.GetNextControl(null, true); ctrl != null; ctrl = this.GetNextControl(ctrl, true))
			{
				if (ctrl.CausesValidation)
					ctrl.Validated += new EventHandler(OnValidatedEvent);
			}
		}

		/// <summary>
		/// Returns true only when formatting changed the text. For example, 'Port {0}' with {8080}
		/// gives 'Port 8080' and true, while 'OK' gives 'OK' and false. Null or empty input gives
		/// null and false.
		/// </summary>
		private static bool GetNewPropValue(string oldValue, out string newValue, object[] args)
		{
			if (String.IsNullOrEmpty(oldValue))
			{
				newValue = null;
				return false;
			}
			newValue = String.Format(oldValue, args);
			return newValue != oldValue;
		}

		/// <summary>
		/// Runs each readable and writable string property of ctrl, its tooltip and its help string
		/// through String.Format with args. It then does the same for child controls in tab order,
		/// skipping ActiveX hosts.
		/// </summary>
		private void UpdateControlTextProps(Control ctrl, object[] args)
		{
			string newValue;
			foreach (PropertyInfo prop in ctrl.GetType().GetProperties())
			{
				if (prop.PropertyType == typeof(string) && prop.CanWrite && prop.CanRead)
				{
					string oldValue = prop.GetValue(ctrl, null) as string;
					if (GetNewPropValue(oldValue, out newValue, args))
						prop.SetValue(ctrl, newValue, null);
				}
			}

			if (GetNewPropValue(toolTip.GetToolTip(ctrl), out newValue, args))
				toolTip.SetToolTip(ctrl, newValue);
			if (GetNewPropValue(m_helpProvider.GetHelpString(ctrl), out newValue, args))
				m_helpProvider.SetHelpString(ctrl, newValue);

			for (Control child = ctrl.GetNextControl(null, true); child != null; child = this.GetNextControl(child, true))
			{
				if (!(child is AxHost))
					UpdateControlTextProps(child, args);
			}
		}

		private void OnValidatedEvent(object sender, EventArgs e)
		{
			ClearError((Control)sender);
		}

		private void OKorApplyButton_Click(object sender, EventArgs e)
		{
			OnOkButtonPressed();
		}

		private void m_helpButton_Click(object sender, EventArgs e)
		{
			ShowDialogHelp();
		}

		/// <summary>
		/// The form's controls in tab order, taken before the caller acts on them: Mono's error
		/// provider adds an icon control beside each control it is asked about.
		/// </summary>
		private List<Control> TabOrderControls()
		{
			var controls = new List<Control>();
			for (Control ctrl = this.GetNextControl(null, true); ctrl != null; ctrl = this.GetNextControl(ctrl, true))
				controls.Add(ctrl);
			return controls;
		}

		protected virtual void ValidationFailed()
		{
			// Each marked control's message goes on its own line, in tab order.
			StringBuilder sbMessage = new StringBuilder();
			string strFormat = "{0}";
			foreach (Control ctrl in TabOrderControls())
			{
				string strError = m_errorProvider.GetError(ctrl);
				if (strError.Length > 0)
				{
					if (sbMessage.Length > 0)
						sbMessage.Append("\n");
					sbMessage.AppendFormat(strFormat, strError);
				}
			}

			string strCaption = "Input Validation Failed";
			MessageBox.Show(this, sbMessage.ToString(), strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			this.Focus();
		}

		protected virtual bool OnOkButtonPressed()
		{
			if (!OnValidateForm())
			{
				ValidationFailed();
				return false;
			}
			return true;
		}

		protected virtual void ClearAllErrors()
		{
			foreach (Control ctrl in TabOrderControls())
				ClearError(ctrl);
		}

		/// <summary>
		/// Cancel is set only for a non-empty message. A null or empty message clears the mark and
		/// lets validation pass.
		/// </summary>
		public virtual void SetError(Control ctrl, string strErrMessage, CancelEventArgs e)
		{
			SetError(ctrl, strErrMessage);
			if (!String.IsNullOrEmpty(strErrMessage))
				e.Cancel = true;
		}

		public virtual void SetError(Control ctrl, string strErrMessage)
		{
			// A null or empty message removes the mark instead of setting one.
			if (String.IsNullOrEmpty(strErrMessage))
				ClearError(ctrl);
			else
				m_errorProvider.SetError(ctrl, strErrMessage);
		}

		public virtual void ClearError(Control ctrl)
		{
			m_errorProvider.SetError(ctrl, String.Empty);
		}

		public virtual bool OnValidateForm()
		{
			// Old marks are cleared and OK assumed before handlers run, so only marks set in this
			// run reset the result to None. With no handlers, the result is always OK. The form's
			// DialogResult is set once, at the end: Mono closes a modal form as soon as it is OK.
			ClearAllErrors();
			DialogResult result = DialogResult.OK;

			EventHandler handler = ValidateForm;
			if (handler != null)
			{
				handler(this, new EventArgs());

				// Focus moves to the first marked control in tab order. If the focused control is
				// itself marked, focus stays where it is.
				Control firstInvalid = null;
				foreach (Control ctrl in TabOrderControls())
				{
					if (m_errorProvider.GetError(ctrl).Length > 0)
					{
						result = DialogResult.None;
						if (ctrl.Focused)
						{
							firstInvalid = null;
							break;
						}
						if (firstInvalid == null)
							firstInvalid = ctrl;
					}
				}

				if (firstInvalid != null)
					firstInvalid.Focus();
			}

			DialogResult = result;
			return result == DialogResult.OK;
		}

		public virtual Label GetFieldLabel(Control field)
		{
			// The control just before field in tab order if it is a Label, otherwise null.
			return this.GetNextControl(field, false) as Label;
		}

		public virtual string GetFieldName(Control field)
		{
			Label label = GetFieldLabel(field);
			// For example, the label '&Name:' gives 'Name'. With no label, the control's Name is
			// used.
			return label == null ? field.Name : FieldNameSpecialSymbols.Replace(label.Text, String.Empty);
		}

		public void ShowHelp(HelpNavigator navigator, object param)
		{
			string strHelpFile = m_helpProvider.HelpNamespace;
			// Does nothing when no help file is set.
			if (!String.IsNullOrEmpty(strHelpFile))
				Help.ShowHelp(this, strHelpFile, navigator, param);
		}

		public void ShowDialogHelp()
		{
			ShowHelp(m_helpProvider.GetHelpNavigator(this), m_helpProvider.GetHelpKeyword(this));
		}

		public virtual Control GetFocusedControl()
		{
			for (Control ctrl = this.GetNextControl(null, true); ctrl != null; ctrl = this.GetNextControl(ctrl, true))
			{
				if (ctrl.Focused)
					return ctrl;
			}
			return null;
		}
	}
}
