/*
 * A logon dialog hosting one SqlServerDatasourceEditor. OK first validates the fields and tests a
 * connection, stays open if either fails, and only then remembers the server, copies the editor
 * into the session and closes with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>Asks for a server (and database) logon and writes it into the session it was given.</summary>
    public class FormLogonEx : XtraForm
    {
        readonly SqlServerDatasourceEditor m_editor = new SqlServerDatasourceEditor { Location = new Point(8, 8) };
        readonly IDatabaseInfo m_session;

        public FormLogonEx(IDatabaseInfo session, bool rememberPasswordVisible = false)
        {
            m_session = session;
            Text = "Connect to SQL Server";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(386, 210);

            // No DialogResult on OK, unlike Cancel, so the dialog closes only when the click
            // handler assigns one.
            var ok = new Button { Text = "OK", Bounds = new Rectangle(218, 176, 75, 25) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(299, 176, 75, 25) };
            Controls.AddRange(new Control[] { m_editor, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            m_editor.RememberPasswordVisible = rememberPasswordVisible;
            // Initialize runs after RememberPasswordVisible so the editor starts from the
            // session's values.
            m_editor.Initialize(session);
            ok.Click += (s, e) =>
            {
                if (!m_editor.ValidateUserInput(false) || !m_editor.CheckConnection())
                    return;
                // After the connection test succeeds the server joins the recent list; the session
                // receives the editor's values only when it is a CurrentSession, and the dialog
                // closes with OK either way.
                m_editor.SaveOptions();
                (m_session as CurrentSession)?.Clone(m_editor);
                DialogResult = DialogResult.OK;
            };
        }

        /// <summary>Whether a database is asked for, or only a server.</summary>
        public bool DatabaseVisible { get => !m_editor.IsServerOnly; set => m_editor.IsServerOnly = !value; }

        public bool ShowOptionsLink { get => m_editor.ShowOptionsLink; set => m_editor.ShowOptionsLink = value; }
    }
}
