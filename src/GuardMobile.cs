/*
 * Main window of a Windows Mobile device-guard program. It shows whether the SMS interceptor is
 * active, draws the fail log and a wiggle-alarm countdown, and puts a PIN check in front of most
 * actions: activate, deactivate, settings, exit while active, clearing the log and stopping the
 * alarm. OnPaint draws into an off-screen bitmap that is then copied to the screen, and a
 * one-second timer both repaints the form and counts the alarm down. Activated and Deactivate hide
 * and show the taskbar and swap the window caption, which Minimize relies on to find its own
 * window. Texts come from ConfigManager.myLanguageManager, and settings are saved through
 * ConfigManager after the settings dialog and on closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia;
using DorsaVia.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

using InTheHand.Windows.Forms;

using GuardMobile_core;

namespace GuardMobile
{
	public class GuardMobile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button BTN_close;
		private System.Windows.Forms.Label LBL_status;
		private System.Windows.Forms.Button BTN_action1;
		private System.Windows.Forms.Button BTN_action2;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem MI_about;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem MI_settings;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem MI_exit;
		private System.Windows.Forms.Panel PNL_bottom;
		private System.Windows.Forms.Panel PNL_top;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Timer myTimer;
		private System.Windows.Forms.MenuItem MI_clearfail;
		private System.Windows.Forms.MenuItem MI_lang;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem MI_wigglealarm;
		private System.Windows.Forms.Button BTN_stopwigglealarm;

		// DLLImports for showing and hiding the form...
		[System.Runtime.InteropServices.DllImport("CoreDll",EntryPoint="FindWindow")]
		public static extern IntPtr FindWindow(String className, String WindowsName);
		/// <summary>
		/// Minimize calls ShowWindow with command 6, which is SW_MINIMIZE; both imports come from
		/// CoreDll, the Windows CE system library.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("CoreDll",EntryPoint="ShowWindow")]
		public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow) ;


		// Anfang, ob wir das Ding minimized starten wollen?!
		private bool startMinimized = false;
		// Ist das hauptformular schon initializiert worden?
		private bool formInitiated = false;

		// Instanz des Pin-Eingabe-Daiogs!
		private PinConfirmationDialog pcd = null;

		// Anzahl PIN-Eingabefehler
		private int failedPins = 0;


		/// <summary>
		/// Off-screen bitmap the size of the form; OnPaint draws into it and copies it to the
		/// screen in one step, and Resize replaces it when the size changes.
		/// </summary>
		private System.Drawing.Image doubleBuf = null;
		/// <summary>
		/// Background picture, chosen once on the first paint by screen density and then kept.
		/// </summary>
		private System.Drawing.Image bg = null;


		// Wiggle-Alarm: nach X Sekunden Countdown!
		private int wiggleAlarmInXSeconds = 0;

		// Einstellungen und SprachEinstellungen
		private ConfigDialog cfd = null;
		/// <summary>
		/// Like cfd and pcd, this dialog is created on first use, reused on later opens and
		/// released in Dispose.
		/// </summary>
		private LanguageChooserDialog lcd = null;

		private System.ComponentModel.IContainer components = null;


		// Registrierung...
		static RegisterForm rf = null;



		/// <summary>
		/// Translates all control-text
		/// </summary>
		private void Localize()
		{
			// Each visible text is looked up by its English key, so a language change only needs
			// this method to run again, as MI_lang_Click does.
			MI_about.Text = ConfigManager.myLanguageManager.Translate("About");
			MI_exit.Text = ConfigManager.myLanguageManager.Translate("Exit");
			MI_lang.Text = ConfigManager.myLanguageManager.Translate("Language");
			MI_settings.Text = ConfigManager.myLanguageManager.Translate("Settings");
			MI_clearfail.Text = ConfigManager.myLanguageManager.Translate("Clear fail log");
			BTN_action2.Text = ConfigManager.myLanguageManager.Translate("Menu");
			MI_wigglealarm.Text = ConfigManager.myLanguageManager.Translate("Start wiggle alarm");
			BTN_stopwigglealarm.Text = ConfigManager.myLanguageManager.Translate("Stop wiggle alarm");

			// The status label and the first action button depend on the interceptor state, so
			// their texts are set there rather than here.
			SetStatusText();
		}


		/// <summary>
		/// Shows the registration/buy form
		/// </summary>
		public static void ShowRegistrationForm()
		{
			// wir brauchen eine instanz, wenn nicht vorhanden, neu aufmachen...
			if (rf == null || rf.IsDisposed)
				rf = new RegisterForm();

			// The dialog is modal and its code is read after it closes; an empty code leaves the
			// stored one unchanged.
			rf.ShowDialog();

			if (rf.GetRegistrationCode().Length > 0)
			{
				ConfigManager.regcode = rf.GetRegistrationCode();
			}

			// Because the form is disposed here, the null-or-disposed test above builds a fresh
			// form on the next call.
			rf.Dispose();
		}



		/// <summary>
		/// Konstruktor...
		/// </summary>
		public GuardMobile()
		{
			// Abprüfen, OB der Zugriff auf das Programm gewährt wird!
			if (!this.CheckForProceedAllowed()) 
			{ 
				// When access is refused, the method returns before InitializeComponent, so the
				// controls are never created.
				this.Close(); 
				return; 
			}

			InitializeComponent();

			
			
			// Gefundene Sprachen laden und passend einstellen si es geht auch!
			this.Localize();

			// Alles schön und so, jetzt darf die Darstellung gemacht werden!
			this.formInitiated = true;


			// OnPaint draws nothing until formInitiated is true, so the first real paint is forced
			// only now that the controls and texts exist.
			this.Refresh();


			// Wenn noch nicht registriert, dann zeigen wir die Registrierung im Vollbildschirm an!
			if (!ConfigManager.IsRegistered && ConfigManager.ShowUnregisteredMessage())
			{
				// This form is shown only when the program is unregistered and
				// ConfigManager.ShowUnregisteredMessage returns true; it is modal, so the
				// constructor waits for it.
				ShowRegistrationForm();
			}
		}
		

		/// <summary>
		/// Ausgeben was wir wollen...
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e) 
		{
			// Any drawing failure is swallowed, and base.OnPaint still runs afterwards.
			try
			{
				if (startMinimized || !formInitiated)
					return;

				// Ausgeben auf Base-Image

				if (bg == null)
				{
					// new form sizing?!
					if (this.CurrentAutoScaleDimensions.Height == 192)
						bg = Properties.Resources.GuardMobile_BG_VGA;
					else
						bg = Properties.Resources.GuardMobile_BG_QVGA;
				}

				// The buffer is created here as well as in Resize, so a paint that comes before
				// the first resize still has one.
				if (doubleBuf == null)
					doubleBuf = new Bitmap(this.Width, this.Height);

				Graphics g = Graphics.FromImage(doubleBuf);

				// erstmal weg putzen...
				g.Clear(Color.Black);
				// The picture is centred: a 200-pixel-wide picture on a 240-pixel form starts at x
				// = (240-200)/2 = 20, while a larger picture gets a negative offset and is cut off
				// equally on both sides.
				g.DrawImage(bg, (this.Width-bg.Width)/2, (this.Height-bg.Height)/2);

				string failLog = "";
				// Entries are read from the highest index down to 0; empty entries are skipped and
				// each kept entry ends in CRLF.
				for (int i=ConfigManager.FailLogCount-1; i>=0; i--)
				{
					if (ConfigManager.FailLogGet(i).Length > 0)
						failLog += ConfigManager.FailLogGet(i) + "\r\n";
				}
				// Trim drops the last CRLF, and a log made only of empty entries ends up empty,
				// which disables the clear command below.
				failLog = failLog.Trim();
				// Wenn Failloginhalt vorhanden, dann löschen verfügbar machen!
				if (failLog.Length > 0)
				{
					this.MI_clearfail.Enabled = true;
					Font f = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
					SolidBrush brush = new SolidBrush(Color.Red);
					// The log is drawn just below the status label, which is docked at the top.
					g.DrawString(failLog, f, brush, 0, this.LBL_status.Height);
					brush.Dispose();
					f.Dispose();
				}
				else
					// Ansonsten abschalten!
					this.MI_clearfail.Enabled = false;

				if (this.wiggleAlarmInXSeconds > 0)
				{
					Font f = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold);
					String cs = this.wiggleAlarmInXSeconds+"";
					SizeF sf = g.MeasureString(cs, f);
					SolidBrush brush = new SolidBrush(Color.Red);
					// The countdown number is centred across the form using its measured width and
					// placed 5 pixels below the status label.
					g.DrawString(cs, f, brush, ((this.Width-sf.Width)/2), this.LBL_status.Height+5);
					brush.Dispose();
					f.Dispose();
				}


				// Auf Fenster zeichnen!
				e.Graphics.DrawImage(doubleBuf, 0, 0);
				g.Dispose();
			}
			catch (Exception)
			{}

			base.OnPaint(e);
		}


		/// <summary>
		/// Erasing is skipped because OnPaint covers the whole client area from its buffer.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) 
		{
		}
 


		/// <summary>
		/// Forces programm to show the taskbar again...
		/// </summary>
		public void Minimize()
		{
			// The window is looked up by its caption, which GuardMobile_Activated sets to
			// GuardMobile and GuardMobile_Deactivate clears.
			IntPtr h = GuardMobile.FindWindow(null, this.Text);
			ShowWindow(h, 6);
		}


		/// <summary>
		/// Closed sich selbst...
		/// </summary>
		private void GuardMobile_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The taskbar is brought back here because the form hides it while active.
			ConfigManager.Save();
			TaskBarHelper.Show();
		}

		/// <summary>
		/// Sets the Statusy-Textbox with databased information...
		/// </summary>
		private void SetStatusText()
		{
			// Guards against a call made before InitializeComponent has created the label.
			if (this.LBL_status != null)
			{
				// The label shows the current state, and the button offers the opposite action,
				// which BTN_action1_Click carries out.
				if (SMSInterceptor.IsActive)
				{
					LBL_status.ForeColor = Color.Green;
					LBL_status.Text = ConfigManager.myLanguageManager.Translate("Active").ToUpper();
					this.BTN_action1.Text = ConfigManager.myLanguageManager.Translate("Deactivate");
				}
				else
				{
					LBL_status.ForeColor = Color.Red;
					LBL_status.Text = ConfigManager.myLanguageManager.Translate("Inactive").ToUpper();
					this.BTN_action1.Text = ConfigManager.myLanguageManager.Translate("Activate");
				}
			}
		}
		
		/// <summary>
		/// TaskBarMenu... EXIT -click... abbrechen!
		/// </summary>
		private void MI_exit_Click(object sender, System.EventArgs e)
		{
			// Leaving while the interceptor runs needs the PIN; while it is inactive the form
			// closes without asking.
			if (SMSInterceptor.IsActive)
			{
				if (CheckForProceedAllowed())
				{
					this.Close();
				}
			}
			else
				this.Close();
		}

		/// <summary>
		/// TaskBarMenu... SETTINGS... wir machen die configuration auf!
		/// </summary>
		private void MI_settings_Click(object sender, System.EventArgs e)
		{
			// Abprüfen OB der Zugriff auch gewährt wird!
			if (!CheckForProceedAllowed()) return;

			if (cfd == null)
				cfd = new ConfigDialog();

			// The taskbar is shown during the modal dialog and hidden again afterwards, matching
			// the hidden state kept while this form is active.
			TaskBarHelper.Show();
			cfd.ShowDialog();
			TaskBarHelper.Hide();

			ConfigManager.Save();
		}


		/// <summary>
		/// Hauptdialog wird aktiv... statusbar entfernen!
		/// </summary>
		private void GuardMobile_Activated(object sender, System.EventArgs e)
		{
			// The caption is restored on activation so that Minimize can find the window by name.
			this.Text = "GuardMobile";
			TaskBarHelper.Hide();
			this.Refresh();
		}

		/// <summary>
		/// Hauptdialog wird deaktiv... statusbar wieder zeigen!
		/// </summary>
		private void GuardMobile_Deactivate(object sender, System.EventArgs e)
		{
			this.Text = "";
			TaskBarHelper.Show();
		}


		/// <summary>
		/// Anpassung der Zeichenfläche beim Resizing Event...
		/// </summary>
		private void GuardMobile_Resize(object sender, System.EventArgs e)
		{
			if (doubleBuf != null)
				doubleBuf.Dispose();

			// The old buffer is released first; the new one matches the current form size.
			doubleBuf = new Bitmap(this.Width, this.Height);
		}

		
		/// <summary>
		/// Abprüfen ob IrgendeinKram-Dialog geöffnet werden darf?!
		/// </summary>
		private bool CheckForProceedAllowed()
		{
			// die endgültige geschichte...
			bool result = false;

			// kleine information für die ganz ungeduldigen...
			if (!ConfigManager.IsRegistered)
				MessageBox.Show(ConfigManager.myLanguageManager.Translate(
					"You are using the unregistered version. The default PIN is 1234. Please buy an unlock key to change the default PIN."), 
					ConfigManager.myLanguageManager.Translate("PIN needed!"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk, 
					MessageBoxDefaultButton.Button1);

			// Registered users who still have the default PIN get a warning, but the PIN prompt
			// still follows.
			if (ConfigManager.IsRegistered && "1234" == ConfigManager.SecretPIN)
				MessageBox.Show(ConfigManager.myLanguageManager.Translate(
					"You are still using default PIN 1234! We strongly recommend changing this default PIN!"), 
					ConfigManager.myLanguageManager.Translate("Please change PIN!"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk, 
					MessageBoxDefaultButton.Button1);


			if (this.pcd == null)
				this.pcd = new PinConfirmationDialog();

			DorsaVia.TaskBarHelper.Hide();
			// A null PIN after the dialog closes counts as no entry: the method returns false and
			// does not count a failure.
			pcd.ShowDialog();

			// ist auch gelang worden...
			if (pcd.PIN != null)
			{
				if (pcd.PIN == ConfigManager.SecretPIN)
				{
					result = true;
					this.failedPins = 0;
				}
				else
				{
					// The counter lives on the form, so wrong entries add up across separate
					// checks until a correct entry resets it to 0.
					failedPins ++;
					MessageBox.Show(ConfigManager.myLanguageManager.Translate(
						"You entered the wrong PIN! Please try again."), 
						failedPins+"/3", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation, 
						MessageBoxDefaultButton.Button1);
					// Example: two earlier mistakes leave failedPins at 2, so a third wrong entry
					// makes it 3, the form closes and false is returned; below 3, the method calls
					// itself to prompt again and returns that result.
					if (failedPins >= 3)
						this.Close();
					else
						return CheckForProceedAllowed();
				}
			}

			return result;
		}

		/// <summary>
		/// Deaktivieren oder aktivieren von GuardMobile!
		/// </summary>
		private void BTN_action1_Click(object sender, System.EventArgs e)
		{
			// prüfen ob wirklich der richtige herr grade hier ist!
			if (!CheckForProceedAllowed()) return;

			// The wait cursor covers the interceptor change, the registry write and the file walk;
			// it is reset after both branches.
			Cursor.Current = Cursors.WaitCursor;			
			Cursor.Show();

			// Wenn der interceptore schon läuft, dann wollen wir reaktiviert werden!
			if (SMSInterceptor.IsActive)
			{
				// The interceptor is stopped before intercepting is deactivated; the activate
				// branch runs the same pair in reverse order.
				SMSInterceptor.Stop();
				SMSInterceptor.DeactivateIntercepting();
				// hier dann eben EIN wie bei regiustry, als sonst...
				try
				{
					// Writes ua = 1 to the program's key under HKEY_LOCAL_MACHINE, creating the
					// key if it is missing; any failure in this block is ignored and the message
					// below still appears.
					RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\DorsaVia\\GuardMobile");
					rk.SetValue("ua", "1");
					rk.Flush();
					rk.Close();

					// Das Entfernen des dateiattributs von System bedeutet, wir können wieder deinstallieren...
					String[] fileArr = Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
					DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
					dirInfo.Attributes = FileAttributes.Normal;
					foreach (String cs in fileArr)
					{
						FileInfo fileInfo = new FileInfo(cs);
						fileInfo.Attributes = FileAttributes.Normal;
					}
				}
				catch (Exception)
				{}

				MessageBox.Show(
					ConfigManager.myLanguageManager.Translate(
					"GuardMobile is fully deactivated now! Keep in mind, no control over this device is possible now. To reactivate, use the Activate-button."), 
					ConfigManager.myLanguageManager.Translate("GuardMobile deactivated!"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk, 
					MessageBoxDefaultButton.Button1);
				
				this.SetStatusText();
			}
			else
			{
				SMSInterceptor.ActivateIntercepting();
				SMSInterceptor.Start();

				// Bei Installation aktivieren wir einfach die nicht entfernbare Version...
				// einfach einmal ein und wieder aus...
				ConfigManager.AllowUninstall = !ConfigManager.AllowUninstall;
				// The two negations leave AllowUninstall at its previous value while running its
				// setter twice.
				ConfigManager.AllowUninstall = !ConfigManager.AllowUninstall;

				// pocket outlook informieren, dass die SMS NICHT abgesendet wird...
				if (ConfigManager.SMSBubbleEnabled)
				{

					DialogResult dr = MessageBox.Show(
						ConfigManager.myLanguageManager.Translate(
						"Your system has the SMS-sent-bubble notification enabled. This is not very good in conjunction with GuardMobile! Do you want me to disable it? (SoftReset)"), 
						ConfigManager.myLanguageManager.Translate("SMS Bubble enabled"), 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Question, 
						MessageBoxDefaultButton.Button1);

					if (dr == DialogResult.Yes)
					{
						// A false result from DisableSMSBubble shows the failure message;
						// answering No skips the change altogether.
						if (!ConfigManager.DisableSMSBubble(true))
						{
							MessageBox.Show(
								ConfigManager.myLanguageManager.Translate(
								"Cannot disable SMS-sent bubble on your system! Please refer to your manual."), 
								ConfigManager.myLanguageManager.Translate("Failed!"), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation, 
								MessageBoxDefaultButton.Button1);
						}
					}
				}

				MessageBox.Show(
					ConfigManager.myLanguageManager.Translate(
					"GuardMobile is active now! GuardMobile has been installed persistently, which means it survives program exits or softresets. To fully deactivate GuardMobile, use the Deactivate-button."), 
					ConfigManager.myLanguageManager.Translate("GuardMobile activated!"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk, 
					MessageBoxDefaultButton.Button1);

				this.SetStatusText();
			}

			Cursor.Current = Cursors.Default;			
			Cursor.Hide();
		}


		/// <summary>
		/// Tracks whether the context menu is taken to be open, so F2 can switch between opening it
		/// and closing it with Escape.
		/// </summary>
		private bool CM_show = false;

		/// <summary>
		/// Aufrufen des Aktions-Popups
		/// </summary>
		private void BTN_action2_Click(object sender, System.EventArgs e)
		{
			// The menu opens at the left edge, just below the status label and the one-pixel top
			// line.
			this.contextMenu1.Show(this, new Point(0, this.LBL_status.Height + PNL_top.Height));
			this.CM_show = true;
		}

		/// <summary>
		/// TaskbarMenu... ABOUT... AboutDialog anzeigen...
		/// </summary>
		private void MI_about_Click(object sender, System.EventArgs e)
		{
			// new form sizing?!
			if (this.CurrentAutoScaleDimensions.Height == 192)
				ConfigManager.ShowAboutDialogPocketPC(true);
			else
				ConfigManager.ShowAboutDialogPocketPC(false);
		}



		/// <summary>
		/// Damit immer etwas ausgegeben wird...
		/// </summary>
		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			// Einmal zeichnen lassen!
			this.Invalidate();

			// Hier prüfen wir, ob ein Wiggle Alarm "eingen" ist!
			if (this.wiggleAlarmInXSeconds > 0)
			{
				// The idle timer is reset every second during the countdown so that the device
				// stays awake.
				DorsaVia.Core.ResetSystemIdleTimer();
				// wenn noch 1 sekunde zum start, dann bimmeln starten!
				if (this.wiggleAlarmInXSeconds == 1)
				{
					GuardMobile_core.ActionManager.StartWiggleAlarm();
				}
				this.wiggleAlarmInXSeconds --;
			}

			// The stop button stays visible and the menu item stays disabled both during the
			// countdown and while ActionManager reports the alarm as enabled.
			if (ActionManager.WiggleAlarmEnabled || this.wiggleAlarmInXSeconds > 0)
			{
				this.BTN_stopwigglealarm.Visible = true;
				this.MI_wigglealarm.Enabled = false;
				DorsaVia.Core.ResetSystemIdleTimer();
			}
			else
			{
				this.BTN_stopwigglealarm.Visible = false;
				this.MI_wigglealarm.Enabled = true;
			}
		}

		/// <summary>
		/// Taskbarmenü... CLEAR FAILLOG gewählt... wir löschen...
		/// </summary>
		private void CMI_clearfail_Click(object sender, System.EventArgs e)
		{
			// prüfen ob wirklich der richtige herr grade hier ist!
			if (!CheckForProceedAllowed()) return;

			// Once the log is cleared, the next timer tick repaints the form, and OnPaint then
			// disables this menu item because the log is empty.
			ConfigManager.FailLogClear();
		}


		/// <summary>
		/// ctxMenu -> lang -> Sprache einstellen...
		/// </summary>
		private void MI_lang_Click(object sender, System.EventArgs e)
		{
			if (this.lcd == null)
				lcd = new LanguageChooserDialog(ConfigManager.LangIDs);

			lcd.ShowDialog();
			// The selection is read however the dialog was closed, and then every text is
			// translated again.
			ConfigManager.LangID = this.lcd.SelectedLanguage;
			
			Localize();
		}



		/// <summary>
		/// Hier DarkKey interception durchführen...
		/// </summary>
		private void GuardMobile_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				// F1 does the same as the first action button, including its PIN check.
				BTN_action1_Click(sender, e);
				e.Handled = true;
			}
			if(e.KeyCode == Keys.F2)
			{
				// BUGFIX, auf deutschen geräten wird zwei mal ausgelöst...
				this.CM_show = !this.CM_show;
				// Odd presses open the menu and even presses send Escape to close it;
				// BTN_action2_Click also sets the flag, so the next F2 closes a menu that was
				// opened by a tap.
				if (this.CM_show)
					this.contextMenu1.Show(this, new Point(0, this.LBL_status.Height + PNL_top.Height));
				else
					InTheHand.Windows.Forms.SendKeys.Send("{ESC}");
				e.Handled = true;
			}
		}

		/// <summary>
		/// Minimiere auf TaskBar...
		/// </summary>
		private void BTN_close_Click(object sender, System.EventArgs e)
		{
			// Only the window is minimized; nothing is closed or saved.
			this.Minimize();
		}

		/// <summary>
		/// Stoppt den Wiggle-Alarm!
		/// </summary>
		private void BTN_stopwigglealarm_Click(object sender, System.EventArgs e)
		{
			// prüfen ob wirklich der richtige herr grade hier ist!
			if (!CheckForProceedAllowed()) return;

			// Setting the countdown to zero also cancels an alarm that is still counting down and
			// has not started yet.
			this.wiggleAlarmInXSeconds = 0;
			ActionManager.StopWiggleAlarm();
		}

		/// <summary>
		/// Startet den Wiggle-Alarm...
		/// </summary>
		private void MI_wigglealarm_Click(object sender, System.EventArgs e)
		{
			if (!ActionManager.WiggleAlarmSupported)
				MessageBox.Show(ConfigManager.myLanguageManager.Translate("Wiggle alarm is not supported by this device!"), ConfigManager.myLanguageManager.Translate("Unsupported!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			else
			{
				// The notifier is set only when Client1 has a value; otherwise the earlier
				// WiggleAlarmNotifyer is left unchanged.
				if (ConfigManager.Client1 != null && ConfigManager.Client1.Length > 0)
				{
					DialogResult mbr = MessageBox.Show(ConfigManager.myLanguageManager.Translate("Do you want Client 1 to be notified, when wiggle alarm is activated?"), ConfigManager.myLanguageManager.Translate("Notify activation?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (mbr == System.Windows.Forms.DialogResult.Yes)
						ConfigManager.WiggleAlarmNotifyer = ConfigManager.Client1;
					else
						ConfigManager.WiggleAlarmNotifyer = null;
				}

				// A countdown that is already running is not restarted.
				if (this.wiggleAlarmInXSeconds <= 0)
					this.wiggleAlarmInXSeconds = 10;
			}
		}


		private void MI_checkforupdate_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;			
			Cursor.Show();

			Cursor.Current = Cursors.Default;			
			Cursor.Hide();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// The dialogs kept for reuse go with the main form, before the display does.
			if( disposing )
			{
				if (pcd != null) pcd.Dispose();
				if (cfd != null) cfd.Dispose();
				if (lcd != null) lcd.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BTN_close = new System.Windows.Forms.Button();
			this.LBL_status = new System.Windows.Forms.Label();
			this.BTN_action1 = new System.Windows.Forms.Button();
			this.BTN_action2 = new System.Windows.Forms.Button();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.MI_about = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.MI_settings = new System.Windows.Forms.MenuItem();
			this.MI_lang = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.MI_clearfail = new System.Windows.Forms.MenuItem();
			this.MI_wigglealarm = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.MI_exit = new System.Windows.Forms.MenuItem();
			this.PNL_bottom = new System.Windows.Forms.Panel();
			this.PNL_top = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.myTimer = new System.Windows.Forms.Timer();
			this.BTN_stopwigglealarm = new System.Windows.Forms.Button();
			this.PNL_bottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// BTN_close
			// 
			this.BTN_close.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.BTN_close.BackColor = System.Drawing.Color.Black;
			this.BTN_close.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.BTN_close.ForeColor = System.Drawing.Color.White;
			this.BTN_close.Location = new System.Drawing.Point(204, 0);
			this.BTN_close.Name = "BTN_close";
			this.BTN_close.Size = new System.Drawing.Size(36, 36);
			this.BTN_close.TabIndex = 9;
			this.BTN_close.Text = "X";
			this.BTN_close.Click += new System.EventHandler(this.BTN_close_Click);
			// 
			// LBL_status
			// 
			this.LBL_status.Dock = System.Windows.Forms.DockStyle.Top;
			this.LBL_status.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.LBL_status.ForeColor = System.Drawing.Color.Green;
			this.LBL_status.Location = new System.Drawing.Point(0, 0);
			this.LBL_status.Name = "LBL_status";
			this.LBL_status.Size = new System.Drawing.Size(240, 36);
			this.LBL_status.Text = "STATUS";
			// 
			// BTN_action1
			// 
			this.BTN_action1.BackColor = System.Drawing.Color.Black;
			this.BTN_action1.ForeColor = System.Drawing.Color.White;
			this.BTN_action1.Location = new System.Drawing.Point(3, 3);
			this.BTN_action1.Name = "BTN_action1";
			this.BTN_action1.Size = new System.Drawing.Size(118, 30);
			this.BTN_action1.TabIndex = 12;
			this.BTN_action1.Text = "button1";
			this.BTN_action1.Click += new System.EventHandler(this.BTN_action1_Click);
			// 
			// BTN_action2
			// 
			this.BTN_action2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.BTN_action2.BackColor = System.Drawing.Color.Black;
			this.BTN_action2.ForeColor = System.Drawing.Color.White;
			this.BTN_action2.Location = new System.Drawing.Point(119, 3);
			this.BTN_action2.Name = "BTN_action2";
			this.BTN_action2.Size = new System.Drawing.Size(118, 30);
			this.BTN_action2.TabIndex = 13;
			this.BTN_action2.Text = "Menu";
			this.BTN_action2.Click += new System.EventHandler(this.BTN_action2_Click);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.MI_about);
			this.contextMenu1.MenuItems.Add(this.menuItem4);
			this.contextMenu1.MenuItems.Add(this.MI_settings);
			this.contextMenu1.MenuItems.Add(this.MI_lang);
			this.contextMenu1.MenuItems.Add(this.menuItem5);
			this.contextMenu1.MenuItems.Add(this.MI_clearfail);
			this.contextMenu1.MenuItems.Add(this.MI_wigglealarm);
			this.contextMenu1.MenuItems.Add(this.menuItem3);
			this.contextMenu1.MenuItems.Add(this.MI_exit);
			// 
			// MI_about
			// 
			this.MI_about.Text = "About";
			this.MI_about.Click += new System.EventHandler(this.MI_about_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// MI_settings
			// 
			this.MI_settings.Text = "Settings";
			this.MI_settings.Click += new System.EventHandler(this.MI_settings_Click);
			// 
			// MI_lang
			// 
			this.MI_lang.Text = "Language";
			this.MI_lang.Click += new System.EventHandler(this.MI_lang_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// MI_clearfail
			// 
			this.MI_clearfail.Enabled = false;
			this.MI_clearfail.Text = "Clear fail log";
			this.MI_clearfail.Click += new System.EventHandler(this.CMI_clearfail_Click);
			// 
			// MI_wigglealarm
			// 
			this.MI_wigglealarm.Text = "Enable wiggle alarm";
			this.MI_wigglealarm.Click += new System.EventHandler(this.MI_wigglealarm_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// MI_exit
			// 
			this.MI_exit.Text = "Exit";
			this.MI_exit.Click += new System.EventHandler(this.MI_exit_Click);
			// 
			// PNL_bottom
			// 
			this.PNL_bottom.BackColor = System.Drawing.Color.Black;
			this.PNL_bottom.Controls.Add(this.BTN_action2);
			this.PNL_bottom.Controls.Add(this.BTN_action1);
			this.PNL_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PNL_bottom.Location = new System.Drawing.Point(0, 204);
			this.PNL_bottom.Name = "PNL_bottom";
			this.PNL_bottom.Size = new System.Drawing.Size(240, 36);
			// 
			// PNL_top
			// 
			this.PNL_top.BackColor = System.Drawing.Color.White;
			this.PNL_top.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_top.Location = new System.Drawing.Point(0, 36);
			this.PNL_top.Name = "PNL_top";
			this.PNL_top.Size = new System.Drawing.Size(240, 1);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 203);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(240, 1);
			// 
			// myTimer
			// 
			this.myTimer.Enabled = true;
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// BTN_stopwigglealarm
			// 
			this.BTN_stopwigglealarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BTN_stopwigglealarm.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(175)), ((System.Byte)(175)));
			this.BTN_stopwigglealarm.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BTN_stopwigglealarm.ForeColor = System.Drawing.Color.Black;
			this.BTN_stopwigglealarm.Location = new System.Drawing.Point(3, 159);
			this.BTN_stopwigglealarm.Name = "BTN_stopwigglealarm";
			this.BTN_stopwigglealarm.Size = new System.Drawing.Size(234, 39);
			this.BTN_stopwigglealarm.TabIndex = 11;
			this.BTN_stopwigglealarm.Text = "Stop wiggle alarm!";
			this.BTN_stopwigglealarm.Visible = false;
			this.BTN_stopwigglealarm.Click += new System.EventHandler(this.BTN_stopwigglealarm_Click);
			// 
			// GuardMobile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 240);
			this.ControlBox = false;
			this.Controls.Add(this.BTN_stopwigglealarm);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.PNL_top);
			this.Controls.Add(this.PNL_bottom);
			this.Controls.Add(this.BTN_close);
			this.Controls.Add(this.LBL_status);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimizeBox = false;
			this.Name = "GuardMobile";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Deactivate += new System.EventHandler(this.GuardMobile_Deactivate);
			this.Activated += new System.EventHandler(this.GuardMobile_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GuardMobile_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GuardMobile_KeyUp);
			this.Resize += new System.EventHandler(this.GuardMobile_Resize);
			this.PNL_bottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion
    }
}
