/*
 * Reports the desired language and the licensed ones, and saves the choice to the registry or
 * resets it.
 */
using System.Collections.Generic;

namespace QuariNex.Platform.Client.Core
{
  public interface ILanguageProvider
  {
    string DesiredLanguage { get; }
    bool IsLanguageLicensed { get; }
    HashSet<string> LicensedLanguages { get; }

    void SaveToRegistry();
    void Reset();
  }
}
