// Stand-in for the I2 Localization asset. The game's terms are its English text and English is the
// one language here, so a term translates to itself.
namespace I2.Loc;

public static class LocalizationManager {
	public static string GetTermTranslation(string term) => term;
}
