// Stand-ins for the maker's phone shell and power helpers and for its licence key check.
namespace DorsaVia
{
  /// <summary>
  /// The phone's task bar; this machine has none, so showing and hiding it changes nothing.
  /// </summary>
  public static class TaskBarHelper
  {
    /// <summary>
    /// Shows the task bar.
    /// </summary>
    public static void Show()
    {
    }

    /// <summary>
    /// Hides the task bar.
    /// </summary>
    public static void Hide()
    {
    }
  }

  /// <summary>
  /// The phone's power manager; this machine does not suspend, so there is no idle timer to reset.
  /// </summary>
  public static class Core
  {
    /// <summary>
    /// Resets the idle timer that would suspend the phone.
    /// </summary>
    public static void ResetSystemIdleTimer()
    {
    }
  }

  /// <summary>
  /// The maker's licence key check. No key is made here: every code is refused.
  /// </summary>
  public static class License
  {
    /// <summary>
    /// Says whether the registration code unlocks the product; always false.
    /// </summary>
    public static bool IsValid(string product, string registrationCode)
    {
      return false;
    }
  }
}
