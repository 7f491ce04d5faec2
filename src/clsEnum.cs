namespace WelriRa
{
    /// <summary>
    /// Enum values are fixed numbers; Kasse and Filiale are 0, so reordering or renumbering members
    /// changes which selection type a stored or transmitted number means. Wochentag starts at
    /// Montag = 1, so a zero-based day index needs an offset of one.
    /// </summary>
    public static class clsEnum
    {
        /// <summary>
        /// Die Typen für da einfache Auswahldatenarray im Responseobjekt 
        /// ADE_Einfachauswahl 
        /// EAT_Kasse
        /// EAT_Verkaeufer
        /// </summary>
        public enum EinfachauswahlTyp { Kasse = 0, Verkaeufer = 1 };

        /// <summary>
        /// Die Typen für da mehrfache Auswahldatenarray im Responseobjekt 
        /// MADE_Mehrfachauswahl 
        /// MAT_Filiale,
        /// MAT_Warengruppe
        /// MAT_Wochentag
        /// </summary>
        public enum MehrfachauswahlTyp { Filiale = 0, Warengruppe = 1, Wochentag = 2 };

        /// <summary>
        /// Auflistung der Wochentage, die ausgewählt werden können
        /// Montag = 1
        /// Dienstag = 2
        /// Mittwoch = 3
        /// Donnerstag = 4
        /// Freitag = 5
        /// Samstag = 6
        /// Sonntag = 7
        /// </summary>
        public enum Wochentag { Montag = 1, Dienstag = 2, Mittwoch = 3, Donnerstag = 4, Freitag = 5, Samstag = 6, Sonntag = 7 };
    }
}
