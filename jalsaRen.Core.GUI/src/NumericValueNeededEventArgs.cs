/*
 * Event arguments carrying an object Value and a settable NumericValue, which neither constructor
 * fills, so it starts null.
 */
namespace jalsaRen.Core.GUI {
    public class NumericValueNeededEventArgs : System.EventArgs {
        public object Value { get; set; }
        public object NumericValue { get; set; }

        public NumericValueNeededEventArgs() {
        }

        public NumericValueNeededEventArgs(object value) {
            this.Value = value;
        }
    }
}
