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

partial class Languages { 
   private static Languages9 lcl9 = new Languages9();
   public static void ToLanguage9(this Translations.Country9 country) {
      lcl9.setLanguage9(country);
   }
}

partial class Languages9 { 
}
