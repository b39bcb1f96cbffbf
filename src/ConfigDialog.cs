/*
 * Edits the device settings held in ConfigManager: the PIN, the device name, up to three client
 * numbers, three option checkboxes and two login fields. When the form loads, its captions pass
 * through the language manager and its fields are filled from ConfigManager. An unregistered
 * install instead gets fixed placeholder values, disabled controls and forced option values. The
 * three checkbox handlers write to ConfigManager as soon as a box changes. The text fields are
 * copied back only when Save is chosen. Both menu items close the form, so Cancel does not undo
 * checkbox changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using GuardMobile_core;

namespace GuardMobile {
    public class ConfigDialog : Form {
        public ConfigDialog() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose. InitializeComponent never
        /// creates it, so it stays null and the check skips it.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ((disposing) && (components != null))
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem MI_action1;
        private Label LBL_pin;
        private TextBox TB_PIN;
        private MenuItem MI_action2;
        private Label LBL_allowedclient1;
        private TextBox TB_allowedclient1;
        private TextBox TB_allowedclient3;
        private TextBox TB_allowedclient2;
        private Label LBL_allowedclient3;
        private Label LBL_allowedclient2;
        private Label label1;
        private Label label2;
        private TextBox TB_devicename;
        private CheckBox CHB_clientenabled;
        private CheckBox CHB_allowuninstall;
        private CheckBox CHB_rebootnot;
        private Label LBL_qxinfo;
        private Label label4;
        private TextBox TB_quid;
        private Label label5;
        private TextBox TB_tid;
        private Label label6;

        /// <summary>
        /// Builds every control on a fixed layout of 240 by 415 with AutoScroll, so fields below
        /// the visible area are reached by scrolling. The captions set here are English defaults
        /// that ConfigDialog_Load overwrites with translations.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MI_action1 = new System.Windows.Forms.MenuItem();
            this.MI_action2 = new System.Windows.Forms.MenuItem();
            this.LBL_pin = new System.Windows.Forms.Label();
            this.TB_PIN = new System.Windows.Forms.TextBox();
            this.LBL_allowedclient1 = new System.Windows.Forms.Label();
            this.TB_allowedclient1 = new System.Windows.Forms.TextBox();
            this.TB_allowedclient3 = new System.Windows.Forms.TextBox();
            this.TB_allowedclient2 = new System.Windows.Forms.TextBox();
            this.LBL_allowedclient3 = new System.Windows.Forms.Label();
            this.LBL_allowedclient2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TB_devicename = new System.Windows.Forms.TextBox();
            this.CHB_clientenabled = new System.Windows.Forms.CheckBox();
            this.CHB_allowuninstall = new System.Windows.Forms.CheckBox();
            this.CHB_rebootnot = new System.Windows.Forms.CheckBox();
            this.LBL_qxinfo = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.TB_quid = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TB_tid = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();

            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.MI_action1);
            this.mainMenu1.MenuItems.Add(this.MI_action2);
            // 
            // MI_action1
            // 
            this.MI_action1.Text = "Save";
            this.MI_action1.Click += new System.EventHandler(this.MI_action1_Click);
            // 
            // MI_action2
            // 
            this.MI_action2.Text = "Cancel";
            this.MI_action2.Click += new System.EventHandler(this.MI_action2_Click);
            // 
            // LBL_pin
            // 
            this.LBL_pin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LBL_pin.Location = new System.Drawing.Point(2, 57);
            this.LBL_pin.Name = "LBL_pin";
            this.LBL_pin.Size = new System.Drawing.Size(102, 20);
            this.LBL_pin.Text = "PIN/Name:";
            // 
            // TB_PIN
            // 
            this.TB_PIN.Location = new System.Drawing.Point(104, 57);
            this.TB_PIN.MaxLength = 4;
            this.TB_PIN.Name = "TB_PIN";
            this.TB_PIN.Size = new System.Drawing.Size(50, 21);
            this.TB_PIN.TabIndex = 1;
            this.TB_PIN.Text = "1234";
            // 
            // LBL_allowedclient1
            // 
            this.LBL_allowedclient1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_allowedclient1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LBL_allowedclient1.Location = new System.Drawing.Point(2, 226);
            this.LBL_allowedclient1.Name = "LBL_allowedclient1";
            this.LBL_allowedclient1.Size = new System.Drawing.Size(102, 20);
            this.LBL_allowedclient1.Text = "Client 1:";
            // 
            // TB_allowedclient1
            // 
            this.TB_allowedclient1.Location = new System.Drawing.Point(70, 226);
            this.TB_allowedclient1.Name = "TB_allowedclient1";
            this.TB_allowedclient1.Size = new System.Drawing.Size(155, 21);
            this.TB_allowedclient1.TabIndex = 4;
            // 
            // TB_allowedclient3
            // 
            this.TB_allowedclient3.Location = new System.Drawing.Point(70, 272);
            this.TB_allowedclient3.Name = "TB_allowedclient3";
            this.TB_allowedclient3.Size = new System.Drawing.Size(155, 21);
            this.TB_allowedclient3.TabIndex = 5;
            // 
            // TB_allowedclient2
            // 
            this.TB_allowedclient2.Location = new System.Drawing.Point(70, 249);
            this.TB_allowedclient2.Name = "TB_allowedclient2";
            this.TB_allowedclient2.Size = new System.Drawing.Size(155, 21);
            this.TB_allowedclient2.TabIndex = 6;
            // 
            // LBL_allowedclient3
            // 
            this.LBL_allowedclient3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_allowedclient3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LBL_allowedclient3.Location = new System.Drawing.Point(2, 272);
            this.LBL_allowedclient3.Name = "LBL_allowedclient3";
            this.LBL_allowedclient3.Size = new System.Drawing.Size(102, 20);
            this.LBL_allowedclient3.Text = "Client 3:";
            // 
            // LBL_allowedclient2
            // 
            this.LBL_allowedclient2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_allowedclient2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LBL_allowedclient2.Location = new System.Drawing.Point(2, 249);
            this.LBL_allowedclient2.Name = "LBL_allowedclient2";
            this.LBL_allowedclient2.Size = new System.Drawing.Size(102, 20);
            this.LBL_allowedclient2.Text = "Client 2:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(225, 54);
            this.label1.Text = "This is the PIN number for this device. "+
                "This is also used as password to gain access to this device. The name is any text for identification.";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(0, 172);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(225, 53);
            this.label2.Text = "Here you can enter up to three client phone numbers, which are allowed to control this device. " +
                "Client 1 is important! Its the number, which receives status messages!";
            // 
            // TB_devicename
            // 
            this.TB_devicename.Location = new System.Drawing.Point(104, 80);
            this.TB_devicename.MaxLength = 30;
            this.TB_devicename.Name = "TB_devicename";
            this.TB_devicename.Size = new System.Drawing.Size(121, 21);
            this.TB_devicename.TabIndex = 8;
            // 
            // CHB_clientenabled
            // 
            this.CHB_clientenabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CHB_clientenabled.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.CHB_clientenabled.Location = new System.Drawing.Point(2, 147);
            this.CHB_clientenabled.Name = "CHB_clientenabled";
            this.CHB_clientenabled.Size = new System.Drawing.Size(223, 20);
            this.CHB_clientenabled.TabIndex = 15;
            this.CHB_clientenabled.Text = "checkBox1";
            this.CHB_clientenabled.CheckStateChanged += new System.EventHandler(this.CHB_clientenabled_CheckStateChanged);
            // 
            // CHB_allowuninstall
            // 
            this.CHB_allowuninstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CHB_allowuninstall.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.CHB_allowuninstall.Location = new System.Drawing.Point(2, 107);
            this.CHB_allowuninstall.Name = "CHB_allowuninstall";
            this.CHB_allowuninstall.Size = new System.Drawing.Size(215, 20);
            this.CHB_allowuninstall.TabIndex = 16;
            this.CHB_allowuninstall.Text = "checkBox1";
            this.CHB_allowuninstall.CheckStateChanged += new System.EventHandler(this.CHB_allowuninstall_CheckStateChanged);
            //
            // CHB_rebootnot
            //
            this.CHB_rebootnot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CHB_rebootnot.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.CHB_rebootnot.Location = new System.Drawing.Point(2, 127);
            this.CHB_rebootnot.Name = "CHB_rebootnot";
            this.CHB_rebootnot.Size = new System.Drawing.Size(223, 20);
            this.CHB_rebootnot.TabIndex = 23;
            this.CHB_rebootnot.Text = "checkBox1";
            this.CHB_rebootnot.CheckStateChanged += new System.EventHandler(this.CHB_rebootnot_CheckStateChanged);
            // 
            // LBL_qxinfo
            // 
            this.LBL_qxinfo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LBL_qxinfo.Location = new System.Drawing.Point(0, 322);
            this.LBL_qxinfo.Name = "LBL_qxinfo";
            this.LBL_qxinfo.Size = new System.Drawing.Size(225, 30);
            this.LBL_qxinfo.Text = "You can enter your cytenix|TRACKER login here. More information at http://cytenix.example";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 302);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(222, 20);
            this.label4.Text = "cytenix|TRACKER login:";
            // 
            // TB_quid
            // 
            this.TB_quid.Location = new System.Drawing.Point(105, 352);
            this.TB_quid.MaxLength = 100;
            this.TB_quid.Name = "TB_quid";
            this.TB_quid.Size = new System.Drawing.Size(120, 21);
            this.TB_quid.TabIndex = 35;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(3, 352);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 20);
            this.label5.Text = "cytenix ID:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TB_tid
            // 
            this.TB_tid.Location = new System.Drawing.Point(105, 376);
            this.TB_tid.MaxLength = 8;
            this.TB_tid.Name = "TB_tid";
            this.TB_tid.Size = new System.Drawing.Size(120, 21);
            this.TB_tid.TabIndex = 38;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(3, 376);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(102, 20);
            this.label6.Text = "tracker ID:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 415);
            this.ControlBox = false;
            this.Controls.Add(this.TB_allowedclient2);
            this.Controls.Add(this.TB_allowedclient3);
            this.Controls.Add(this.TB_allowedclient1);
            this.Controls.Add(this.TB_tid);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.TB_quid);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.LBL_qxinfo);
            this.Controls.Add(this.CHB_rebootnot);
            this.Controls.Add(this.CHB_allowuninstall);
            this.Controls.Add(this.CHB_clientenabled);
            this.Controls.Add(this.TB_devicename);
            this.Controls.Add(this.TB_PIN);
            this.Controls.Add(this.LBL_pin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LBL_allowedclient2);
            this.Controls.Add(this.LBL_allowedclient3);
            this.Controls.Add(this.LBL_allowedclient1);
            this.Menu = this.mainMenu1;
            this.Name = "ConfigDialog";
            this.Text = "GuardMobile";
            this.Load += new System.EventHandler(this.ConfigDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Runs once when the form is loaded. It reads ConfigManager, and in the unregistered case
        /// it also writes to it.
        /// </summary>
        private void ConfigDialog_Load(object sender, EventArgs e) {
            label1.Text = ConfigManager.myLanguageManager.Translate("This is the PIN number for this device. "+
                "This is also used as password to gain access to this device. The name is any text for identification.");
            label2.Text = ConfigManager.myLanguageManager.Translate("Here you can enter up to three client phone numbers, which are allowed to control this device. "+
                "Client 1 is important! Its the number, which receives status messages!");
            // Translates one template and fills in the number, so "Client <X>" becomes "Client 2"
            // for the second label. A translation must keep the <X> token for the number to
            // appear.
            LBL_allowedclient1.Text = ConfigManager.myLanguageManager.Translate("Client <X>").Replace("<X>", "1");
            LBL_allowedclient2.Text = ConfigManager.myLanguageManager.Translate("Client <X>").Replace("<X>", "2");
            LBL_allowedclient3.Text = ConfigManager.myLanguageManager.Translate("Client <X>").Replace("<X>", "3");
            MI_action1.Text = ConfigManager.myLanguageManager.Translate("Save");
            MI_action2.Text = ConfigManager.myLanguageManager.Translate("Cancel");
            CHB_allowuninstall.Text = ConfigManager.myLanguageManager.Translate("Allow uninstall");
            CHB_clientenabled.Text = ConfigManager.myLanguageManager.Translate("Client restriction enabled");
            CHB_rebootnot.Text = ConfigManager.myLanguageManager.Translate("Reboot notification");
            TB_devicename.Text = ConfigManager.DeviceName;
            if (ConfigManager.IsRegistered) {
                TB_PIN.Text = ConfigManager.SecretPIN;
                TB_PIN.Enabled = true;
                TB_allowedclient1.Text = ConfigManager.Client1;
                TB_allowedclient2.Text = ConfigManager.Client2;
                TB_allowedclient3.Text = ConfigManager.Client3;
                CHB_allowuninstall.Enabled = true;
            } else {
                // The bool returned by ShowUnregisteredMessage decides whether the registration
                // form opens.
                if (ConfigManager.ShowUnregisteredMessage()) GuardMobile.ShowRegistrationForm();
                TB_PIN.Text = "1234";
                TB_PIN.Enabled = false;
                TB_allowedclient1.Text = "DEMOVERSION";
                TB_allowedclient2.Text = "DEMOVERSION";
                TB_allowedclient3.Text = "DEMOVERSION";
                // These two values are forced before the checkboxes below read them, so an
                // unregistered install always shows uninstall allowed and client restriction off.
                ConfigManager.AllowUninstall = true;
                ConfigManager.ClientRestrictionEnabled = false;
                CHB_allowuninstall.Enabled = false;
            }
            CHB_clientenabled.Enabled = ConfigManager.IsRegistered;
            // Assigning Checked raises CheckStateChanged when the value changes, so the handlers
            // run and write the same value back to ConfigManager.
            CHB_clientenabled.Checked = ConfigManager.ClientRestrictionEnabled;
            CHB_allowuninstall.Checked = ConfigManager.AllowUninstall;
            CHB_rebootnot.Checked = ConfigManager.RebootNotificationEnabled;

            // Clients 2 and 3 can be edited only while client restriction is on. Client 1 stays
            // enabled in both states.
            LBL_allowedclient2.Enabled = CHB_clientenabled.Checked;
            LBL_allowedclient3.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient2.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient3.Enabled = CHB_clientenabled.Checked;

            // The help text is shortened when restriction is off, because then only client 1 is
            // mentioned.
            if (ConfigManager.ClientRestrictionEnabled) label2.Text = ConfigManager.myLanguageManager.Translate("Here you can enter up to three client phone numbers, which are allowed to control this device. " +
                "Client 1 is important! Its the number, which receives status messages!");
            else label2.Text = ConfigManager.myLanguageManager.Translate("Client 1 is important! Its the number, which receives status messages!");
            TB_quid.Text = ConfigManager.QID;
            TB_tid.Text = ConfigManager.TID;
        }

        /// <summary>
        /// Copies the text fields into ConfigManager and closes the form; the checkbox states were
        /// already stored by their handlers. For an unregistered install the message is shown, but
        /// saving still goes on, so the placeholder values are stored as well.
        /// </summary>
        private void MI_action1_Click(object sender, EventArgs e) {
            if (!ConfigManager.IsRegistered) ConfigManager.ShowUnregisteredMessage();
            // The PIN is stored as typed, without Trim. The box caps it at four characters.
            ConfigManager.SecretPIN = TB_PIN.Text;
            ConfigManager.Client1 = TB_allowedclient1.Text.Trim();
            ConfigManager.Client2 = TB_allowedclient2.Text.Trim();
            ConfigManager.Client3 = TB_allowedclient3.Text.Trim();
            ConfigManager.DeviceName = TB_devicename.Text.Trim();
            ConfigManager.QID = TB_quid.Text.Trim();
            ConfigManager.TID = TB_tid.Text.Trim();
            this.Close();
        }

        /// <summary>
        /// Only closes the form, so nothing typed into the text fields is stored.
        /// </summary>
        private void MI_action2_Click(object sender, EventArgs e) {
            this.Close();
        }
        
        /// <summary>
        /// Stores the new state at once and repeats the enable rule and help text used in
        /// ConfigDialog_Load, so both places must change together.
        /// </summary>
        private void CHB_clientenabled_CheckStateChanged(object sender, EventArgs e) {
            ConfigManager.ClientRestrictionEnabled = CHB_clientenabled.Checked;
            LBL_allowedclient2.Enabled = CHB_clientenabled.Checked;
            LBL_allowedclient3.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient2.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient3.Enabled = CHB_clientenabled.Checked;
            if (ConfigManager.ClientRestrictionEnabled) label2.Text = ConfigManager.myLanguageManager.Translate("Here you can enter up to three client phone numbers, which are allowed to control this device. " +
                "Client 1 is important! Its the number, which receives status messages!");
            else label2.Text = ConfigManager.myLanguageManager.Translate("Client 1 is important! Its the number, which receives status messages!");
        }

        /// <summary>
        /// Stored immediately, not on Save.
        /// </summary>
        private void CHB_allowuninstall_CheckStateChanged(object sender, EventArgs e) {
            ConfigManager.AllowUninstall = CHB_allowuninstall.Checked;
        }

        private void CHB_rebootnot_CheckStateChanged(object sender, EventArgs e) {
            ConfigManager.RebootNotificationEnabled = CHB_rebootnot.Checked;
        }

    }
}
