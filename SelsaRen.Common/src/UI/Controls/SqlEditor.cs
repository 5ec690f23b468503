using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>A text box for SQL scripts: fixed-width font, keywords, strings and comments coloured.</summary>
    public class SqlEditor : RichTextBox
    {
        const int MaxHighlightedLength = 50000;

        static readonly Regex s_keywords = new Regex(@"\b(SELECT|INSERT|INTO|UPDATE|DELETE|FROM|WHERE|SET|VALUES|AND|OR|NOT|NULL|IS|IN|BEGIN|END|COMMIT|ROLLBACK|TRANSACTION|TRAN|CREATE|ALTER|DROP|TABLE|VIEW|INDEX|PROCEDURE|FUNCTION|TRIGGER|SCHEMA|USE|GO|IF|ELSE|EXISTS|DECLARE|AS|ON|OFF|IDENTITY_INSERT|CONVERT|CAST|TOP|ORDER|BY|GROUP|PRIMARY|KEY|CONSTRAINT|DEFAULT|EXEC|PRINT)\b",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);
        static readonly Regex s_literals = new Regex(@"N?'(?:[^']|'')*'", RegexOptions.Compiled);
        static readonly Regex s_comments = new Regex(@"--[^\n]*|/\*.*?\*/", RegexOptions.Singleline | RegexOptions.Compiled);

        string m_file;

        public SqlEditor()
        {
            Font = new Font(FontFamily.GenericMonospace, 9.75f);
            WordWrap = false;
            DetectUrls = false;
            BackColor = SystemColors.Window;
        }

        /// <summary>Colours keywords, literals and comments whenever the text is set.</summary>
        public bool SyntaxHighlighting { get; set; }

        /// <summary>Settings of the line-change marking; the script views are read-only, so no line ever changes.</summary>
        public bool HighlightLineWithChanges { get; set; }
        public bool HandleInputLineCollectionChange { get; set; }

        /// <summary>A file whose contents are shown; null leaves the text as it is.</summary>
        public string File
        {
            get => m_file;
            set
            {
                m_file = value;
                if (!string.IsNullOrEmpty(value))
                    Text = System.IO.File.ReadAllText(value);
            }
        }

        /// <summary>Zero-based line of the caret.</summary>
        public int CurrentLineNumber
        {
            get => GetLineFromCharIndex(SelectionStart);
            set
            {
                int index = value < Lines.Length ? GetFirstCharIndexFromLine(value) : TextLength;
                if (index >= 0)
                    Select(index, 0);
            }
        }

        /// <summary>Zero-based line shown at the top.</summary>
        public int FirstVisibleLineIndex
        {
            get => GetLineFromCharIndex(GetCharIndexFromPosition(new Point(1, 1)));
            set
            {
                CurrentLineNumber = value;
                ScrollToCaret();
            }
        }

        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                if (IsHandleCreated)
                    Highlight();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Colours set before the window exists are lost, so text given earlier is coloured now.
            Highlight();
        }

        void Highlight()
        {
            string text = Text;
            if (SyntaxHighlighting && !string.IsNullOrEmpty(text) && text.Length <= MaxHighlightedLength)
                Highlight(text);
        }

        void Highlight(string text)
        {
            bool readOnly = ReadOnly;
            ReadOnly = false;
            PaintMatches(text, s_keywords, Color.Blue);
            PaintMatches(text, s_literals, Color.Firebrick);
            PaintMatches(text, s_comments, Color.ForestGreen);
            Select(0, 0);
            ReadOnly = readOnly;
        }

        void PaintMatches(string text, Regex regex, Color color)
        {
            foreach (Match m in regex.Matches(text))
            {
                Select(m.Index, m.Length);
                SelectionColor = color;
            }
        }
    }
}
