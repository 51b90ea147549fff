using static Translations;
partial class Translations {
   public enum Country6 {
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
   private static Languages6 lcl6 = new Languages6();
   public static void ToLanguage6(this Translations.Country6 country) {
      lcl6.setLanguage6(country);
   }
}

partial class Languages6 { 
   // Stores the culture of the country's language in the Culture setting; it applies at the next start.
   public void setLanguage6(Translations.Country6 country) {
      string sCulture;
      switch (country) {
         case Translations.Country6.Costa_Rica: sCulture = "es"; break;
         case Translations.Country6.Cote_d_Ivore: sCulture = "fr"; break;
         case Translations.Country6.Croatia: sCulture = "hr"; break;
         case Translations.Country6.Cuba: sCulture = "es"; break;
         case Translations.Country6.Cyprus: sCulture = "el"; break;
         case Translations.Country6.Czech_Republic: sCulture = "cs"; break;
         default: return;
      }
      TeldeVan.Properties.Settings.Default.Culture = sCulture;
      TeldeVan.Properties.Settings.Default.Save();
   }
}
