using System;
using Phone;

namespace GuardMobile_core
{
  /// <summary>
  /// Receives the SMS and carries out the commands "&lt;COMMAND&gt; &lt;PIN&gt;" (LOCK, ALARM,
  /// MONITOR, LOCATE, STOP) from the clients; while monitoring, forwards every other SMS to
  /// Client 1.
  /// </summary>
  public static class SMSInterceptor
  {
    private static readonly string[] commands = new string[] { "LOCK", "ALARM", "MONITOR", "LOCATE", "STOP" };

    private static string filename = "";
    private static SmsInterceptor interceptor = null;
    private static DateTime lastCommandReceived = DateTime.Now;

    /// <summary>
    /// Sets the program file that the application launcher starts.
    /// </summary>
    public static void SetFilename(string name)
    {
      filename = name;
    }

    /// <summary>
    /// Whether interception survives program exits: the application launcher is enabled.
    /// </summary>
    public static bool IsActive
    {
      get { return Device.LauncherEnabled; }
    }

    /// <summary>
    /// Enables the application launcher, which starts the program minimized.
    /// </summary>
    public static void ActivateIntercepting()
    {
      Device.EnableLauncher(filename + " minimized");
    }

    /// <summary>
    /// Disables the application launcher.
    /// </summary>
    public static void DeactivateIntercepting()
    {
      Device.DisableLauncher();
    }

    /// <summary>
    /// When the last command was accepted, or interception was started.
    /// </summary>
    public static DateTime LastCommandReceived
    {
      get { return lastCommandReceived; }
    }

    /// <summary>
    /// Starts receiving SMS, unless already receiving.
    /// </summary>
    public static void Start()
    {
      lastCommandReceived = DateTime.Now;
      if (interceptor == null)
      {
        interceptor = new SmsInterceptor();
        interceptor.MessageReceived += new SmsReceivedEventHandler(MessageReceived);
      }
    }

    /// <summary>
    /// Stops receiving SMS.
    /// </summary>
    public static void Stop()
    {
      if (interceptor != null)
      {
        interceptor.Dispose();
        interceptor = null;
      }
    }

    private static void Refuse(string sender, string reason)
    {
      ConfigManager.FailLogAdd(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " " + sender + ": " +
        ConfigManager.myLanguageManager.Translate(reason));
      ConfigManager.Save();
    }

    private static void MessageReceived(string sender, string body)
    {
      string text = body.Trim();
      int blank = text.IndexOf(' ');
      string command = (blank < 0 ? text : text.Substring(0, blank)).ToUpper();
      string pin = blank < 0 ? "" : text.Substring(blank + 1).Trim();

      if (Array.IndexOf(commands, command) < 0)
      {
        if (ConfigManager.MonitorEnabled)
          ActionManager.SendToClient1(sender + ": " + body);
        return;
      }
      if (ConfigManager.ClientRestrictionEnabled && sender != ConfigManager.Client1 &&
        sender != ConfigManager.Client2 && sender != ConfigManager.Client3)
      {
        Refuse(sender, "unknown sender");
        return;
      }
      if (pin != ConfigManager.SecretPIN)
      {
        Refuse(sender, "wrong PIN");
        return;
      }

      lastCommandReceived = DateTime.Now;
      switch (command)
      {
        case "LOCK":
          ActionManager.ScreenLock();
          break;
        case "ALARM":
          ActionManager.AlarmOn();
          break;
        case "MONITOR":
          ActionManager.StartMonitoring();
          break;
        case "LOCATE":
          ActionManager.StartContinousLocate(sender);
          break;
        case "STOP":
          ActionManager.ScreenUnlock();
          ActionManager.AlarmOff();
          ActionManager.StopMonitoring();
          ActionManager.StopContinousLocate();
          break;
      }
      ConfigManager.Save();
    }
  }
}
