using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Cli
{
    /// <summary>A titled group of switches; the help lists switches by category.</summary>
    public class CliCategory
    {
        private readonly List<CliSwitch> m_switches = new List<CliSwitch>();

        public CliCategory(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public string Key { get; }

        public string Text { get; }

        public IEnumerable<CliSwitch> Switches => m_switches;

        public void Add(CliSwitch cliSwitch)
        {
            m_switches.Add(cliSwitch);
        }
    }

    /// <summary>
    /// The switches a program accepts, in categories, plus the ones every program has: verbose
    /// output (<c>/v</c>, <c>/verbose</c>), overwriting existing files (<c>/f</c>, <c>/force</c>)
    /// and help (<c>/?</c>, <c>/help</c>).
    /// </summary>
    public class CliSwitchCollection
    {
        /// <summary>Exit code of a switch that is unknown or badly given.</summary>
        public const int VALIDATION_ERROR = 7;

        private readonly List<CliCategory> m_categories = new List<CliCategory>();
        private readonly CliCategory m_generalOptions = new CliCategory("GeneralOptions", "General options");
        private readonly CliBooleanSwitch m_verbose;
        private readonly CliBooleanSwitch m_forceOverwrite;
        private readonly CliBooleanSwitch m_help;

        public CliSwitchCollection()
        {
            m_verbose = new CliBooleanSwitch("v", "verbose", "Writes what is being done while it runs.");
            m_generalOptions.Add(m_verbose);
            m_forceOverwrite = new CliBooleanSwitch("f", "force", "Overwrites output files that already exist.");
            m_generalOptions.Add(m_forceOverwrite);
            m_help = new CliBooleanSwitch("?", "help", "Shows this help.");
            m_generalOptions.Add(m_help);
        }

        public bool Verbose => m_verbose.IsApplied && m_verbose.BooleanValue;

        public bool ForceOverwrite => m_forceOverwrite.IsApplied && m_forceOverwrite.BooleanValue;

        public bool HelpRequested => m_help.IsApplied && m_help.BooleanValue;

        /// <summary>The program's categories in the order added, then the general options.</summary>
        public IEnumerable<CliCategory> Categories
        {
            get
            {
                foreach (CliCategory category in m_categories)
                    yield return category;
                yield return m_generalOptions;
            }
        }

        public CliCategory AddCategory(string key, string text)
        {
            var category = new CliCategory(key, text);
            m_categories.Add(category);
            return category;
        }

        /// <summary>
        /// Applies the arguments to the switches. A switch starts with '/' or '-' and is matched by
        /// its short or full name, ignoring case; an argument that is not a switch is one more value
        /// of the multi-value switch before it.
        /// </summary>
        public void Parse(string[] args)
        {
            CliSwitch open = null;
            foreach (string arg in args)
            {
                if (arg.Length > 1 && (arg[0] == '/' || arg[0] == '-'))
                {
                    string body = arg.Substring(1);
                    int colon = body.IndexOf(':');
                    string name = colon < 0 ? body : body.Substring(0, colon);
                    CliSwitch found = Find(name);
                    if (found != null)
                    {
                        found.Apply(arg[0] + name, colon < 0 ? null : body.Substring(colon + 1));
                        open = found.TakesMoreValues ? found : null;
                        continue;
                    }
                }

                if (open == null)
                    throw new CliException(VALIDATION_ERROR, string.Format(CultureInfo.CurrentCulture,
                        "Unknown switch or value: {0}", arg));
                open.AddValue(arg);
            }
        }

        private CliSwitch Find(string name)
        {
            foreach (CliCategory category in Categories)
                foreach (CliSwitch cliSwitch in category.Switches)
                    if (cliSwitch.Matches(name))
                        return cliSwitch;
            return null;
        }
    }
}
