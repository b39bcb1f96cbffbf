using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GuardMobile_core
{
  /// <summary>
  /// The program's settings, kept as "key=value" lines in GuardMobile.cfg beside the program,
  /// with the language, the fail log and the registration.
  /// </summary>
  public static class ConfigManager
  {
    /// <summary>
    /// Number of fail-log lines kept; the newest is at the highest index.
    /// </summary>
    public const int FailLogCount = 10;

    /// <summary>
    /// Translates the texts into the chosen language.
    /// </summary>
    public static LanguageManager myLanguageManager = new LanguageManager();

    /// <summary>
    /// The device PIN, also the clients' password.
    /// </summary>
    public static string SecretPIN = "1234";

    /// <summary>
    /// The name that starts each status message.
    /// </summary>
    public static string DeviceName = "GuardMobile";

    /// <summary>
    /// Client 1, which also receives the status messages.
    /// </summary>
    public static string Client1 = "";

    /// <summary>
    /// Client 2.
    /// </summary>
    public static string Client2 = "";

    /// <summary>
    /// Client 3.
    /// </summary>
    public static string Client3 = "";

    /// <summary>
    /// Whether only the clients may send commands.
    /// </summary>
    public static bool ClientRestrictionEnabled = false;

    /// <summary>
    /// Whether Client 1 is told of a restart.
    /// </summary>
    public static bool RebootNotificationEnabled = false;

    /// <summary>
    /// Whether the device is locked.
    /// </summary>
    public static bool LockEnabled = false;

    /// <summary>
    /// Whether the alarm sounds.
    /// </summary>
    public static bool AlarmEnabled = false;

    /// <summary>
    /// Whether SMS are forwarded to Client 1.
    /// </summary>
    public static bool MonitorEnabled = false;

    /// <summary>
    /// Whether the position is sent once a minute.
    /// </summary>
    public static bool LocateEnabled = false;

    /// <summary>
    /// The number that receives the positions.
    /// </summary>
    public static string LocateClientToInform = "";

    /// <summary>
    /// The number told when the wiggle alarm goes off; empty for none.
    /// </summary>
    public static string WiggleAlarmNotifyer = "";

    /// <summary>
    /// The tracker login.
    /// </summary>
    public static string QID = "";

    /// <summary>
    /// The tracker id.
    /// </summary>
    public static string TID = "";

    /// <summary>
    /// The registration code entered.
    /// </summary>
    public static string regcode = "";

    private static string applicationFullname = "";
    private static bool allowUninstall = true;
    private static bool wasActive = false;
    private static string langID = "English";
    private static string simID = "";
    private static string[] failLog = new string[FailLogCount];

    /// <summary>
    /// Sets the program file; the settings file and lang/ lie beside it.
    /// </summary>
    public static void SetApplicationFullname(string filename)
    {
      applicationFullname = filename;
    }

    private static string ApplicationFolder
    {
      get { return Path.GetDirectoryName(applicationFullname); }
    }

    private static string SettingsFile
    {
      get { return Path.Combine(ApplicationFolder, "GuardMobile.cfg"); }
    }

    private static string GetText(Dictionary<string, string> values, string key, string defaultValue)
    {
      string value;
      if (values.TryGetValue(key, out value))
        return value;
      return defaultValue;
    }

    private static bool GetFlag(Dictionary<string, string> values, string key, bool defaultValue)
    {
      bool flag;
      if (bool.TryParse(GetText(values, key, ""), out flag))
        return flag;
      return defaultValue;
    }

    /// <summary>
    /// Reads the "key=value" lines of a file; lines without "=" are ignored, and a file that
    /// cannot be read gives none.
    /// </summary>
    internal static Dictionary<string, string> ReadPairs(string filename)
    {
      Dictionary<string, string> values = new Dictionary<string, string>();
      try
      {
        foreach (string line in File.ReadAllLines(filename, Encoding.UTF8))
        {
          int separator = line.IndexOf('=');
          if (separator > 0)
            values[line.Substring(0, separator)] = line.Substring(separator + 1);
        }
      }
      catch (Exception)
      {}
      return values;
    }

    private static string LanguageFolder
    {
      get { return Path.Combine(ApplicationFolder, "lang"); }
    }

    /// <summary>
    /// Reads the settings file; what is missing or cannot be read takes its default.
    /// </summary>
    public static void Load()
    {
      Dictionary<string, string> values = ReadPairs(SettingsFile);

      SecretPIN = GetText(values, "PIN", "1234");
      DeviceName = GetText(values, "DeviceName", "GuardMobile");
      Client1 = GetText(values, "Client1", "");
      Client2 = GetText(values, "Client2", "");
      Client3 = GetText(values, "Client3", "");
      ClientRestrictionEnabled = GetFlag(values, "ClientRestriction", false);
      allowUninstall = GetFlag(values, "AllowUninstall", true);
      RebootNotificationEnabled = GetFlag(values, "RebootNotification", false);
      LockEnabled = GetFlag(values, "Lock", false);
      AlarmEnabled = GetFlag(values, "Alarm", false);
      MonitorEnabled = GetFlag(values, "Monitor", false);
      LocateEnabled = GetFlag(values, "Locate", false);
      LocateClientToInform = GetText(values, "LocateClient", "");
      WiggleAlarmNotifyer = GetText(values, "WiggleAlarmNotifyer", "");
      QID = GetText(values, "QID", "");
      TID = GetText(values, "TID", "");
      regcode = GetText(values, "RegCode", "");
      simID = GetText(values, "SimID", "");
      wasActive = GetFlag(values, "WasActive", false);
      for (int i = 0; i < FailLogCount; i++)
        failLog[i] = GetText(values, "FailLog" + i, "");
      LangID = GetText(values, "Language", "English");
    }

    /// <summary>
    /// Writes the settings file, with whether interception is active now.
    /// </summary>
    public static void Save()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("PIN=" + SecretPIN + "\n");
      sb.Append("DeviceName=" + DeviceName + "\n");
      sb.Append("Client1=" + Client1 + "\n");
      sb.Append("Client2=" + Client2 + "\n");
      sb.Append("Client3=" + Client3 + "\n");
      sb.Append("ClientRestriction=" + ClientRestrictionEnabled + "\n");
      sb.Append("AllowUninstall=" + allowUninstall + "\n");
      sb.Append("RebootNotification=" + RebootNotificationEnabled + "\n");
      sb.Append("Lock=" + LockEnabled + "\n");
      sb.Append("Alarm=" + AlarmEnabled + "\n");
      sb.Append("Monitor=" + MonitorEnabled + "\n");
      sb.Append("Locate=" + LocateEnabled + "\n");
      sb.Append("LocateClient=" + LocateClientToInform + "\n");
      sb.Append("WiggleAlarmNotifyer=" + WiggleAlarmNotifyer + "\n");
      sb.Append("QID=" + QID + "\n");
      sb.Append("TID=" + TID + "\n");
      sb.Append("RegCode=" + regcode + "\n");
      sb.Append("SimID=" + simID + "\n");
      sb.Append("WasActive=" + SMSInterceptor.IsActive + "\n");
      sb.Append("Language=" + langID + "\n");
      for (int i = 0; i < FailLogCount; i++)
        sb.Append("FailLog" + i + "=" + failLog[i] + "\n");
      File.WriteAllText(SettingsFile, sb.ToString(), Encoding.UTF8);
    }

    /// <summary>
    /// Whether interception was active at the last save.
    /// </summary>
    public static bool WasActive
    {
      get { return wasActive; }
    }

    /// <summary>
    /// Whether any of lock, alarm, monitoring and locating is on.
    /// </summary>
    public static bool IsAnyActionEnabled
    {
      get { return LockEnabled || AlarmEnabled || MonitorEnabled || LocateEnabled; }
    }

    /// <summary>
    /// The languages: English, then one for each file in lang/.
    /// </summary>
    public static string[] LangIDs
    {
      get
      {
        List<string> ids = new List<string>();
        ids.Add("English");
        if (Directory.Exists(LanguageFolder))
        {
          string[] files = Directory.GetFiles(LanguageFolder, "*.lang");
          Array.Sort(files);
          foreach (string file in files)
            ids.Add(Path.GetFileNameWithoutExtension(file));
        }
        return ids.ToArray();
      }
    }

    /// <summary>
    /// The chosen language; setting it loads its file from lang/.
    /// </summary>
    public static string LangID
    {
      get { return langID; }
      set
      {
        langID = value;
        if (value == "English")
          myLanguageManager.Load(null);
        else
          myLanguageManager.Load(Path.Combine(LanguageFolder, value + ".lang"));
      }
    }

    /// <summary>
    /// A fail-log line; "" for an empty slot.
    /// </summary>
    public static string FailLogGet(int index)
    {
      return failLog[index];
    }

    /// <summary>
    /// Adds a line at the highest index; the oldest line drops out.
    /// </summary>
    public static void FailLogAdd(string line)
    {
      Array.Copy(failLog, 1, failLog, 0, FailLogCount - 1);
      failLog[FailLogCount - 1] = line;
    }

    /// <summary>
    /// Empties the fail log, also in the settings file.
    /// </summary>
    public static void FailLogClear()
    {
      for (int i = 0; i < FailLogCount; i++)
        failLog[i] = "";
      Save();
    }

    /// <summary>
    /// Whether the registration code unlocks the program.
    /// </summary>
    public static bool IsRegistered
    {
      get { return DorsaVia.License.IsValid("GuardMobile", regcode); }
    }

    /// <summary>
    /// Tells the user that this is the unregistered version and asks whether to register now.
    /// </summary>
    /// <returns>true when the user wants to register</returns>
    public static bool ShowUnregisteredMessage()
    {
      DialogResult dr = MessageBox.Show(
        myLanguageManager.Translate("This is the unregistered version of GuardMobile. Do you want to register now?"),
        myLanguageManager.Translate("Unregistered version"),
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Question,
        MessageBoxDefaultButton.Button1);
      return dr == DialogResult.Yes;
    }

    /// <summary>
    /// Shows the program's name and version. A message box lays itself out for the screen, so
    /// VGA and QVGA screens need nothing different.
    /// </summary>
    public static void ShowAboutDialogPocketPC(bool vga)
    {
      AssemblyName name = Assembly.GetExecutingAssembly().GetName();
      MessageBox.Show(
        name.Name + " " + name.Version,
        myLanguageManager.Translate("About"),
        MessageBoxButtons.OK,
        MessageBoxIcon.Asterisk,
        MessageBoxDefaultButton.Button1);
    }

    /// <summary>
    /// Whether uninstalling is allowed. Setting it writes the registry value ua and sets the
    /// System attribute on the program folder's files, or clears it when allowed.
    /// </summary>
    public static bool AllowUninstall
    {
      get { return allowUninstall; }
      set
      {
        allowUninstall = value;
        try
        {
          RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\DorsaVia\\GuardMobile");
          rk.SetValue("ua", value ? "1" : "0");
          rk.Flush();
          rk.Close();

          foreach (string file in Directory.GetFiles(ApplicationFolder))
          {
            FileInfo fileInfo = new FileInfo(file);
            if (value)
              fileInfo.Attributes = fileInfo.Attributes & ~FileAttributes.System;
            else
              fileInfo.Attributes = fileInfo.Attributes | FileAttributes.System;
          }
        }
        catch (Exception)
        {}
      }
    }

    private const string SMSSettingsKey = "Software\\Microsoft\\Inbox\\Settings";

    /// <summary>
    /// Whether the messaging shows a bubble for each SMS sent.
    /// </summary>
    public static bool SMSBubbleEnabled
    {
      get
      {
        RegistryKey rk = Registry.CurrentUser.OpenSubKey(SMSSettingsKey);
        if (rk == null)
          return true;
        object value = rk.GetValue("SMSNoSentMsg", 0);
        rk.Close();
        return Convert.ToInt32(value) != 1;
      }
    }

    /// <summary>
    /// Switches the SMS-sent bubble off (or on again).
    /// </summary>
    /// <returns>false when the setting could not be written</returns>
    public static bool DisableSMSBubble(bool disable)
    {
      try
      {
        RegistryKey rk = Registry.CurrentUser.CreateSubKey(SMSSettingsKey);
        rk.SetValue("SMSNoSentMsg", disable ? 1 : 0, RegistryValueKind.DWord);
        rk.Flush();
        rk.Close();
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Compares the SIM card with the stored one: a first SIM is stored, a changed one is
    /// reported to Client 1 and then stored.
    /// </summary>
    public static void DoSimChangeCheck()
    {
      string current = Phone.Device.SimId;
      if (current == null || current.Length == 0 || current == simID)
        return;
      if (simID.Length > 0)
        ActionManager.SendStatus("SIM card changed, new SIM " + current);
      simID = current;
      Save();
    }
  }
}
