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

partial class Languages { 
   private static Languages6 lcl6 = new Languages6();
   public static void ToLanguage6(this Translations.Country6 country) {
      lcl6.setLanguage6(country);
   }
}

partial class Languages6 { 
}
