/*
 * Same scheme as for CountryB: ToLanguage on a CountryC value forwards to a single LanguagesC
 * instance, whose setLanguage picks a culture code and writes it to the Culture setting.
 */
using static Translations;
partial class Translations {
   public enum CountryC {
      Costa_Rica,
      Cote_d_Ivore,
      Croatia,
      Cuba,
      Cyprus,
      Czech_Republic,
      OtherLanguage
   }
}

static partial class Languages { 
   private static LanguagesC languagesC = new LanguagesC();
   public static void ToLanguage(this Translations.CountryC country) {
      languagesC.setLanguage(country);
   }
}

partial class LanguagesC { 
   // Stores the culture of the country's language in the Culture setting; it applies at the next start.
   public void setLanguage(Translations.CountryC country) {
      string sCulture;
      switch (country) {
         // Costa_Rica and Cuba both yield "es", so the stored setting cannot tell the two
         // countries apart afterwards.
         case Translations.CountryC.Costa_Rica: sCulture = "es"; break;
         case Translations.CountryC.Cote_d_Ivore: sCulture = "fr"; break;
         case Translations.CountryC.Croatia: sCulture = "hr"; break;
         case Translations.CountryC.Cuba: sCulture = "es"; break;
         case Translations.CountryC.Cyprus: sCulture = "el"; break;
         case Translations.CountryC.Czech_Republic: sCulture = "cs"; break;
         // OtherLanguage returns without touching the setting or saving.
         default: return;
      }
      TeldeVan.Properties.Settings.Default.Culture = sCulture;
      TeldeVan.Properties.Settings.Default.Save();
   }
}
