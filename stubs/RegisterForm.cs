// Stand-in for the maker's registration form: takes a registration code, checks nothing.
using System;
using System.Windows.Forms;

namespace DorsaVia.Windows.Forms
{
  /// <summary>
  /// Asks for the registration code.
  /// </summary>
  public class RegisterForm : Form
  {
    private Label LBL_code;
    private TextBox TB_code;
    private Button BTN_ok;
    private Button BTN_cancel;

    private string code = "";

    public RegisterForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The code entered, trimmed; "" after Cancel.
    /// </summary>
    public string GetRegistrationCode()
    {
      return this.code;
    }

    private void BTN_ok_Click(object sender, EventArgs e)
    {
      this.code = this.TB_code.Text.Trim();
      this.Close();
    }

    private void BTN_cancel_Click(object sender, EventArgs e)
    {
      this.code = "";
      this.Close();
    }

    private void InitializeComponent()
    {
      this.LBL_code = new System.Windows.Forms.Label();
      this.TB_code = new System.Windows.Forms.TextBox();
      this.BTN_ok = new System.Windows.Forms.Button();
      this.BTN_cancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // LBL_code
      // 
      this.LBL_code.Location = new System.Drawing.Point(8, 8);
      this.LBL_code.Name = "LBL_code";
      this.LBL_code.Size = new System.Drawing.Size(224, 20);
      this.LBL_code.Text = "Registration code:";
      // 
      // TB_code
      // 
      this.TB_code.Location = new System.Drawing.Point(8, 32);
      this.TB_code.Name = "TB_code";
      this.TB_code.Size = new System.Drawing.Size(224, 21);
      this.TB_code.TabIndex = 0;
      // 
      // BTN_ok
      // 
      this.BTN_ok.Location = new System.Drawing.Point(8, 64);
      this.BTN_ok.Name = "BTN_ok";
      this.BTN_ok.Size = new System.Drawing.Size(100, 30);
      this.BTN_ok.TabIndex = 1;
      this.BTN_ok.Text = "OK";
      this.BTN_ok.Click += new System.EventHandler(this.BTN_ok_Click);
      // 
      // BTN_cancel
      // 
      this.BTN_cancel.Location = new System.Drawing.Point(132, 64);
      this.BTN_cancel.Name = "BTN_cancel";
      this.BTN_cancel.Size = new System.Drawing.Size(100, 30);
      this.BTN_cancel.TabIndex = 2;
      this.BTN_cancel.Text = "Cancel";
      this.BTN_cancel.Click += new System.EventHandler(this.BTN_cancel_Click);
      // 
      // RegisterForm
      // 
      this.ClientSize = new System.Drawing.Size(240, 104);
      this.ControlBox = false;
      this.Controls.Add(this.LBL_code);
      this.Controls.Add(this.TB_code);
      this.Controls.Add(this.BTN_ok);
      this.Controls.Add(this.BTN_cancel);
      this.Name = "RegisterForm";
      this.Text = "Register";
      this.ResumeLayout(false);
    }
  }
}
