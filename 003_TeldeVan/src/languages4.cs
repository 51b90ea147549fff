using static Translations;

partial class Translations {
    public enum Country4 {
        Darussalam,
        Bulgaria,
        Bosnia,
        Belarus,
        Botswana,
        OtherLanguage
    }
}

partial class Languages {
    private static Languages4 lcl4 = new Languages4();

    public static void ToLanguage4(this Translations.Country4 country) {
        lcl4.setLanguage4(country);
    }
}

partial class Languages4 {
}
