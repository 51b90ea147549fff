/*
 * Handles CountryD choices: the ToLanguage extension passes the value to one LanguagesD instance,
 * which turns it into a culture code and saves it as the Culture setting.
 */
using static Translations;
partial class Translations {
   public enum CountryD {
      Denmark,
      Djibouti,
      Dominica,
      Domincan_Republic,
      OtherLanguage
   }
}

static partial class Languages { 
   private static LanguagesD languagesD = new LanguagesD();
   public static void ToLanguage(this Translations.CountryD country) {
      languagesD.setLanguage(country);
   }
}

partial class LanguagesD { 
   // Stores the culture of the country's language in the Culture setting; it applies at the next start.
   public void setLanguage(Translations.CountryD country) {
      string sCulture;
      switch (country) {
         case Translations.CountryD.Denmark: sCulture = "da"; break;
         case Translations.CountryD.Djibouti: sCulture = "fr"; break;
         case Translations.CountryD.Dominica: sCulture = "en"; break;
         case Translations.CountryD.Domincan_Republic: sCulture = "es"; break;
         // OtherLanguage exits here, so nothing is written or saved.
         default: return;
      }
      // Assigning only changes the in-memory setting; the Save call after it writes it to the user
      // settings store.
      TeldeVan.Properties.Settings.Default.Culture = sCulture;
      TeldeVan.Properties.Settings.Default.Save();
   }
}
