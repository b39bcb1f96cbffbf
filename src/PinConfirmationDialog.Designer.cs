namespace GuardMobile
{
  partial class PinConfirmationDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
      this.PNL_bottom = new System.Windows.Forms.Panel();
      this.BTN_key = new System.Windows.Forms.Button();
      this.BTN_action2 = new System.Windows.Forms.Button();
      this.BTN_action1 = new System.Windows.Forms.Button();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.TB_pin = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.PNL_bottom.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Dock = System.Windows.Forms.DockStyle.Top;
      this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Location = new System.Drawing.Point(0, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(240, 36);
      this.label1.Text = "Please enter device PIN:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // PNL_bottom
      // 
      this.PNL_bottom.BackColor = System.Drawing.Color.Black;
      this.PNL_bottom.Controls.Add(this.BTN_key);
      this.PNL_bottom.Controls.Add(this.BTN_action2);
      this.PNL_bottom.Controls.Add(this.BTN_action1);
      this.PNL_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PNL_bottom.Location = new System.Drawing.Point(0, 284);
      this.PNL_bottom.Name = "PNL_bottom";
      this.PNL_bottom.Size = new System.Drawing.Size(240, 36);
      // 
      // BTN_key
      // 
      this.BTN_key.BackColor = System.Drawing.Color.Black;
      this.BTN_key.ForeColor = System.Drawing.Color.White;
      this.BTN_key.Location = new System.Drawing.Point(105, 3);
      this.BTN_key.Name = "BTN_key";
      this.BTN_key.Size = new System.Drawing.Size(30, 30);
      this.BTN_key.TabIndex = 14;
      this.BTN_key.Text = "^";
      this.BTN_key.Click += new System.EventHandler(this.BTN_key_Click);
      // 
      // BTN_action2
      // 
      this.BTN_action2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BTN_action2.BackColor = System.Drawing.Color.Black;
      this.BTN_action2.ForeColor = System.Drawing.Color.White;
      this.BTN_action2.Location = new System.Drawing.Point(137, 3);
      this.BTN_action2.Name = "BTN_action2";
      this.BTN_action2.Size = new System.Drawing.Size(100, 30);
      this.BTN_action2.TabIndex = 13;
      this.BTN_action2.Text = "Cancel";
      this.BTN_action2.Click += new System.EventHandler(this.BTN_action2_Click);
      // 
      // BTN_action1
      // 
      this.BTN_action1.BackColor = System.Drawing.Color.Black;
      this.BTN_action1.ForeColor = System.Drawing.Color.White;
      this.BTN_action1.Location = new System.Drawing.Point(3, 3);
      this.BTN_action1.Name = "BTN_action1";
      this.BTN_action1.Size = new System.Drawing.Size(100, 30);
      this.BTN_action1.TabIndex = 12;
      this.BTN_action1.Text = "Enter";
      this.BTN_action1.Click += new System.EventHandler(this.BTN_action1_Click);
      // 
      // panel2
      // 
      this.panel2.BackColor = System.Drawing.Color.White;
      this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel2.Location = new System.Drawing.Point(0, 283);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(240, 1);
      // 
      // panel3
      // 
      this.panel3.BackColor = System.Drawing.Color.White;
      this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel3.Location = new System.Drawing.Point(0, 36);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(240, 1);
      // 
      // TB_pin
      // 
      this.TB_pin.BackColor = System.Drawing.Color.White;
      this.TB_pin.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
      this.TB_pin.Location = new System.Drawing.Point(77, 70);
      this.TB_pin.Name = "TB_pin";
      this.TB_pin.PasswordChar = '*';
      this.TB_pin.Size = new System.Drawing.Size(95, 45);
      this.TB_pin.TabIndex = 5;
      // 
      // label2
      // 
      this.label2.Dock = System.Windows.Forms.DockStyle.Top;
      this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Location = new System.Drawing.Point(0, 37);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(240, 30);
      this.label2.Text = "To change settings of GuardMobile, you need to enter the device PIN of this device.";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // PinConfirmationDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.Color.Black;
      this.ClientSize = new System.Drawing.Size(240, 320);
      this.ControlBox = false;
      this.Controls.Add(this.label2);
      this.Controls.Add(this.TB_pin);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.PNL_bottom);
      this.Controls.Add(this.label1);
      this.KeyPreview = true;
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "PinConfirmationDialog";
      this.Text = "GuardMobile";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Deactivate += new System.EventHandler(this.PinConfirmationDialog_Deactivate);
      this.Load += new System.EventHandler(this.PinConfirmationDialog_Load);
      this.Activated += new System.EventHandler(this.PinConfirmationDialog_Activated);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.PinConfirmationDialog_Closing);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PinConfirmationDialog_KeyUp);
      this.Resize += new System.EventHandler(this.PinConfirmationDialog_Resize);
      this.PNL_bottom.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label label1;
    private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
    private System.Windows.Forms.Panel PNL_bottom;
    private System.Windows.Forms.Button BTN_action2;
    private System.Windows.Forms.Button BTN_action1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.TextBox TB_pin;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button BTN_key;
  }
}
