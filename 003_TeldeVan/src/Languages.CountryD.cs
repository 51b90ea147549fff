using static Translations;
partial class Translations {
   public enum Country9 {
      Denmark,
      Djibouti,
      Dominica,
      Domincan_Republic,
      OtherLanguage
   }
}

static partial class Languages { 
   private static Languages9 lcl9 = new Languages9();
   public static void ToLanguage9(this Translations.Country9 country) {
      lcl9.setLanguage9(country);
   }
}

partial class Languages9 { 
   // Stores the culture of the country's language in the Culture setting; it applies at the next start.
   public void setLanguage9(Translations.Country9 country) {
      string sCulture;
      switch (country) {
         case Translations.Country9.Denmark: sCulture = "da"; break;
         case Translations.Country9.Djibouti: sCulture = "fr"; break;
         case Translations.Country9.Dominica: sCulture = "en"; break;
         case Translations.Country9.Domincan_Republic: sCulture = "es"; break;
         default: return;
      }
      TeldeVan.Properties.Settings.Default.Culture = sCulture;
      TeldeVan.Properties.Settings.Default.Save();
   }
}
