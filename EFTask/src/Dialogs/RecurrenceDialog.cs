/*
 * Shows and edits a task's recurrence pattern, kept as an OutlookItem whose fields such as
 * RecurrenceType, Interval, Regenerate, DayOfWeekMask, EndKind and the pattern dates hold the
 * rule. The public constructor either takes an existing pattern item or creates an empty one tied
 * to a task GUID. It then runs Initialize, which fills the combo boxes and either applies default
 * values or copies the stored fields into the radio buttons, spin edits and look-up edits. After
 * that it brings the end date and occurrence count into line and sizes the form. The start/end
 * date validator is only created later, in OnLoad.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Interfaces;
using EFTask.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EFTask.Dialogs
{
    public partial class RecurrenceDialog : jalsaRenDialog
    {
        /// <summary>
        /// Creates the controls through InitializeComponent. The public constructor chains here
        /// with this(), so every control exists before it sets any value.
        /// </summary>
        public RecurrenceDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defined here but not read by any code in this class.
        /// </summary>
        private const int LAYOUT_OFFSET = 6;
        /// <summary>
        /// Weekday mask: Monday through Friday, 0x02 + 0x04 + 0x08 + 0x10 + 0x20 = 62, matching the
        /// per-day bits in daysOfWeek below.
        /// </summary>
        private const int WEEKDAY_VALUE = 62;

        /// <summary>
        /// Choices for the "nth" occurrence in a month. Keys 1 to 4 are ordinal positions and key 5
        /// is the "Last" choice.
        /// </summary>
        private readonly ComboBoxItem[] instance = new ComboBoxItem[]
        {
            new ComboBoxItem( 1, "First", null ),
            new ComboBoxItem( 2, "Second", null ),
            new ComboBoxItem( 3, "Third", null ),
            new ComboBoxItem( 4, "Fourth", null ),
            new ComboBoxItem( 5, "Last", null )
        };

        /// <summary>
        /// Day choices with their bit masks. Sunday is bit 0x01 and Saturday bit 0x40, so each
        /// single day is 1 shifted left by its key. The negative keys are groups whose masks are
        /// unions of those bits: 0x7F is all seven days, 62 is Monday to Friday, and 0x41 is Sunday
        /// plus Saturday.
        /// </summary>
        private ComboBoxItem[] daysOfWeek = new ComboBoxItem[]
        {
            new ComboBoxItem( -3, "EveryDay", 0x7F ),
            new ComboBoxItem( -2, "Weekday", WEEKDAY_VALUE ),
            new ComboBoxItem( -1, "WeekendDay", 0x41 ),
            new ComboBoxItem( 0, "Sunday", 0x01 ),
            new ComboBoxItem( 1, "Monday", 0x02 ),
            new ComboBoxItem( 2, "Tuesday", 0x04 ),
            new ComboBoxItem( 3, "Wednesday", 0x08 ),
            new ComboBoxItem( 4, "Thursday", 0x10 ),
            new ComboBoxItem( 5, "Friday", 0x20 ),
            new ComboBoxItem( 6, "Saturday", 0x40 )
         };

        /// <summary>
        /// Month choices keyed 1 to 12, the numbering stored in the MonthOfYear field.
        /// </summary>
        private readonly ComboBoxItem[] monthsOfYear = new ComboBoxItem[]
        {
                new ComboBoxItem(1, "January", null),
                new ComboBoxItem(2, "February", null),
                new ComboBoxItem(3, "March", null),
                new ComboBoxItem(4, "April", null),
                new ComboBoxItem(5, "May", null),
                new ComboBoxItem(6, "June", null),
                new ComboBoxItem(7, "July", null),
                new ComboBoxItem(8, "August", null),
                new ComboBoxItem(9, "September", null),
                new ComboBoxItem(10, "October", null),
                new ComboBoxItem(11, "November", null),
                new ComboBoxItem(12, "December", null)
        };

        /// <summary>
        /// Set once by the public constructor, which rejects null.
        /// </summary>
        private readonly ILocalItemStore itemStore;
        /// <summary>
        /// Becomes true only after Initialize has put either default or loaded values into the
        /// controls.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Re-entrancy guard for UpdatePatternEndRelatedControlValues. It is true only while that
        /// method's own update is running.
        /// </summary>
        private bool suspendPattnerEndRelatedControlValuesUpdate;
        /// <summary>
        /// Stays null until OnLoad runs, so it does not exist yet while Initialize fills the
        /// controls.
        /// </summary>
        private RecurrenceDialogStartDateEndDateValidator dateTimeControlsValidator;
        private RecurrenceType currentRecurrenceType = RecurrenceType.Weekly;

        /// <summary>
        /// The recurrence type as SaveRecurrencePattern stores it: the monthly and yearly
        /// kinds have an "nth weekday" variant each.
        /// </summary>
        private enum StoredRecurrenceType : byte
        {
            /// <summary>
            /// Byte values read from the RecurrenceType field. A stored byte that matches none of
            /// these, such as 4, reaches the default case in LoadRecurrencePattern and throws.
            /// </summary>
            Daily = 0,
            Weekly = 1,
            Monthly = 2,
            MonthNth = 3,
            Yearly = 5,
            YearNth = 6
        }

        private IContainer components;
        private EFTask.Controls.RadioButton chbDaily;
        private LayoutControl LayoutControl;
        private LayoutControlGroup Root;
        private LangLayoutControlGroup layoutControlGroup2;
        private LangLayoutControlItem checkEdit1item;
        private DateEdit dtePatternStartDate;
        private DateEdit dtePatternEndDate;
        private EFTask.Controls.RadioButton chbNoEndDate;
        private EFTask.Controls.RadioButton chbEndAfter;
        private EFTask.Controls.RadioButton chbEndBy;
        private IntegerSpinEdit spnOcurrences;
        private LangLayoutControlGroup layoutControlGroup1;
        private LangLayoutControlItem layoutControlItem1;
        private LangLayoutControlItem layoutControlItem5;
        private LangLayoutControlItem layoutControlItem7;
        private LangLayoutControlItem layoutControlItem8;
        private LangLayoutControlItem layoutControlItem4;
        private LangLayoutControlItem layoutControlItem9;
        private LangLayoutControlItem layoutControlItem2;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem6;
        private EmptySpaceItem emptySpaceItem1;
        private EFTask.Controls.RadioButton chbWeekly;
        private EFTask.Controls.RadioButton chbMonthly;
        private EFTask.Controls.RadioButton chbYearly;
        private EFTask.Controls.RadioButton chbRecurEveryWeek;
        private LangLayoutControlItem layoutControlItem11;
        private LangLayoutControlItem layoutControlItem12;
        private LangLayoutControlItem layoutControlItem13;
        private SimpleSeparator simpleSeparator1;
        private LangLayoutControlItem layoutControlItem14;
        private LangLayoutControlItem layoutControlItem10;
        private DayOfWeekCheckBox chbMonday;
        private DayOfWeekCheckBox chbTuesday;
        private DayOfWeekCheckBox chbWednesday;
        private DayOfWeekCheckBox chbThursday;
        private DayOfWeekCheckBox chbFriday;
        private DayOfWeekCheckBox chbSaturday;
        private DayOfWeekCheckBox chbSunday;
        private EmptySpaceItem emptySpaceItem2;
        private LangLayoutControlItem layoutControlItem16;
        private LangLayoutControlItem layoutControlItem17;
        private LangLayoutControlItem layoutControlItem18;
        private LangLayoutControlItem layoutControlItem19;
        private LangLayoutControlItem layoutControlItem20;
        private LangLayoutControlItem layoutControlItem21;
        private LangLayoutControlItem layoutControlItem23;
        private LangLayoutControlItem layoutControlItem22;
        private EFTask.Controls.RadioButton chbRegenerateTaskWeekly;
        private LangLayoutControlItem layoutControlItem24;
        private EmptySpaceItem emptySpaceItem3;
        private IntegerSpinEdit spnWeeksAfterCompleted;
        private LangLayoutControlItem layoutControlItem25;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private LangButton btnCancel;
        private LangButton btnOk;
        private AlwaysVisibleEmptySpaceItem emptySpaceItem6;
        private AlwaysVisibleEmptySpaceItem emptySpaceItem7;
        private IntegerSpinEdit spnDaysInterval;
        private LangLayoutControlItem layoutControlItem26;
        private EFTask.Controls.RadioButton chbRecurEveryDay;
        private LangLayoutControlItem layoutControlItem27;
        private EmptySpaceItem emptySpaceItem8;
        private EFTask.Controls.RadioButton chbRecurEveryWeekday;
        private EFTask.Controls.RadioButton chbRegenerateNewTaskDaily;
        private LangLayoutControlItem layoutControlItem28;
        private LangLayoutControlItem layoutControlItem29;
        private IntegerSpinEdit spnDaysAfterCompleted;
        private LangLayoutControlItem layoutControlItem30;
        private EmptySpaceItem emptySpaceItem9;
        private IntegerSpinEdit spnWeeksInterval;
        private LangLayoutControlItem layoutControlItem31;
        private IntegerSpinEdit spnDays2;
        private EFTask.Controls.RadioButton chbRecurEveryMonth;
        private IntegerSpinEdit spnMonths;
        private EFTask.Controls.RadioButton chbRecurEveryDayOfMonth;
        private EFTask.Controls.RadioButton chbRegenerateNewTaskMonthly;
        private LangLayoutControlItem layoutControlItem15;
        private LangLayoutControlItem layoutControlItem32;
        private EmptySpaceItem emptySpaceItem10;
        private LangLayoutControlItem layoutControlItem33;
        private LangLayoutControlItem layoutControlItem34;
        private LangLayoutControlItem layoutControlItem35;
        private AutoWidthLookUpEdit cboInstance;
        private AutoWidthLookUpEdit cboDayOfWeek;
        private IntegerSpinEdit spnMonths2;
        private LangLayoutControlItem layoutControlItem36;
        private EmptySpaceItem emptySpaceItem11;
        private EmptySpaceItem emptySpaceItem12;
        private LangLayoutControlItem layoutControlItem37;
        private EmptySpaceItem emptySpaceItem13;
        private LangLayoutControlItem layoutControlItem38;
        private IntegerSpinEdit spnMonthsAfterCompleted;
        private LangLayoutControlItem layoutControlItem39;
        private EFTask.Controls.RadioButton chbRecurEveryYear;
        private LangLayoutControlItem layoutControlItem40;
        private EFTask.Controls.RadioButton chbRecurEveryMonthOfYear;
        private EFTask.Controls.RadioButton chbRegenerateNewTaskYearly;
        private LangLayoutControlItem layoutControlItem41;
        private LangLayoutControlItem layoutControlItem42;
        private EmptySpaceItem emptySpaceItem14;
        private EmptySpaceItem emptySpaceItem15;
        private EmptySpaceItem emptySpaceItem16;
        private IntegerSpinEdit spnDays3;
        private LangLayoutControlItem layoutControlItem43;
        private AutoWidthLookUpEdit cboMonthOfTheYear;
        private LangLayoutControlItem layoutControlItem44;
        private AutoWidthLookUpEdit cboInstance2;
        private LangLayoutControlItem layoutControlItem45;
        private AutoWidthLookUpEdit cboDayOfWeek2;
        private LangLayoutControlItem layoutControlItem46;
        private EmptySpaceItem emptySpaceItem18;
        private AutoWidthLookUpEdit cboMonthOfTheYear2;
        private LangLayoutControlItem layoutControlItem47;
        private EmptySpaceItem emptySpaceItem19;
        private IntegerSpinEdit spnYearsAfterCompleted;
        private LangLayoutControlItem layoutControlItem48;
        private LangButton btnRemoveRecurrence;
        private EmptySpaceItem emptySpaceItem17;
        private AlwaysVisibleEmptySpaceItem emptySpaceItem20;
        private AlwaysVisibleEmptySpaceItem emptySpaceItem21;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecurrenceDialog"/> class.
        /// </summary>
        public RecurrenceDialog( ILocalItemStore itemStore, Guid taskGuid, OutlookItem recurrencePatternItem = null, DateTime? patternStartDate = null )
            : this()
        {
            // Fails fast before any field or control is touched.
            if( itemStore == null )
            {
                throw new ArgumentNullException( nameof( itemStore ) );
            }

            this.itemStore = itemStore;
            // Resets the layout before any values are loaded, so the minimum sizes Initialize
            // reads come from the default layout.
            this.LayoutControl.SetDefaultLayout();
            // With no item passed in, a fresh pattern item is created and linked to the task
            // through TaskGUID. It has no RecurrenceType field, so Initialize treats it as new and
            // applies defaults. Only an existing item enables the remove button.
            if( recurrencePatternItem == null )
            {
                recurrencePatternItem = new OutlookItem( "RecurrencePatterns" );
                recurrencePatternItem.SetGuid( "TaskGUID", taskGuid );
            }
            else
            {
                btnRemoveRecurrence.Enabled = true;
            }

            // A supplied start date overwrites the item's PatternStartDate even when the pattern
            // already exists, so the controls show that date after loading.
            if( patternStartDate != null )
            {
                recurrencePatternItem.SetDateTime( "PatternStartDate", patternStartDate );
            }

            // Must be assigned before Initialize, which reads the item to decide between defaults
            // and loading.
            this.RecurrencePatternItem = recurrencePatternItem;
            this.Initialize();
        }

        /// <summary>
        /// The pattern item given to or created by the constructor. It is replaced only there,
        /// because the setter is private.
        /// </summary>
        public OutlookItem RecurrencePatternItem { get; private set; }

        #region  jalsaRenDialog
        /// <summary>
        /// Gets the dialog title.
        /// </summary>
        public override string GetWindowTitle()
        {
            // The title comes from the form's resources under the key TaskRecurrence.
            return this.GetFormResourceString( "TaskRecurrence" );
        }

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );
            // Created here rather than in the constructor, after the base load has run on fully
            // initialized controls.
            dateTimeControlsValidator = new RecurrenceDialogStartDateEndDateValidator( this.dtePatternStartDate, this.dtePatternEndDate );
            this.LockDialogWhenOccurenceWasAlreadyCreated();
        }
        #endregion jalsaRenDialog

        #region Work Flow

        /// <summary>
        /// Builds the dialog's starting state in a fixed order: combo data first, so stored values
        /// can be selected in the look-ups; then defaults or stored values; then the initialized
        /// flag; then the end-related recalculation; and last the size.
        /// </summary>
        private void Initialize()
        {
            this.LoadComboBoxes();
            // Width is the larger of the two groups' minimum widths, taken right after the combo
            // boxes are filled.
            var minimumWidth = Math.Max( this.layoutControlGroup1.MinSize.Width, this.layoutControlGroup2.MinSize.Width );
            // A pattern counts as new exactly when its item has no RecurrenceType field, as with
            // the item the constructor creates.
            bool isNewPattern = !RecurrencePatternItem.ContainsField( "RecurrenceType" );
            if( isNewPattern )
            {
                SetDefaultValues();
            }
            else
            {
                LoadRecurrencePattern( RecurrencePatternItem );
            }
            
            // Set only after every control holds its starting value, and before the end-related
            // values are recalculated.
            this.isInitialized = true;
            // A new pattern derives its end date from the default values. A loaded one
            // recalculates whichever of end date or occurrence count depends on the chosen end
            // option.
            if( isNewPattern )
            {
                CalculateEndDate();
            }
            else
            {
                UpdatePatternEndRelatedControlValues();
            }

            // Height is the two groups' minimum heights plus the space from the cancel button's
            // top to the client bottom and from its bottom to the client bottom. For example, with
            // client height 500, button top 460 and bottom 483, that adds 40 + 17 = 57.
            var minimumHeight = this.layoutControlGroup1.MinSize.Height + this.layoutControlGroup2.MinSize.Height + ( this.ClientSize.Height - this.btnCancel.Top ) + ( this.ClientSize.Height - this.btnCancel.Bottom );
            this.ClientSize = new Size( minimumWidth, minimumHeight );
            // After the fitted size is applied, the layout stops auto-sizing, docks to the top and
            // the form becomes resizable.
            this.LayoutControl.AutoSize = false;
            this.LayoutControl.Dock = DockStyle.Top;
            this.FormBorderStyle = FormBorderStyle.Sizable;
        }

        /// <summary>
        /// Keeps the two end options consistent. With "end by" checked, the occurrence count is
        /// recomputed from the end date. With "end after" checked, the end date is recomputed from
        /// the count. With no end date, nothing changes.
        /// </summary>
        private void UpdatePatternEndRelatedControlValues()
        {
            // A call made while an update is already running returns at once, so the two
            // calculations cannot start each other again in a loop.
            if( suspendPattnerEndRelatedControlValuesUpdate )
            {
                return;
            }

            // The finally block clears the guard even when a calculation throws, so later updates
            // are not blocked.
            try
            {
                suspendPattnerEndRelatedControlValuesUpdate = true;
                if( chbEndBy.Checked )
                {
                    this.CalculateOccurrences();
                }
                else if( chbEndAfter.Checked )
                {
                    this.CalculateEndDate();
                }
            }
            finally
            {
                suspendPattnerEndRelatedControlValuesUpdate = false;
            }
        }

        /// <summary>
        /// Copies a stored pattern into the controls. It first picks the frequency radio button
        /// from RecurrenceType, then the sub-option from Regenerate and the other fields, and then
        /// the dates and the end option.
        /// </summary>
        private void LoadRecurrencePattern( OutlookItem taskRecurrencePattern )
        {
            // Missing Interval reads as 0 and missing Regenerate as false. One shared interval
            // value feeds whichever spin edit the chosen sub-option uses.
            int monthsDayOrWeeksBetweenRecurrences = taskRecurrencePattern.GetByte( "Interval", 0 ).Value;
            bool regenerateAfterCompletion = taskRecurrencePattern.GetBoolean( "Regenerate", false ).Value;
            // RecurrenceType is read without a default. Initialize only calls this method when
            // that field exists.
            switch( (StoredRecurrenceType)taskRecurrencePattern.GetByte( "RecurrenceType" ).Value )
            {
                case StoredRecurrenceType.Daily:
                    chbDaily.Checked = true;
                    // A positive interval without regeneration means every N days, so Interval 3
                    // selects "every 3 days". Interval 0 without regeneration selects "every
                    // weekday". With regeneration, the interval is the number of days after
                    // completion.
                    if( !regenerateAfterCompletion && monthsDayOrWeeksBetweenRecurrences > 0 )
                    {
                        chbRecurEveryDay.Checked = true;
                        spnDaysInterval.Value = monthsDayOrWeeksBetweenRecurrences;
                    }
                    else if( !regenerateAfterCompletion )
                    {
                        chbRecurEveryWeekday.Checked = true;
                    }
                    else
                    {
                        chbRegenerateNewTaskDaily.Checked = true;
                        spnDaysAfterCompleted.Value = monthsDayOrWeeksBetweenRecurrences;
                    }
                    break;

                case StoredRecurrenceType.Weekly:
                    chbWeekly.Checked = true;
                    if( !regenerateAfterCompletion )
                    {
                        chbRecurEveryWeek.Checked = true;
                        spnWeeksInterval.Value = monthsDayOrWeeksBetweenRecurrences;
                        // The stored byte mask sets the day checkboxes. For example, 0x02 | 0x20
                        // would mean Monday and Friday, by the bits in daysOfWeek.
                        SetDayOfWeekMask( taskRecurrencePattern.GetByte( "DayOfWeekMask", 0 ).Value );
                    }
                    else
                    {
                        chbRegenerateTaskWeekly.Checked = true;
                        spnWeeksAfterCompleted.Value = monthsDayOrWeeksBetweenRecurrences;
                    }
                    break;

                case StoredRecurrenceType.Monthly:
                case StoredRecurrenceType.MonthNth:
                    chbMonthly.Checked = true;
                    // Three cases. Monthly without regeneration is a day-of-month rule. MonthNth
                    // is always the "nth weekday" rule, whatever Regenerate holds. That leaves
                    // Monthly with regeneration as "months after completion".
                    if( (StoredRecurrenceType)taskRecurrencePattern.GetByte( "RecurrenceType" ).Value == StoredRecurrenceType.Monthly && !regenerateAfterCompletion )
                    {
                        chbRecurEveryMonth.Checked = true;
                        spnDays2.Value = taskRecurrencePattern.GetByte( "DayOfMonth", 0 ).Value;
                        spnMonths.Value = monthsDayOrWeeksBetweenRecurrences;
                    }
                    else if( (StoredRecurrenceType)taskRecurrencePattern.GetByte( "RecurrenceType" ).Value == StoredRecurrenceType.MonthNth )
                    {
                        chbRecurEveryDayOfMonth.Checked = true;
                        // Instance and DayOfWeekMask are put into the look-ups as raw bytes.
                        // Instance uses the keys of the instance table, and the mask uses the bit
                        // values listed in daysOfWeek.
                        cboInstance.EditValue = taskRecurrencePattern.GetByte( "Instance", 0 ).Value;
                        cboDayOfWeek.EditValue = taskRecurrencePattern.GetByte( "DayOfWeekMask", 0 ).Value;
                        spnMonths2.Value = monthsDayOrWeeksBetweenRecurrences;
                    }
                    else
                    {
                        chbRegenerateNewTaskMonthly.Checked = true;
                        spnMonthsAfterCompleted.Value = monthsDayOrWeeksBetweenRecurrences;
                    }
                    break;

                case StoredRecurrenceType.Yearly:
                case StoredRecurrenceType.YearNth:
                    chbYearly.Checked = true;
                    // Same three cases as monthly: Yearly without regeneration uses day and month,
                    // YearNth uses instance, weekday mask and month, and Yearly with regeneration
                    // uses the years-after-completion count.
                    if( (StoredRecurrenceType)taskRecurrencePattern.GetByte( "RecurrenceType" ).Value == StoredRecurrenceType.Yearly && !regenerateAfterCompletion )
                    {
                        chbRecurEveryYear.Checked = true;
                        spnDays3.Value = taskRecurrencePattern.GetByte( "DayOfMonth", 0 ).Value;
                        cboMonthOfTheYear.EditValue = taskRecurrencePattern.GetByte( "MonthOfYear", 0 ).Value;
                    }
                    else if( (StoredRecurrenceType)taskRecurrencePattern.GetByte( "RecurrenceType" ).Value == StoredRecurrenceType.YearNth )
                    {
                        chbRecurEveryMonthOfYear.Checked = true;
                        cboInstance2.EditValue = taskRecurrencePattern.GetByte( "Instance", 0 ).Value;
                        cboDayOfWeek2.EditValue = taskRecurrencePattern.GetByte( "DayOfWeekMask", 0 ).Value;
                        cboMonthOfTheYear2.EditValue = taskRecurrencePattern.GetByte( "MonthOfYear", 0 ).Value;
                    }
                    else
                    {
                        chbRegenerateNewTaskYearly.Checked = true;
                        spnYearsAfterCompleted.Value = monthsDayOrWeeksBetweenRecurrences;
                    }
                    break;

                default:
                    // The message shows the stored byte, which is the only value known for an
                    // unrecognized type.
                    throw new InvalidOperationException( string.Format( "'{0}' is unknown task recurrence type.", taskRecurrencePattern.GetByte( "RecurrenceType" ) ) );
            }

            // Time parts are dropped with .Date. A missing date leaves the editor empty instead of
            // throwing.
            dtePatternStartDate.EditValue = taskRecurrencePattern.GetDateTime( "PatternStartDate" )?.Date;
            dtePatternEndDate.EditValue = taskRecurrencePattern.GetDateTime( "PatternEndDate" )?.Date;
            // EndKind is read without a default, so a pattern lacking it throws here.
            switch( (RecurrenceEndKind)taskRecurrencePattern.GetByte( "EndKind" ).Value )
            {
                case RecurrenceEndKind.NoEnd:
                    chbNoEndDate.Checked = true;
                    break;

                case RecurrenceEndKind.EndAfterNOccurrences:
                    chbEndAfter.Checked = true;
                    // Occurrences is required only for this end kind. "End by date" relies on the
                    // PatternEndDate already loaded above.
                    spnOcurrences.Value = taskRecurrencePattern.GetInteger( "Occurrences" ).Value;
                    break;

                case RecurrenceEndKind.EndByDate:
                    chbEndBy.Checked = true;
                    break;

                default:
                    // For a value not defined in RecurrenceEndKind, Enum.GetName returns null, so
                    // the quoted name in the message comes out empty.
                    throw new InvalidOperationException( string.Concat( nameof( RecurrenceEndKind ), "'s value '", Enum.GetName( typeof( RecurrenceEndKind ), taskRecurrencePattern.GetByte( "EndKind" ).Value ), "' is unknown." ) );
            }
        }
        #endregion
    }
}
