// Stand-in for java.util.Locale (Java): the device's default locale.
using HeadlessUnity;

namespace HeadlessUnity.Android {

	[JavaClass("java/util/Locale")]
	public class JavaLocale {
		readonly string language, country;
		public JavaLocale(string language, string country) { this.language = language; this.country = country; }
		/// <summary>
		/// Always zh-CN here; Java gives the device's locale.
		/// </summary>
		public static JavaLocale getDefault() { return new JavaLocale("zh", "CN"); }
		public string getLanguage() { return language; }
		public string getCountry() { return country; }
	}
}
