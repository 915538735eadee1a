using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace jalsaRen.Core.RegisterFiriem
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Zaznam", Namespace="http://schemas.datacontract.org/2004/07/RegisterFiriem.DataContracts")]
    [System.SerializableAttribute()]
    public class Zaznam : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DenZapisuField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ICOField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KonanieMenomSpolocnostiField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ObchodneMenoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OddielField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PravniFormaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PredmetCinnostiField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SidloField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SpolocniciField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatutarnyOrganField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VyskaVkladuKazdehoSpolecnikaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZakladniImanieField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DenZapisu {
            get {
                return this.DenZapisuField;
            }
            set {
                if ((object.ReferenceEquals(this.DenZapisuField, value) != true)) {
                    this.DenZapisuField = value;
                    this.RaisePropertyChanged("DenZapisu");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ICO {
            get {
                return this.ICOField;
            }
            set {
                if ((object.ReferenceEquals(this.ICOField, value) != true)) {
                    this.ICOField = value;
                    this.RaisePropertyChanged("ICO");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KonanieMenomSpolocnosti {
            get {
                return this.KonanieMenomSpolocnostiField;
            }
            set {
                if ((object.ReferenceEquals(this.KonanieMenomSpolocnostiField, value) != true)) {
                    this.KonanieMenomSpolocnostiField = value;
                    this.RaisePropertyChanged("KonanieMenomSpolocnosti");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ObchodneMeno {
            get {
                return this.ObchodneMenoField;
            }
            set {
                if ((object.ReferenceEquals(this.ObchodneMenoField, value) != true)) {
                    this.ObchodneMenoField = value;
                    this.RaisePropertyChanged("ObchodneMeno");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Oddiel {
            get {
                return this.OddielField;
            }
            set {
                if ((object.ReferenceEquals(this.OddielField, value) != true)) {
                    this.OddielField = value;
                    this.RaisePropertyChanged("Oddiel");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PravniForma {
            get {
                return this.PravniFormaField;
            }
            set {
                if ((object.ReferenceEquals(this.PravniFormaField, value) != true)) {
                    this.PravniFormaField = value;
                    this.RaisePropertyChanged("PravniForma");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PredmetCinnosti {
            get {
                return this.PredmetCinnostiField;
            }
            set {
                if ((object.ReferenceEquals(this.PredmetCinnostiField, value) != true)) {
                    this.PredmetCinnostiField = value;
                    this.RaisePropertyChanged("PredmetCinnosti");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sidlo {
            get {
                return this.SidloField;
            }
            set {
                if ((object.ReferenceEquals(this.SidloField, value) != true)) {
                    this.SidloField = value;
                    this.RaisePropertyChanged("Sidlo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Spolocnici {
            get {
                return this.SpolocniciField;
            }
            set {
                if ((object.ReferenceEquals(this.SpolocniciField, value) != true)) {
                    this.SpolocniciField = value;
                    this.RaisePropertyChanged("Spolocnici");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatutarnyOrgan {
            get {
                return this.StatutarnyOrganField;
            }
            set {
                if ((object.ReferenceEquals(this.StatutarnyOrganField, value) != true)) {
                    this.StatutarnyOrganField = value;
                    this.RaisePropertyChanged("StatutarnyOrgan");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VyskaVkladuKazdehoSpolecnika {
            get {
                return this.VyskaVkladuKazdehoSpolecnikaField;
            }
            set {
                if ((object.ReferenceEquals(this.VyskaVkladuKazdehoSpolecnikaField, value) != true)) {
                    this.VyskaVkladuKazdehoSpolecnikaField = value;
                    this.RaisePropertyChanged("VyskaVkladuKazdehoSpolecnika");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZakladniImanie {
            get {
                return this.ZakladniImanieField;
            }
            set {
                if ((object.ReferenceEquals(this.ZakladniImanieField, value) != true)) {
                    this.ZakladniImanieField = value;
                    this.RaisePropertyChanged("ZakladniImanie");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
