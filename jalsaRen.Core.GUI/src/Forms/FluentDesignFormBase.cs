using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.FluentDesignSystem;

using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Forms
{
    /// <summary>
    /// Třída reprezentující rozitelné okno s popky
    /// </summary>
    public class FluentDesignFormBase : FluentDesignForm, Interfaces.IPersistStateWindow
    {
        /// <summary>
        /// Vrací dané windows formu PersistWindowState pokud byla otevřena s persistantním stavem
        /// </summary>
        public PersistWindowState PersistState { get; }

        /// <summary>
        /// Vlastnost pro definici výchozího stavu okna, když není persist stav.
        /// </summary>
        protected virtual FormWindowState DefaultWindowState
        {
            // Used only when the form was created with position saving.
            get { return FormWindowState.Normal; }
        }

        /// <summary>
        /// Vlastnost pro definici výchozí pozice normálního okna,která je definovaná, když není persist stav. 
        /// </summary>
        protected virtual Point? DefaultWindowLocation
        {
            // With position saving this is the fallback when nothing was stored; without it the
            // form is placed here manually.
            get { return null; }
        }

        /// <summary>
        /// Vlastnost pro definování velikost normálního okna bez persistantního stavu.
        /// </summary>
        protected virtual Size? DefaultWindowSize
        {
            get { return null; }
        }

        /// <summary>
        /// Metoda pro vytvoření PersistWindowState pro načítaní/ukládání stavu okna v pozadí.
        /// Zajišťuje uložení či načtení velikosti, lokace a windows stavu okna.
        /// </summary>
        protected virtual PersistWindowState CreatePersistWindowState()
        {
            return new PersistWindowState(this);
        }

        /// <summary>
        /// Konstruktor formu FluentDesignFormBase pro vytvoření instance formuláře bez persistantního stavu.
        /// </summary>
        public FluentDesignFormBase()
            : this(false)
        {
        }

        /// <summary>
        /// Konstruktor formu FluentDesignFormBase pro vytvoření instance formuláře s možností označení příznaku savePostition (povolit/zakázat) persistantního stavu.
        /// </summary>
        public FluentDesignFormBase(bool savePosition)
        {
            Logger.LogDebug(Logger.AppendStackTraceToMessage($"New window created in thread with ID '{Thread.CurrentThread.ManagedThreadId}'", true));
            // Only forms created with position saving restore and store their state; otherwise
            // PersistState stays null.
            if (savePosition)
            {
                PersistState = CreatePersistWindowState();
                // The window state is restored in the constructor, before the handle exists; size
                // and location follow in OnCreateControl.
                PersistState.RestoreWindowState(DefaultWindowState);
            }
        }

        protected override FormPainter CreateFormBorderPainter()
        {
            // The custom painter draws no icon in the title bar.
            return new FluentDesignFormPainter(this, LookAndFeel);
        }

        /// <summary>
        /// Metoda volaná při události inicializace windows okna.
        /// </summary>
        /// <param name="e">Třída obsahující data o události Forms.Load.</param>
        /// <remarks>Událost je volaná vždy před událostí Forms.OnShown, a před timto, vždy také při použití metody Show()</remarks>
        protected override void OnLoad(System.EventArgs e)
        {
            // The designer skips the title and icon lookups, which rely on runtime settings and
            // resources.
            if (!DesignMode)
            {
                // The title and icon are set before base.OnLoad so the Load handlers already see
                // them.
                SetWindowTitle();

                Icon = GetWindowIcon();
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Nastavení titulku windows okna.
        /// </summary>
        protected virtual void SetWindowTitle()
        {
            Text = GetWindowTitle();
        }

        /// <summary>
        /// Vrací titulek FluentDesignFormBase tohoto okna.
        /// </summary>
        /// <returns>String reprezentující titulek okna k zobrazení.</returns>
        public virtual string GetWindowTitle()
        {
            return ApplicationSettings.ApplicationName;
        }

        /// <summary>
        /// Vrací Icon tohoto okna.
        /// </summary>
        protected virtual Icon GetWindowIcon()
        {
            return jalsaRen.Resources.ResourceManager.Instance.GetIcon("jalsaRen");
        }

        /// <summary>
        /// Metoda je volaná při vytvoření okna, obnoví velikost a umístění okna.
        /// </summary>
        protected override void OnCreateControl()
        {
            // Saved size and location are applied before the base creation so the form appears in
            // place without moving visibly.
            if (PersistState != null)
            {
                PersistState.RestoreWindowSize(DefaultWindowSize);
                PersistState.RestoreWindowLocation(DefaultWindowLocation);
            }
            else if (DefaultWindowLocation != null)
            {
                // Manual start position is needed, or Windows Forms overrides the assigned
                // Location when the form is shown.
                StartPosition = FormStartPosition.Manual;
                Location = DefaultWindowLocation.Value;
            }

            base.OnCreateControl();
        }

        private class FluentDesignFormPainter : FluentDesignFormPainterEx
        {
            public FluentDesignFormPainter(Control owner, ISkinProvider provider)
                : base(owner, provider)
            {
            }

            protected override Icon GetIcon()
            {
                // Returning null removes the title-bar icon, although the form Icon is still set
                // for the taskbar.
                return null;
            }

        }

        #region IPersistWindow Members

        /// <summary>
        /// Událost pro zaujetí aktivity před zavřením persistantního stavu formuláře.
        /// </summary>
        event FormClosingEventHandler Interfaces.IPersistStateWindow.FormClosing
        {
            // Interface events forward to the form's own events so the persistence helper can
            // subscribe through the interface.
            add { base.FormClosing += value; }
            remove { base.FormClosing -= value; }
        }

        /// <summary>
        /// Událost pro zaujetí aktivity před programovou změnou velikosti okna.
        /// </summary>
        event EventHandler Interfaces.IPersistStateWindow.Resize
        {
            add { base.Resize += value; }
            remove { base.Resize -= value; }
        }

        /// <summary>
        /// Událost pro zaujetí aktivity před programovou změnou umístění okna persistantního stavu formuláře.
        /// </summary>
        event EventHandler Interfaces.IPersistStateWindow.Move
        {
            add { base.Move += value; }
            remove { base.Move -= value; }
        }

        /// <summary>
        /// Vlastnost pro získání či změnu souřadnice levého horního rohu okna
        /// </summary>
        int Interfaces.IPersistStateWindow.Left
        {
            get { return Left; }
            set { Left = value; }
        }

        /// <summary>
        /// Vlastnost pro získání či změnu souřadnice horního rohu okna.
        /// </summary>
        int Interfaces.IPersistStateWindow.Top
        {
            get { return Top; }
            set { Top = value; }
        }

        /// <summary>
        /// Vlastnost pro získání či změnu šířky okna.
        /// </summary>
        int Interfaces.IPersistStateWindow.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        /// <summary>
        /// Vlastnost pro získání či změnu výšky okna.
        /// </summary>
        int Interfaces.IPersistStateWindow.Height
        {
            get { return Height; }
            set { Height = value; }
        }


        /// <summary>
        /// Vlastnost pro získání či změnu umístění levého horního rohu okna.
        /// </summary>
        Point Interfaces.IPersistStateWindow.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        /// <summary>
        /// Vlastnost pro získání či změnu velikosti okna.
        /// </summary>
        Size Interfaces.IPersistStateWindow.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        /// <summary>
        /// Vlastnost pro získání či změnu stylu okramování 
        /// </summary>
        FormBorderStyle Interfaces.IPersistStateWindow.FormBorderStyle
        {
            get { return FormBorderStyle; }
            set { FormBorderStyle = value; }
        }

        /// <summary>
        /// Vlastnost pro získání či změnu stavu okna (minimalizované, maximalizované, normální).
        /// </summary>
        FormWindowState Interfaces.IPersistStateWindow.WindowState
        {
            get { return WindowState; }
            set { WindowState = value; }
        }

        /// <summary>
        /// Vlastnost reprezentující kolekci displejových prvků.
        /// </summary>
        System.Windows.Forms.Control.ControlCollection Interfaces.IPersistStateWindow.Controls
        {
            get { return Controls; }
        }

        #endregion
    }
}
