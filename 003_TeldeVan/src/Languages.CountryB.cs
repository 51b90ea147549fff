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

static partial class Languages {
    private static Languages4 lcl4 = new Languages4();

    public static void ToLanguage4(this Translations.Country4 country) {
        lcl4.setLanguage4(country);
    }
}

partial class Languages4 {
    // Stores the culture of the country's language in the Culture setting; it applies at the next start.
    public void setLanguage4(Translations.Country4 country) {
        string sCulture;
        switch (country) {
            case Translations.Country4.Darussalam: sCulture = "ms"; break;
            case Translations.Country4.Bulgaria: sCulture = "bg"; break;
            case Translations.Country4.Bosnia: sCulture = "bs"; break;
            case Translations.Country4.Belarus: sCulture = "be"; break;
            case Translations.Country4.Botswana: sCulture = "en"; break;
            default: return;
        }
        TeldeVan.Properties.Settings.Default.Culture = sCulture;
        TeldeVan.Properties.Settings.Default.Save();
    }
}
