/*
 * A dialog collects name, company, email and country and posts them to a registration endpoint to
 * request a trial license for the product passed to the constructor. The constructor fills the
 * country list from installed cultures and selects its first entry. The request button checks the
 * email, posts the fields as a form, shows a confirmation and closes the dialog. Any exception on
 * that path is shown in an error box and the dialog stays open. The server's reply is decoded but
 * not examined.
 */
namespace Cymevio.Common.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    public class TrialKeyForm : Form
    {
        private IContainer components;
        private Button btnClose;
        private TextBox tbFName;
        private Label label1;
        private Label label2;
        private TextBox tbEMail;
        private Label label3;
        private TextBox tbLName;
        private Button button2;
        private Label label4;
        private Label label5;
        private TextBox tbCompany;
        private Label label6;
        private ComboBox cbCountry;
        private string product;
        /// <summary>
        /// Target of the form POST made in btnOK_Click.
        /// </summary>
        private string URLAuth = "http://licensing.vendor.example/UserRegistration.aspx";

        public TrialKeyForm(string product)
        {
            this.InitializeComponent();
            this.product = product;
            this.cbCountry.DataSource = GetCountryList();
            // Selecting index 0 means SelectedItem is set when the request is built; this assumes
            // the list has at least one entry.
            cbCountry.SelectedIndex = 0;
        }

        /// <summary>
        /// Each English region name appears only once, so cultures sharing a region, such as
        /// English and Spanish for the United States, yield a single entry, and the result is
        /// sorted alphabetically.
        /// </summary>
        public static List<string> GetCountryList()
        {
            List<string> list2 = new List<string>();
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures);
            for (int i = 0; i < cultures.Length; i++)
            {
                string str = cultures[i].CultureTypes.ToString();
                // The flags are tested through their string form; LCID 0x7f is the invariant
                // culture, which has no region.
                if (!(str.Contains("NeutralCultures") || (cultures[i].LCID == 0x7f)))
                {
                    RegionInfo info = new RegionInfo(cultures[i].LCID);
                    if (!list2.Contains(info.EnglishName))
                    {
                        list2.Add(info.EnglishName);
                    }
                }
            }
            list2.Sort();
            return list2;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tbEMail.Text.Trim() == string.Empty)
                {
                    throw new Exception("E-Mail field could not be empty!");
                }
                Cymevio.Common.Net.MailHelper helper = new Cymevio.Common.Net.MailHelper();
                if (!helper.IsValidEmail(this.tbEMail.Text))
                {
                    throw new Exception("Your email is Invalid!");
                }
                MyWebClient client = new MyWebClient();
                // First and last names are joined with two spaces; the country is the selected
                // list text.
                NameValueCollection data = new NameValueCollection
                {
                    { "product", this.product },
                    { "name", this.tbFName.Text + "  " + this.tbLName.Text },
                    { "company", this.tbCompany.Text },
                    { "email", this.tbEMail.Text },
                    { "country", this.cbCountry.SelectedItem.ToString() }
                };
                
                // UploadValues sends the collection as a form-encoded POST and blocks the UI
                // thread until the reply or the client's timeout.
                byte[] r = client.UploadValues(this.URLAuth, "POST", data);
                string result = System.Text.Encoding.UTF8.GetString(r);
                client.Dispose();
                MessageBox.Show(this, "The demo license file is send to your email. Please check your spam folder if you do not get our emails.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                base.Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls; label4's text is read from the form's resources, button2
        /// runs btnOK_Click and btnClose runs button1_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TrialKeyForm));
            this.btnClose = new Button();
            this.tbFName = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.tbEMail = new TextBox();
            this.label3 = new Label();
            this.tbLName = new TextBox();
            this.button2 = new Button();
            this.label4 = new Label();
            this.label5 = new Label();
            this.tbCompany = new TextBox();
            this.label6 = new Label();
            this.cbCountry = new ComboBox();
            base.SuspendLayout();
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(0x175, 0x103);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x4b, 0x1a);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.button1_Click);
            this.tbFName.Location = new Point(0x5b, 0x6b);
            this.tbFName.Name = "tbFName";
            this.tbFName.Size = new Size(0x133, 20);
            this.tbFName.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 0x72);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x37, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Firstname:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 0xc0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x2e, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "E-Mail *:";
            this.tbEMail.Location = new Point(0x5b, 0xb9);
            this.tbEMail.Name = "tbEMail";
            this.tbEMail.Size = new Size(0x133, 20);
            this.tbEMail.TabIndex = 4;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(13, 140);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x38, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Lastname:";
            this.tbLName.Location = new Point(0x5b, 0x85);
            this.tbLName.Name = "tbLName";
            this.tbLName.Size = new Size(0x133, 20);
            this.tbLName.TabIndex = 2;
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(0xa8, 0x103);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0xc7, 0x1a);
            this.button2.TabIndex = 5;
            this.button2.Text = "Request a Free Evaulation License";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.btnOK_Click);
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(12, 6);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x1b4, 0x5f);
            this.label4.TabIndex = 8;
            this.label4.Text = resources.GetString("label4.Text");
            this.label5.AutoSize = true;
            this.label5.Location = new Point(13, 0xa6);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x36, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Company:";
            this.tbCompany.Location = new Point(0x5b, 0x9f);
            this.tbCompany.Name = "tbCompany";
            this.tbCompany.Size = new Size(0x133, 20);
            this.tbCompany.TabIndex = 3;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(13, 0xda);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x2e, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Country:";
            this.cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Location = new Point(0x5b, 0xd5);
            this.cbCountry.Name = "cbCountry";
            this.cbCountry.Size = new Size(0x133, 0x15);
            this.cbCountry.TabIndex = 13;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1c6, 0x129);
            base.Controls.Add(this.cbCountry);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.tbCompany);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.tbLName);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.tbEMail);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.tbFName);
            base.Controls.Add(this.btnClose);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "TrialKeyForm";
            base.ShowIcon = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Request FREE Demo License";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private class MyWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri uri)
            {
                WebRequest request = base.GetWebRequest(uri);
                // 600000 ms is a ten-minute timeout, applied to every request this client creates.
                request.Timeout = 600000;
                return request;
            }
        }
    }
}
