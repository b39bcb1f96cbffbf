using System;
using System.Globalization;
using System.Windows.Forms;
using Phone;

namespace GuardMobile_core
{
  /// <summary>
  /// The protective actions on the phone, each switching its flag in ConfigManager, and the
  /// status messages to Client 1.
  /// </summary>
  public static class ActionManager
  {
    /// <summary>
    /// How far the motion sensor may move on one axis before the wiggle alarm goes off.
    /// </summary>
    private const double WiggleThreshold = 0.5;

    private static Timer locateTimer = null;
    private static Timer wiggleTimer = null;
    private static double[] wigglePosition = null;
    private static bool wiggleAlarmEnabled = false;
    private static bool wiggleAlarmSounding = false;

    private static void Send(string number, string text)
    {
      if (number != null && number.Length > 0)
        Device.SendSms(number, text);
    }

    /// <summary>
    /// Sends a text to Client 1, when set.
    /// </summary>
    internal static void SendToClient1(string text)
    {
      Send(ConfigManager.Client1, text);
    }

    /// <summary>
    /// Sends Client 1 a status message that starts with the device name.
    /// </summary>
    internal static void SendStatus(string text)
    {
      SendToClient1(ConfigManager.DeviceName + ": " + text);
    }

    /// <summary>
    /// Tells Client 1 that the device has restarted.
    /// </summary>
    public static void SendRestartNotification()
    {
      SendStatus("device restarted");
    }

    /// <summary>
    /// Locks the device.
    /// </summary>
    public static void ScreenLock()
    {
      ConfigManager.LockEnabled = true;
      Device.Lock();
    }

    /// <summary>
    /// Unlocks the device.
    /// </summary>
    public static void ScreenUnlock()
    {
      ConfigManager.LockEnabled = false;
      Device.Unlock();
    }

    /// <summary>
    /// Sounds the alarm.
    /// </summary>
    public static void AlarmOn()
    {
      ConfigManager.AlarmEnabled = true;
      Device.AlarmOn();
    }

    /// <summary>
    /// Silences the alarm.
    /// </summary>
    public static void AlarmOff()
    {
      ConfigManager.AlarmEnabled = false;
      Device.AlarmOff();
    }

    /// <summary>
    /// Forwards every ordinary SMS received from now on to Client 1.
    /// </summary>
    public static void StartMonitoring()
    {
      ConfigManager.MonitorEnabled = true;
    }

    /// <summary>
    /// Ends the forwarding.
    /// </summary>
    public static void StopMonitoring()
    {
      ConfigManager.MonitorEnabled = false;
    }

    /// <summary>
    /// Sends the client the position at once and then once a minute.
    /// </summary>
    public static void StartContinousLocate(string client)
    {
      ConfigManager.LocateEnabled = true;
      ConfigManager.LocateClientToInform = client;
      SendPosition(null, EventArgs.Empty);
      if (locateTimer == null)
      {
        locateTimer = new Timer();
        locateTimer.Interval = 60000;
        locateTimer.Tick += new EventHandler(SendPosition);
      }
      locateTimer.Enabled = true;
    }

    /// <summary>
    /// Ends sending positions.
    /// </summary>
    public static void StopContinousLocate()
    {
      ConfigManager.LocateEnabled = false;
      if (locateTimer != null)
        locateTimer.Enabled = false;
    }

    private static void SendPosition(object sender, EventArgs e)
    {
      double[] position = Device.GetPosition();
      string text = "no GPS fix";
      if (position != null)
        text = "position " + position[0].ToString(CultureInfo.InvariantCulture) + " " +
          position[1].ToString(CultureInfo.InvariantCulture);
      Send(ConfigManager.LocateClientToInform, ConfigManager.DeviceName + ": " + text);
    }

    /// <summary>
    /// Whether the device has a motion sensor.
    /// </summary>
    public static bool WiggleAlarmSupported
    {
      get { return Device.MotionSensorPresent; }
    }

    /// <summary>
    /// Whether the wiggle alarm is armed.
    /// </summary>
    public static bool WiggleAlarmEnabled
    {
      get { return wiggleAlarmEnabled; }
    }

    /// <summary>
    /// Arms the wiggle alarm at the device's present position.
    /// </summary>
    public static void StartWiggleAlarm()
    {
      wigglePosition = Device.ReadMotion();
      wiggleAlarmEnabled = true;
      if (wiggleTimer == null)
      {
        wiggleTimer = new Timer();
        wiggleTimer.Interval = 500;
        wiggleTimer.Tick += new EventHandler(wiggleTimer_Tick);
      }
      wiggleTimer.Enabled = true;
    }

    /// <summary>
    /// Disarms the wiggle alarm and silences it.
    /// </summary>
    public static void StopWiggleAlarm()
    {
      wiggleAlarmEnabled = false;
      if (wiggleTimer != null)
        wiggleTimer.Enabled = false;
      if (wiggleAlarmSounding)
      {
        wiggleAlarmSounding = false;
        Device.AlarmOff();
      }
    }

    private static void wiggleTimer_Tick(object sender, EventArgs e)
    {
      double[] position = Device.ReadMotion();
      if (wiggleAlarmSounding || position == null || wigglePosition == null)
        return;
      for (int i = 0; i < position.Length; i++)
      {
        if (Math.Abs(position[i] - wigglePosition[i]) > WiggleThreshold)
        {
          wiggleAlarmSounding = true;
          Device.AlarmOn();
          Send(ConfigManager.WiggleAlarmNotifyer, ConfigManager.DeviceName + ": wiggle alarm");
          return;
        }
      }
    }
  }
}
