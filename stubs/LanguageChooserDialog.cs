// Stand-in for the maker's language chooser: lists the language ids it is given.
using System;
using System.Windows.Forms;

namespace DorsaVia.Windows.Forms
{
  /// <summary>
  /// Lets the user pick one of the given language ids.
  /// </summary>
  public class LanguageChooserDialog : Form
  {
    private ListBox LB_languages;
    private Button BTN_ok;

    public LanguageChooserDialog(string[] languageIds)
    {
      InitializeComponent();
      this.LB_languages.Items.AddRange(languageIds);
      if (languageIds.Length > 0)
        this.LB_languages.SelectedIndex = 0;
    }

    /// <summary>
    /// The language id chosen.
    /// </summary>
    public string SelectedLanguage
    {
      get { return (string)this.LB_languages.SelectedItem; }
    }

    private void BTN_ok_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void InitializeComponent()
    {
      this.LB_languages = new System.Windows.Forms.ListBox();
      this.BTN_ok = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // LB_languages
      // 
      this.LB_languages.Location = new System.Drawing.Point(8, 8);
      this.LB_languages.Name = "LB_languages";
      this.LB_languages.Size = new System.Drawing.Size(224, 120);
      this.LB_languages.TabIndex = 0;
      this.LB_languages.DoubleClick += new System.EventHandler(this.BTN_ok_Click);
      // 
      // BTN_ok
      // 
      this.BTN_ok.Location = new System.Drawing.Point(8, 136);
      this.BTN_ok.Name = "BTN_ok";
      this.BTN_ok.Size = new System.Drawing.Size(224, 30);
      this.BTN_ok.TabIndex = 1;
      this.BTN_ok.Text = "OK";
      this.BTN_ok.Click += new System.EventHandler(this.BTN_ok_Click);
      // 
      // LanguageChooserDialog
      // 
      this.ClientSize = new System.Drawing.Size(240, 176);
      this.ControlBox = false;
      this.Controls.Add(this.LB_languages);
      this.Controls.Add(this.BTN_ok);
      this.Name = "LanguageChooserDialog";
      this.Text = "Language";
      this.ResumeLayout(false);
    }
  }
}
