// Stand-in for the localization plugin's Language class: keeps the language in force, a two-letter code.
using System.Globalization;
using System.Linq;

public static class Language {
	static string current;

	static bool known(string code) {
		return !string.IsNullOrEmpty(code) && code.Length == 2 && CultureInfo.GetCultures(CultureTypes.NeutralCultures).Any(culture => !culture.Equals(CultureInfo.InvariantCulture) && culture.TwoLetterISOLanguageName == code);
	}

	/** At first the system's language, English where the system names none */
	public static string CurrentLanguage() {
		if (current == null) current = known(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) ? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName : "en";
		return current;
	}

	public static bool SwitchLanguage(string code) {
		if (!known(code)) return false;
		current = code;
		return true;
	}
}
