/*
 * Calls LocaleManager directly to check filled-in literals, the key returned for an unknown
 * literal, grouping of negative numbers and the fallback to English for a missing locale.
 */
using Xunit;

namespace Game.Tests {
	// Job 3: localised text and numbers.
	public class LocaleTests {
		[Fact]
		public void LiteralFillsLabelsAndUnknownKeyGivesTheKey() {
			Assert.Equal("Level 1 (max. 20)", LocaleManager.getLiteral("_level_and_max", "lev", "1", "max", "20"));
			Assert.Equal("no_such_key", LocaleManager.getLiteral("no_such_key"));
			Assert.Equal("en", LocaleManager.currentLanguage);
		}

		[Fact]
		public void FormatNumberPlacesSeparatorsAfterTheSign() {
			LocaleManager.getLiteral("title_no_lifes");
			Assert.Equal("-1,234,567", LocaleManager.formatNumber(-1234567));
			Assert.Equal("-123,456", LocaleManager.formatNumber(-123456));
			Assert.Equal("999", LocaleManager.formatNumber(999));
		}

		[Fact]
		public void MissingLocaleFallsBackToEnglish() {
			// No "xx" locale loads, so the language ends as en and English literals are served.
			LocaleManager.loadLocale("xx");
			Assert.Equal("en", LocaleManager.currentLanguage);
			Assert.Equal("Out of lives", LocaleManager.getLiteral("title_no_lifes"));
		}
	}
}
