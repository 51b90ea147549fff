/*
 * Persists a language choice made from a CountryB value. The enum gains a ToLanguage extension in
 * the static Languages class, which forwards to one shared LanguagesB instance; setLanguage turns
 * the country into a culture code and saves it.
 */
using static Translations;

partial class Translations {
    public enum CountryB {
        Darussalam,
        Bulgaria,
        Bosnia,
        Belarus,
        Botswana,
        OtherLanguage
    }
}

static partial class Languages {
    private static LanguagesB languagesB = new LanguagesB();

    public static void ToLanguage(this Translations.CountryB country) {
        languagesB.setLanguage(country);
    }
}

partial class LanguagesB {
    // Stores the culture of the country's language in the Culture setting; it applies at the next start.
    public void setLanguage(Translations.CountryB country) {
        string sCulture;
        switch (country) {
            case Translations.CountryB.Darussalam: sCulture = "ms"; break;
            case Translations.CountryB.Bulgaria: sCulture = "bg"; break;
            case Translations.CountryB.Bosnia: sCulture = "bs"; break;
            case Translations.CountryB.Belarus: sCulture = "be"; break;
            case Translations.CountryB.Botswana: sCulture = "en"; break;
            // OtherLanguage, or any value not listed, returns here before anything is written, so
            // the stored culture stays as it was.
            default: return;
        }
        TeldeVan.Properties.Settings.Default.Culture = sCulture;
        TeldeVan.Properties.Settings.Default.Save();
    }
}
