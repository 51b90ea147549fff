/*
 * Provides an abstract Windows Forms text box that edits a value held in a Unit object, which the
 * subclass supplies through GetUnitInstance. Typed text is parsed into the unit on Enter, or on
 * losing focus after an edit, and the mouse wheel and up/down keys step the unit. Each of these
 * paths clamps the value to MinimumValue and MaximumValue, rewrites Text from the unit and raises
 * ValueChanged. The _textChanged flag marks typing not yet parsed and is cleared whenever Text is
 * rewritten. UnitTypeEditor lists the unit's values in a design-time drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Calsaria.Support.Units;

namespace Calsaria.Support.Controls
{
    public abstract class UnitTextBox : TextBox
    {
        /// <summary>
        /// True while Text holds typed input not yet parsed into _unit; OnLostFocus parses only
        /// when it is set.
        /// </summary>
        private bool _textChanged = false;
        protected const string UnitTextBoxCategory = "Unit Text Box";
        protected Unit _unit;
        protected double _minimumValue = -1;
        protected double _maximumValue = 1;
        private ErrorProvider _errorProvider;
        private bool _allowKbdUpDown = true;
        private bool _allowMouseWheelScroll = true;


        [Browsable(true), Category(UnitTextBoxCategory)]
        public event EventHandler ValueChanged = delegate { };

        [Browsable(false)]
        public abstract Enum UnitType { get; set; }

        [Browsable(false)]
        public Unit Unit { get => _unit; set => _unit = value; }

        [Browsable(false)]
        public override string Text { get => base.Text; set => base.Text = value; }

        [Browsable(true), Category(UnitTextBoxCategory)]
        public string Value
        {
            get => _unit.ToString();
            set
            {
                // Setting Value parses, clamps and rewrites Text but, unlike the edit paths,
                // raises no ValueChanged.
                _unit.TryParse(value);
                if (_unit.Value < _minimumValue)
                    _unit.Value = _minimumValue;

                if (_unit.Value > _maximumValue)
                    _unit.Value = _maximumValue;

                ForceUnitToText();
            }
        }

        [Browsable(true), Category(UnitTextBoxCategory), Description("The minimum value in the base unit"), DefaultValue(-1000)]
        public virtual double MinimumValue
        {
            get => _minimumValue;
            set
            {
                _minimumValue = value;
                // Only a value below the new minimum is moved, through the BaseUnitValue setter.
                // The maximum is not compared with the minimum, so when the minimum exceeds the
                // maximum the later maximum clamp wins: with minimum 5, maximum 1 and value 3, the
                // value ends at 1.
                if (BaseUnitValue < _minimumValue)
                    BaseUnitValue = _minimumValue;
                // Invalidate makes OnInvalidated rewrite Text from the unit even when the value
                // was left alone.
                Invalidate();
            }
        }

        [Browsable(true), Category(UnitTextBoxCategory), Description("The maximum value in the base unit"), DefaultValue(1000)]
        public virtual double MaximumValue
        {
            get => _maximumValue;
            set
            {
                _maximumValue = value;
                if (BaseUnitValue > _maximumValue)
                    BaseUnitValue = _maximumValue;
                Invalidate();
            }
        }

        [Browsable(true), Category(UnitTextBoxCategory)]
        public double BaseUnitValue
        {
            get => _unit.Value;
            set
            {
                // The limits are on the same scale as _unit.Value: with range -1 to 1, setting 2.5
                // stores 1 before the text is refreshed.
                _unit.Value = value;
                if (_unit.Value < _minimumValue)
                    _unit.Value = _minimumValue;

                if (_unit.Value > _maximumValue)
                    _unit.Value = _maximumValue;

                ForceUnitToText();
            }
        }

        [Browsable(true), Category(UnitTextBoxCategory), DefaultValue(2)]
        public int LeadingDigits
        {
            get => _unit.LeadingDigits;
            set
            {
                _unit.LeadingDigits = value;
                ForceUnitToText();
            }
        }

        [Browsable(true), Category(UnitTextBoxCategory), DefaultValue(0)]
        public int TrailingDigits
        {
            get => _unit.TrailingDigits;
            set
            {
                _unit.TrailingDigits = value;
                ForceUnitToText();
            }
        }

        [Browsable(true), Category(UnitTextBoxCategory), DefaultValue(true)]
        public bool AllowKbdUpDown { get => _allowKbdUpDown; set => _allowKbdUpDown = value; }

        [Browsable(true), Category(UnitTextBoxCategory), DefaultValue(true)]
        public bool AllowMouseWheelScroll { get => _allowMouseWheelScroll; set => _allowMouseWheelScroll = value; }

        public abstract Unit GetUnitInstance();

        public UnitTextBox()
        {
            MinimumSize = new Size(64, 0);
            Font = new Font(FontFamily.GenericMonospace, Font.Size);

            // Every member below reads _unit without a null check, so GetUnitInstance has to
            // return an instance.
            _unit = GetUnitInstance();
            _errorProvider = new ErrorProvider();

            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // The ErrorProvider is created by this control, so it is disposed along with it.
            if (disposing)
                _errorProvider.Dispose();
            base.Dispose(disposing);
        }

        public void ParseText()
        {
            OnEditFinished();
        }

        private void OnEditFinished()
        {
            // On success the value is clamped, Text is rewritten in the unit's own format and
            // ValueChanged is raised. On failure the typed text stays, an error marker is shown
            // and _textChanged stays set, so the next focus loss tries again.
            if (_unit.TryParse(Text))
            {
                if (_unit.Value < _minimumValue)
                    _unit.Value = _minimumValue;

                if (_unit.Value > _maximumValue)
                    _unit.Value = _maximumValue;

                Text = _unit.ToString();
                // Cleared after the Text assignment because assigning Text runs OnTextChanged,
                // which sets the flag again.
                _textChanged = false;
                FireValueChangedEvent();
            }
            else
            {
                _errorProvider.SetError(this, "Cannot convert text");
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (_textChanged)
            {
                OnEditFinished();
            }

            base.OnLostFocus(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Any positive delta adds one step and any negative delta subtracts one, whatever its
            // size; a zero delta changes nothing, and the base handler runs in every case.
            if (AllowMouseWheelScroll && e.Delta > 0)
            {
                _unit.AddStep();
                if (_unit.Value < _minimumValue)
                    _unit.Value = _minimumValue;

                if (_unit.Value > _maximumValue)
                    _unit.Value = _maximumValue;

                Text = _unit.ToString();
                _textChanged = false;
                FireValueChangedEvent();
            }

            if (AllowMouseWheelScroll && e.Delta < 0)
            {
                _unit.SubtractStep();
                if (_unit.Value < _minimumValue)
                    _unit.Value = _minimumValue;

                if (_unit.Value > _maximumValue)
                    _unit.Value = _maximumValue;

                Text = _unit.ToString();
                _textChanged = false;
                FireValueChangedEvent();
            }

            base.OnMouseWheel(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Return, Escape, the arrow keys and the page keys are handled here and never passed
            // to base.OnKeyDown, so KeyDown subscribers do not see them; all other keys go to the
            // base.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    OnEditFinished();
                    break;
                case Keys.Escape:
                    // Escape restores the text of the current value without parsing or raising
                    // ValueChanged, and leaves _textChanged as OnTextChanged sets it.
                    Text = _unit.ToString();
                    break;
                case Keys.Up:
                case Keys.PageUp:
                    if (AllowKbdUpDown)
                    {
                        _unit.AddStep();
                        if (_unit.Value < _minimumValue)
                            _unit.Value = _minimumValue;

                        if (_unit.Value > _maximumValue)
                            _unit.Value = _maximumValue;

                        Text = _unit.ToString();
                        _textChanged = false;
                        FireValueChangedEvent();
                    }
                    break;
                case Keys.Down:
                case Keys.PageDown:
                    if (AllowKbdUpDown)
                    {
                        _unit.SubtractStep();
                        if (_unit.Value < _minimumValue)
                            _unit.Value = _minimumValue;

                        if (_unit.Value > _maximumValue)
                            _unit.Value = _maximumValue;

                        Text = _unit.ToString();
                        _textChanged = false;
                        FireValueChangedEvent();
                    }
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            _textChanged = true;
            // Any edit clears the parse error marker, so the marker shows only until the text
            // changes.
            _errorProvider.Clear();
            base.OnTextChanged(e);
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            // Each invalidation discards unparsed typing by rewriting Text from the unit.
            Text = _unit.ToString();
            _textChanged = false;
        }

        /// <summary>
        /// Public way to bring Text in line with the unit without raising ValueChanged; the
        /// property setters above rely on it.
        /// </summary>
        public void ForceUnitToText()
        {
            Text = _unit.ToString();
            _textChanged = false;
        }

        private void FireValueChangedEvent()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// Design-time drop-down editor that lists the values returned by the edited control's
    /// Unit.GetUnitValues.
    /// </summary>
    internal class UnitTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Kept as a field so that ItemSelectedEventHandler can close the drop-down that EditValue
        /// opened.
        /// </summary>
        private IWindowsFormsEditorService _editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            if (provider != null)
            {
                _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (_editorService != null)
            {
                ListBox list = new ListBox();
                // The property being edited has to belong to a UnitTextBox, whose Unit supplies
                // the list entries.
                UnitTextBox box = context.Instance as UnitTextBox;
                foreach (var item in box.Unit.GetUnitValues())
                {
                    list.Items.Add(item);
                }
                list.IntegralHeight = false;
                // Turning IntegralHeight off lets the height be set exactly: the preferred height
                // plus the vertical margin plus one pixel per item.
                list.Height = list.PreferredHeight + list.Margin.Vertical + list.Items.Count;
                list.SelectedItem = value;
                list.SelectedValueChanged += ItemSelectedEventHandler;
                _editorService.DropDownControl(list);
                // If the incoming value was not among the items, nothing was preselected, so
                // closing without a pick returns null.
                value = list.SelectedItem;
                list.Dispose();
            }

            return value;
        }

        private void ItemSelectedEventHandler(object sender, EventArgs e)
        {
            if (_editorService != null)
                _editorService.CloseDropDown();
        }
    }
}
