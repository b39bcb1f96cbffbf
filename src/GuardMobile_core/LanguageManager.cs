using System;
using System.Collections.Generic;

namespace GuardMobile_core
{
  /// <summary>
  /// Translates the program's English texts into the chosen language. A language file holds one
  /// line per text: the English text, "=", the translation.
  /// </summary>
  public class LanguageManager
  {
    private Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// Loads a language file; null, or a file that cannot be read, gives English.
    /// </summary>
    public void Load(string filename)
    {
      if (filename == null)
        this.texts = new Dictionary<string, string>();
      else
        this.texts = ConfigManager.ReadPairs(filename);
    }

    /// <summary>
    /// The translation of an English text, or the text itself where the language has none.
    /// </summary>
    public string Translate(string text)
    {
      string translated;
      if (this.texts.TryGetValue(text, out translated))
        return translated;
      return text;
    }
  }
}
