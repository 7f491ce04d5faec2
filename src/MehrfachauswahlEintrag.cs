/*
 * Holds one selectable entry with a label and an integer key, and notifies listeners when its
 * selection state changes.
 */
using System.ComponentModel;

namespace WelriRa {
    public class MehrfachauswahlEintrag : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool IsSelected;

        public string Bezeichnung { get; set; }
        public int Schluessel { get; set; }
        public bool Selected {
            get {
                return IsSelected;
            }
            set {
                // Equal values return early, so repeated sets raise no extra notifications.
                if (value == this.IsSelected)
                    return;

                this.IsSelected = value;
                // An empty property name tells listeners that all properties may have changed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        public MehrfachauswahlEintrag(string pBezeichnung, int pSchluessel, bool pSelected) {
            Bezeichnung = pBezeichnung;
            Schluessel = pSchluessel;
            // This goes through the setter, but no handler can be attached yet, so construction
            // raises no event.
            Selected = pSelected;
        }
    }
}
