/*
 * A user control that edits one redirect: a destination URL typed as text, an HTTP status picked
 * from three radio buttons whose Tag holds the number (301, 302, 307), and a flag to send every
 * source to that one URL. The properties convert between these widgets and Uri, RedirectCode and
 * bool values. ValidateSettings marks URL errors through the error provider and should run before
 * RedirectionUrl is read at run time.
 */
using System;
using System.Windows.Forms;
using GARTARA.Configuration;
using System.ComponentModel;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// User control for URL redirection setup.
    /// </summary>
    public partial class RedirectionDestCtrl : UserControl
    {
        /// <summary>
        /// Array of the code radio buttons.
        /// </summary>
        private RadioButton[] redirCodeRadios = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RedirectionDestCtrl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the buttons; array order is the order
            // the code getter checks them in.
            redirCodeRadios = new System.Windows.Forms.RadioButton[] { redirPermCodeRadioButton, redirFoundCodeRadioButton, redirTempCodeRadioButton };
        }

        /// <summary>
        /// Gets and sets Redirection URL.
        /// </summary>
        [Browsable(false)]
        public Uri RedirectionUrl
        {
            get
            {
                // Only in design mode does empty or malformed text yield null; at run time such
                // text reaches the Uri constructor, which throws.
                if (DesignMode && !IsValidUri(this.redirToUrlTextBox.Text))
                    return null;
                return new Uri(this.redirToUrlTextBox.Text);
            }
            set
            {
                if (value == null)
                    this.redirToUrlTextBox.Text = string.Empty;
                else
                    this.redirToUrlTextBox.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets and sets Redirection code.
        /// </summary>
        [Browsable(false)]
        public RedirectCode RedirectionCode
        {
            get
            {
                // Guards designer reads that happen before the constructor fills the array; 301
                // matches the button checked by default.
                if (redirCodeRadios == null && DesignMode)
                    return RedirectCode.MovedPermanently301;

                // Tag "302" parses to 302, which is cast to RedirectCode; the first checked button
                // wins.
                foreach (RadioButton rb in redirCodeRadios)
                    if (rb.Checked)
                        return (RedirectCode)int.Parse(rb.Tag.ToString());

                throw new Exception("At least one redirection code radio-button needs to be checked.");
            }
            set
            {
                if (redirCodeRadios == null)
                    return;

                foreach (RadioButton rb in redirCodeRadios)
                {
                    // A value matching no Tag leaves the current selection unchanged; checking one
                    // button clears the others in the group.
                    if ((int)value == int.Parse(rb.Tag.ToString()))
                    {
                        rb.Checked = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the checked state of the 'Reidrect all to one' checkbox.
        /// </summary>
        [Browsable(false)]
        public bool ReidrectAllToOne
        {
            get { return this.redirAllToOneCheckBox.Checked; }
            set { this.redirAllToOneCheckBox.Checked = value; }
        }

        #region Private methods

        /// <summary>
        /// The Uri(string) constructor needs an absolute URI, so relative text such as "page.html"
        /// counts as invalid.
        /// </summary>
        private static bool IsValidUri(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            try
            {
                new Uri(url);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Public methods

        public void ClearErrors()
        {
            Utility.ClearErrors(this, this.errorProvider);
        }

        public bool ValidateSettings()
        {
            // Removes old messages so a corrected field stops showing its error.
            ClearErrors();
            bool allOk = true;

            // Empty and malformed text get different messages, and only one of them is set per
            // call.
            if (this.redirToUrlTextBox.Text.Length == 0)
            {
                allOk = false;
                this.errorProvider.SetError(this.redirToUrlTextBox, Properties.Resources.RedirectionUrlIsRequiredValidationMsg);
            }
            else if (!IsValidUri(this.redirToUrlTextBox.Text))
            {
                allOk = false;
                this.errorProvider.SetError(this.redirToUrlTextBox, Properties.Resources.RedirectionUrlIsIvalidValidationMsg);
            }
            return allOk;
        }

        #endregion
    }
}
