/*
 * Shows one mail header as a fixed grid of caption and value labels. Captions come from the
 * localizer when the control is built and again each time the localizer's update event fires.
 * Values come from the Header property: its setter either fills the labels from the header or
 * blanks every value label. Delivery and submit times are formatted with the date format passed to
 * the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zaltenor.Toys;
using Zaltenor.Forms;

namespace Zaltenor.Mail.Controls
{
    /// <summary>
    /// Displays E-Mail header information.
    /// </summary>
    public partial class HeaderInfoControl : UserControl
    {
        internal MailHeader currentHeader;
        private string dateFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderInfoControl"/> class.
        /// </summary>
        /// <param name="dateFormat">The date format.</param>
        public HeaderInfoControl(string dateFormat)
        {
            // Passed unchanged to the ToString of the delivery and submit times whenever a header
            // is shown.
            this.dateFormat = dateFormat;

            InitializeComponent();
            // Runs after InitializeComponent and replaces the caption text the designer assigned.
            UpdateCaptions();
            LocalizerContext.EventUpdate += new EventHandler(OnLocalizerUpdated);
        }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public MailHeader Header
        {
            get { return currentHeader; }
            set
            {
                currentHeader = value;
                // Assigning null blanks all eight value labels, so the previous message is not
                // left on screen.
                if (currentHeader != null)
                    ShowHeader();
                else
                    ClearValues();
            }
        }

        internal void UpdateCaptions()
        {
            lblSubject.Text = Localizer.Control_HeaderInfo_Subject;
            lblFrom.Text = Localizer.Control_HeaderInfo_From;
            lblTo.Text = Localizer.Control_HeaderInfo_To;
            lblCC.Text = Localizer.Control_HeaderInfo_CC;
            lblBCC.Text = Localizer.Control_HeaderInfo_BCC;
            lblPath.Text = Localizer.Control_HeaderInfo_InternalPath;
            lblDeliveryTime.Text = Localizer.Control_HeaderInfo_DeliveryTime;
            lblSubmitTime.Text = Localizer.Control_HeaderInfo_SubmitTime;
        }

        internal void ShowHeader()
        {
            string subject = Header.Subject;
            // Missing address lists and a missing path are shown as empty text. The subject is
            // used as it is.
            string from = Header.From != null ? Header.From.ToString() : string.Empty;
            string to = Header.To != null ? Header.To.ToString() : string.Empty;
            string cc = Header.CC != null ? Header.CC.ToString() : string.Empty;
            string bcc = Header.BCC != null ? Header.BCC.ToString() : string.Empty;
            string path = Header.InternalPath != null ? Header.InternalPath.ToString() : string.Empty;

            // A time whose presence flag is false is shown blank instead of formatting a default
            // value.
            if (Header.HasDeliveryTime)
                lblDeliveryTimeValue.Text = Header.DeliveryTime.ToString(dateFormat);
            else
                lblDeliveryTimeValue.Text = string.Empty;
            if (Header.HasSubmitTime)
                lblSubmitTimeValue.Text = Header.SubmitTime.ToString(dateFormat);
            else
                lblSubmitTimeValue.Text = string.Empty;

            lblSubjectValue.Text = Helper.WrapString( subject );
            lblFromValue.Text = Helper.WrapString( from );
            lblToValue.Text = Helper.WrapString( to );
            lblCCValue.Text = Helper.WrapString( cc );
            lblBCCValue.Text = Helper.WrapString( bcc );
            lblPathValue.Text = Helper.WrapString( path );
        }

        internal void ClearValues()
        {
            lblSubjectValue.Text = string.Empty;
            lblFromValue.Text = string.Empty;
            lblToValue.Text = string.Empty;
            lblCCValue.Text = string.Empty;
            lblBCCValue.Text = string.Empty;
            lblPathValue.Text = string.Empty;
            lblDeliveryTimeValue.Text = string.Empty;
            lblSubmitTimeValue.Text = string.Empty;
        }

        internal void OnLocalizerUpdated(object sender, EventArgs e)
        {
            UpdateCaptions();
        }

        private void HeaderInfo_Load( object sender, EventArgs e )
        {
            // Creates a bold copy of the designer font when the control loads, so only the subject
            // value stands out.
            lblSubjectValue.Font = new Font( lblSubjectValue.Font, FontStyle.Bold );
        }
    }
}
