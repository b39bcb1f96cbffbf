// Stand-in for the phone's hardware and messaging: SMS, the application launcher, the SIM card,
// GPS, the motion sensor, the alarm sound and the device lock, all kept as files in the folder
// device/ beside the program.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Phone
{
  /// <summary>
  /// Handles an SMS that has arrived.
  /// </summary>
  public delegate void SmsReceivedEventHandler(string sender, string body);

  /// <summary>
  /// The phone, read from and written to the files in device/.
  /// </summary>
  public static class Device
  {
    /// <summary>
    /// The folder device/ beside the program.
    /// </summary>
    public static string Folder
    {
      get { return Path.Combine(Path.GetDirectoryName(typeof(Device).Assembly.Location), "device"); }
    }

    private static string FilePath(string name)
    {
      return Path.Combine(Folder, name);
    }

    private static void Append(string name, string line)
    {
      Directory.CreateDirectory(Folder);
      File.AppendAllText(FilePath(name), line + "\n");
    }

    /// <summary>
    /// The numbers in a file, separated by blanks; null when the file is absent or damaged.
    /// </summary>
    private static double[] ReadNumbers(string name, int count)
    {
      if (!File.Exists(FilePath(name)))
        return null;
      string[] parts = File.ReadAllText(FilePath(name)).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
      if (parts.Length < count)
        return null;
      double[] numbers = new double[count];
      for (int i = 0; i < count; i++)
      {
        if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
          return null;
      }
      return numbers;
    }

    /// <summary>
    /// Sends an SMS: appends "number: body" to outbox.txt.
    /// </summary>
    public static void SendSms(string number, string body)
    {
      Append("outbox.txt", number + ": " + body);
    }

    /// <summary>
    /// Whether the application launcher is enabled (launcher.txt is present).
    /// </summary>
    public static bool LauncherEnabled
    {
      get { return File.Exists(FilePath("launcher.txt")); }
    }

    /// <summary>
    /// Enables the application launcher with the command line it starts.
    /// </summary>
    public static void EnableLauncher(string commandLine)
    {
      Directory.CreateDirectory(Folder);
      File.WriteAllText(FilePath("launcher.txt"), commandLine + "\n");
    }

    /// <summary>
    /// Disables the application launcher.
    /// </summary>
    public static void DisableLauncher()
    {
      File.Delete(FilePath("launcher.txt"));
    }

    /// <summary>
    /// The SIM card's id from sim.txt; null when there is no SIM.
    /// </summary>
    public static string SimId
    {
      get
      {
        if (!File.Exists(FilePath("sim.txt")))
          return null;
        return File.ReadAllText(FilePath("sim.txt")).Trim();
      }
    }

    /// <summary>
    /// Latitude and longitude from position.txt; null when there is no fix.
    /// </summary>
    public static double[] GetPosition()
    {
      return ReadNumbers("position.txt", 2);
    }

    /// <summary>
    /// Whether the phone has a motion sensor (motion.txt is present).
    /// </summary>
    public static bool MotionSensorPresent
    {
      get { return File.Exists(FilePath("motion.txt")); }
    }

    /// <summary>
    /// The motion sensor's x, y and z from motion.txt; null when it cannot be read.
    /// </summary>
    public static double[] ReadMotion()
    {
      return ReadNumbers("motion.txt", 3);
    }

    /// <summary>
    /// Locks the device.
    /// </summary>
    public static void Lock()
    {
      Append("phone.log", "LOCK");
    }

    /// <summary>
    /// Unlocks the device.
    /// </summary>
    public static void Unlock()
    {
      Append("phone.log", "UNLOCK");
    }

    /// <summary>
    /// Starts the alarm sound.
    /// </summary>
    public static void AlarmOn()
    {
      Append("phone.log", "ALARM ON");
    }

    /// <summary>
    /// Stops the alarm sound.
    /// </summary>
    public static void AlarmOff()
    {
      Append("phone.log", "ALARM OFF");
    }
  }

  /// <summary>
  /// Receives SMS: once a second, on the UI thread, delivers the files in device/inbox/ oldest
  /// first (first line the sender, the rest the body) and deletes each one delivered.
  /// </summary>
  public class SmsInterceptor : IDisposable
  {
    private Timer timer;

    /// <summary>
    /// Raised for each SMS received.
    /// </summary>
    public event SmsReceivedEventHandler MessageReceived;

    public SmsInterceptor()
    {
      this.timer = new Timer();
      this.timer.Interval = 1000;
      this.timer.Tick += new EventHandler(this.timer_Tick);
      this.timer.Enabled = true;
    }

    private void timer_Tick(object sender, EventArgs e)
    {
      string inbox = Path.Combine(Device.Folder, "inbox");
      if (!Directory.Exists(inbox))
        return;
      FileInfo[] files = new DirectoryInfo(inbox).GetFiles();
      Array.Sort(files, new Comparison<FileInfo>(CompareAge));
      foreach (FileInfo file in files)
      {
        string[] lines = File.ReadAllText(file.FullName).Replace("\r\n", "\n").Split(new char[] { '\n' }, 2);
        file.Delete();
        if (this.MessageReceived != null)
          this.MessageReceived(lines[0].Trim(), lines.Length > 1 ? lines[1].Trim() : "");
      }
    }

    private static int CompareAge(FileInfo a, FileInfo b)
    {
      int result = a.LastWriteTimeUtc.CompareTo(b.LastWriteTimeUtc);
      return result != 0 ? result : string.CompareOrdinal(a.Name, b.Name);
    }

    /// <summary>
    /// Stops receiving.
    /// </summary>
    public void Dispose()
    {
      this.timer.Enabled = false;
      this.timer.Dispose();
    }
  }
}
