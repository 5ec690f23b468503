using System.Globalization;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// One command-line switch, known by a short and a full name (<c>/s</c> or <c>/server</c>) and
    /// given as <c>/name</c> or <c>/name:value</c>.
    /// </summary>
    public abstract class CliSwitch
    {
        protected CliSwitch(string shortName, string fullName, string helpText)
        {
            ShortName = shortName;
            FullName = fullName;
            HelpText = helpText;
        }

        public string ShortName { get; }

        public string FullName { get; }

        public string HelpText { get; }

        /// <summary>Hidden switches work but are left out of the help listing.</summary>
        public bool Hidden { get; set; }

        /// <summary>True once the switch appears on the command line.</summary>
        public bool IsApplied { get; private set; }

        /// <summary>
        /// The name the switch was given by on the command line, with its prefix; "/" and the full
        /// name when it was not given.
        /// </summary>
        public string AppliedName
        {
            get { return m_appliedName ?? "/" + FullName; }
            private set { m_appliedName = value; }
        }

        private string m_appliedName;

        /// <summary>Whether a <c>/name</c> without a value is valid.</summary>
        internal abstract bool ValueRequired { get; }

        /// <summary>Whether the switch also takes the following arguments that are not switches.</summary>
        internal virtual bool TakesMoreValues => false;

        internal bool Matches(string name)
        {
            return string.Equals(name, ShortName, System.StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, FullName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Records the switch as given; value is null when the switch had no ':' part.</summary>
        internal void Apply(string appliedName, string value)
        {
            if (value == null && ValueRequired)
                throw new CliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(CultureInfo.CurrentCulture,
                    "Switch {0} requires a value.", appliedName));
            IsApplied = true;
            AppliedName = appliedName;
            SetValue(value);
        }

        /// <summary>Adds one more value given after the switch as a separate argument.</summary>
        internal virtual void AddValue(string value)
        {
        }

        protected abstract void SetValue(string value);

        /// <summary>The switch as shown in the help listing, e.g. <c>/s, /server:&lt;value&gt;</c>.</summary>
        internal virtual string Usage => ShortName == FullName ? "/" + FullName : "/" + ShortName + ", /" + FullName;
    }

    /// <summary>A switch that holds one text value.</summary>
    public class CliStringSwitch : CliSwitch
    {
        private bool m_allowEmptyValues;

        public CliStringSwitch(string shortName, string fullName, string helpText)
            : this(shortName, fullName, helpText, string.Empty)
        {
        }

        public CliStringSwitch(string shortName, string fullName, string helpText, string defaultValue)
            : base(shortName, fullName, helpText)
        {
            StringValue = defaultValue ?? string.Empty;
        }

        /// <summary>The given value, or the default (empty unless set) when not applied.</summary>
        public string StringValue { get; private set; }

        public void SetAllowEmptyValues(bool allow)
        {
            m_allowEmptyValues = allow;
        }

        internal override bool ValueRequired => true;

        protected override void SetValue(string value)
        {
            if (value.Length == 0 && !m_allowEmptyValues)
                throw new CliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(CultureInfo.CurrentCulture,
                    "Switch {0} requires a value.", AppliedName));
            StringValue = value;
        }

        internal override string Usage => base.Usage + ":<value>";
    }

    /// <summary>A flag; given without a value it is true, <c>/name:false</c> sets it false.</summary>
    public class CliBooleanSwitch : CliSwitch
    {
        public CliBooleanSwitch(string shortName, string fullName, string helpText)
            : this(shortName, fullName, helpText, false)
        {
        }

        public CliBooleanSwitch(string shortName, string fullName, string helpText, bool defaultValue)
            : base(shortName, fullName, helpText)
        {
            BooleanValue = defaultValue;
        }

        public bool BooleanValue { get; private set; }

        internal override bool ValueRequired => false;

        protected override void SetValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                BooleanValue = true;
                return;
            }
            bool result;
            if (!bool.TryParse(value, out result))
                throw new CliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(CultureInfo.CurrentCulture,
                    "Switch {0} takes no value other than true or false.", AppliedName));
            BooleanValue = result;
        }
    }

    /// <summary>A switch that holds a whole number.</summary>
    public class CliIntegerSwitch : CliSwitch
    {
        public CliIntegerSwitch(string shortName, string fullName, string helpText)
            : base(shortName, fullName, helpText)
        {
        }

        public int IntegerValue { get; private set; }

        internal override bool ValueRequired => true;

        protected override void SetValue(string value)
        {
            int result;
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out result))
                throw new CliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(CultureInfo.CurrentCulture,
                    "Switch {0} requires a whole number.", AppliedName));
            IntegerValue = result;
        }

        internal override string Usage => base.Usage + ":<number>";
    }

    /// <summary>
    /// A switch that holds several values: <c>/tables:dbo.A dbo.B</c> (the values after the first
    /// are the following arguments) or the switch given several times.
    /// </summary>
    public class CliMultiStringSwitch : CliSwitch
    {
        private readonly System.Collections.Generic.List<string> m_values = new System.Collections.Generic.List<string>();

        public CliMultiStringSwitch(string shortName, string fullName, string helpText)
            : base(shortName, fullName, helpText)
        {
        }

        /// <summary>The given values; empty, never null, when not applied.</summary>
        public string[] StringArray => m_values.ToArray();

        internal override bool ValueRequired => true;

        internal override bool TakesMoreValues => true;

        protected override void SetValue(string value)
        {
            AddValue(value);
        }

        internal override void AddValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
                m_values.Add(value);
        }

        internal override string Usage => base.Usage + ":<value> [<value> ...]";
    }
}
