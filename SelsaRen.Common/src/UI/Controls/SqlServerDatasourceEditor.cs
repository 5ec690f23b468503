/*
 * A WinForms control that lays out server, authentication, user, password and database fields in
 * fixed rows. It serves their trimmed values through IDatabaseInfo, so a CurrentSession or
 * Database can be built straight from it. A caller fills it with Initialize, checks it with
 * ValidateUserInput and CheckConnection, then calls SaveOptions to put the server on a
 * recent-server list shared by every instance in the process. DatabaseChanged fires only when the
 * server-and-database pair differs from the last one seen. The options dialog edits the two
 * timeouts and raises OptionsChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Server, authentication, login and database of a SQL Server connection. It is itself the
    /// connection's <see cref="IDatabaseInfo"/>: callers read the entered values through it.
    /// </summary>
    public class SqlServerDatasourceEditor : XtraUserControl, IDatabaseInfo
    {
        /// <summary>
        /// The two captions are added in this order, so index 0 means Windows authentication;
        /// TrustedConnection and Initialize go by that index, not by the text.
        /// </summary>
        const string WindowsAuthentication = "Windows authentication";
        const string SqlServerAuthentication = "SQL Server authentication";
        /// <summary>
        /// Static, so all editors in the process share one most-recent-first list: SaveOptions
        /// writes it and Initialize copies it into the server drop-down.
        /// </summary>
        static readonly List<string> s_recentServers = new List<string>();

        readonly ComboBox m_cmbServer = new ComboBox();
        readonly ComboBox m_cmbAuthentication = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        readonly TextBox m_txtLogin = new TextBox();
        readonly TextBox m_txtPassword = new TextBox { UseSystemPasswordChar = true };
        readonly CheckBox m_chkRememberPassword = new CheckBox { Text = "Remember password", AutoSize = true };
        readonly ComboBox m_cmbDatabase = new ComboBox();
        readonly Label m_lblDatabase = new Label { Text = "Database:", AutoSize = true };
        readonly LinkLabel m_lnkOptions = new LinkLabel { Text = "Options...", AutoSize = true };
        /// <summary>
        /// Server and database joined by a newline, as last loaded or reported; OnDatabaseEdited
        /// compares against it so each real change fires DatabaseChanged once.
        /// </summary>
        string m_lastServerAndDatabase = string.Empty;
        bool m_isServerOnly;
        /// <summary>
        /// Kept apart from the controls' Visible, which reads false until the control is actually
        /// on screen, so the getters return what was set.
        /// </summary>
        bool m_rememberPasswordVisible = true;
        bool m_showOptionsLink = true;

        public SqlServerDatasourceEditor()
        {
            m_cmbAuthentication.Items.AddRange(new object[] { WindowsAuthentication, SqlServerAuthentication });
            m_cmbAuthentication.SelectedIndex = 0;
            // AddRow puts the fields of rows 0 to 3 at y 2, 26, 50 and 74, all at x 110 and 250
            // wide.
            AddRow(0, "Server:", m_cmbServer);
            AddRow(1, "Authentication:", m_cmbAuthentication);
            AddRow(2, "User:", m_txtLogin);
            AddRow(3, "Password:", m_txtPassword);
            // Rows 24 pixels apart, so all fits in the 159 pixels the wizard's login page gives it.
            m_chkRememberPassword.Location = new Point(110, 97);
            m_lblDatabase.Location = new Point(4, 123);
            m_cmbDatabase.SetBounds(110, 120, 250, 21);
            m_lnkOptions.Location = new Point(110, 143);
            Controls.AddRange(new Control[] { m_chkRememberPassword, m_lblDatabase, m_cmbDatabase, m_lnkOptions });
            Size = new Size(370, 160);

            m_cmbAuthentication.SelectedIndexChanged += (s, e) => UpdateLoginFields();
            // The database combo reports on selection and on leaving, the server combo only on
            // leaving, so typing a server name raises nothing until focus moves; repeats are
            // dropped in OnDatabaseEdited.
            m_cmbDatabase.SelectedIndexChanged += (s, e) => OnDatabaseEdited();
            m_cmbDatabase.Leave += (s, e) => OnDatabaseEdited();
            m_cmbServer.Leave += (s, e) => OnDatabaseEdited();
            m_lnkOptions.LinkClicked += (s, e) => ShowOptions();
            // Needed here because SelectedIndex was set before the handler above was attached.
            UpdateLoginFields();
            // Connection timeout in seconds until Initialize or the options dialog replaces it;
            // ExecutionTimeout stays 0 until then.
            Timeout = 15;
        }

        /// <summary>The server or database (as far as a later check is concerned) changed.</summary>
        public event Action DatabaseChanged;

        /// <summary>The timeouts were changed in the options.</summary>
        public event Action OptionsChanged;

        #region IDatabaseInfo

        public string ServerName => m_cmbServer.Text.Trim();
        public string DatabaseName => m_isServerOnly ? string.Empty : m_cmbDatabase.Text.Trim();
        public bool TrustedConnection => m_cmbAuthentication.SelectedIndex == 0;
        /// <summary>
        /// With Windows authentication, login and password read empty whatever the text boxes hold;
        /// the password is not trimmed, so its spaces count.
        /// </summary>
        public string Login => TrustedConnection ? string.Empty : m_txtLogin.Text.Trim();
        public string Password => TrustedConnection ? string.Empty : m_txtPassword.Text;
        public bool StoreEncryptedPassword => m_chkRememberPassword.Checked;
        public uint Timeout { get; set; }
        public int ExecutionTimeout { get; set; }
        /// <summary>
        /// A new CurrentSession over this control is built on each read, so the string follows the
        /// fields as they are at that moment.
        /// </summary>
        public string ConnectionString => new CurrentSession(this).ConnectionString;

        #endregion

        public bool ServerFieldEnabled { get => m_cmbServer.Enabled; set => m_cmbServer.Enabled = value; }
        /// <summary>
        /// Disabling the authentication choice also disables user, password and remember-password
        /// through UpdateLoginFields.
        /// </summary>
        public bool AuthenticationFieldEnabled { get => m_cmbAuthentication.Enabled; set { m_cmbAuthentication.Enabled = value; UpdateLoginFields(); } }
        public bool DatabaseFieldEnabled { get => m_cmbDatabase.Enabled; set => m_cmbDatabase.Enabled = value; }
        public bool RememberPasswordVisible { get => m_rememberPasswordVisible; set => m_chkRememberPassword.Visible = m_rememberPasswordVisible = value; }
        public bool ShowOptionsLink { get => m_showOptionsLink; set => m_lnkOptions.Visible = m_showOptionsLink = value; }

        /// <summary>Only a server is asked for; the database row is hidden.</summary>
        public bool IsServerOnly
        {
            get => m_isServerOnly;
            set { m_isServerOnly = value; m_lblDatabase.Visible = m_cmbDatabase.Visible = !value; }
        }

        /// <summary>Whether master, model, msdb and tempdb are offered among the databases.</summary>
        public bool ShowSystemDatabases { get; set; }

        /// <summary>Whether a link to look for a database is offered; the stand-in server offers none.</summary>
        public bool ShowBrowseLink { get; set; }

        /// <summary>Backup files and snapshot the data source is read from (none for an online database).</summary>
        public string[] BackupFiles { get; set; } = new string[0];
        public string SnapshotFilename { get; set; } = string.Empty;

        /// <summary>Fills the fields from a session.</summary>
        public void Initialize(IDatabaseInfo session)
        {
            m_cmbServer.Items.Clear();
            m_cmbServer.Items.AddRange(s_recentServers.ToArray());
            // With no session only the recent list is refreshed; the fields and the change
            // baseline keep their values.
            if (session == null)
                return;
            m_cmbServer.Text = session.ServerName ?? string.Empty;
            m_cmbAuthentication.SelectedIndex = session.TrustedConnection ? 0 : 1;
            m_txtLogin.Text = session.Login ?? string.Empty;
            m_txtPassword.Text = session.Password ?? string.Empty;
            m_chkRememberPassword.Checked = session.StoreEncryptedPassword;
            m_cmbDatabase.Text = session.DatabaseName ?? string.Empty;
            Timeout = session.Timeout;
            ExecutionTimeout = session.ExecutionTimeout;
            // The baseline comes from the values just loaded, so leaving the fields unchanged
            // afterwards raises no DatabaseChanged.
            m_lastServerAndDatabase = ServerName + "\n" + DatabaseName;
        }

        /// <summary>Checks that what a connection needs is filled in; tells the user what is missing.</summary>
        public bool ValidateUserInput(bool databaseRequired)
        {
            // The checks run in order and the first failure wins: with server and user both empty,
            // only the server message is shown. The database counts only when the caller asks for
            // it and the editor is not server-only.
            string missing = ServerName.Length == 0 ? "Please enter the server name."
                : !TrustedConnection && Login.Length == 0 ? "Please enter the user name."
                : databaseRequired && !m_isServerOnly && DatabaseName.Length == 0 ? "Please enter the database name."
                : null;
            if (missing != null)
                MetroMessage.Warning(FindForm(), missing);
            return missing == null;
        }

        /// <summary>Connects once to the server; tells the user why when it fails.</summary>
        public bool CheckConnection()
        {
            // Created before the try, so a failure here reaches the caller with no message and no
            // cursor change.
            var database = new Database(new CurrentSession(this));
            try
            {
                Cursor = Cursors.WaitCursor;
                // The connection is only tested: the finally block closes it again after success
                // too.
                database.Connect();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Warning(FindForm(), string.Format("Could not connect to {0}: {1}", ServerName, ex.Message));
                return false;
            }
            finally
            {
                database.CloseConnection();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>Remembers the server among the recent ones offered next time.</summary>
        public void SaveOptions()
        {
            if (ServerName.Length == 0)
                return;
            // Case-insensitive removal, then insertion at the front: the list [B, a] with server A
            // becomes [A, B].
            s_recentServers.RemoveAll(s => string.Equals(s, ServerName, StringComparison.OrdinalIgnoreCase));
            s_recentServers.Insert(0, ServerName);
        }

        void AddRow(int row, string caption, Control field)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(4, 5 + row * 24), AutoSize = true });
            field.SetBounds(110, 2 + row * 24, 250, 21);
            Controls.Add(field);
        }

        void UpdateLoginFields()
        {
            // Editable only when SQL Server authentication is chosen and the authentication choice
            // itself is enabled.
            m_txtLogin.Enabled = m_txtPassword.Enabled = m_chkRememberPassword.Enabled = AuthenticationFieldEnabled && !TrustedConnection;
        }

        void OnDatabaseEdited()
        {
            // The newline keeps apart pairs that would otherwise join the same way, such as server
            // ab with database c and server a with database bc.
            string key = ServerName + "\n" + DatabaseName;
            if (key == m_lastServerAndDatabase)
                return;
            m_lastServerAndDatabase = key;
            DatabaseChanged?.Invoke();
        }

        void ShowOptions()
        {
            using (var form = new Form { Text = "Connection options", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 110) })
            {
                // Maximum comes before Value in the initializer because NumericUpDown throws when
                // Value exceeds the current Maximum, which is 100 by default.
                var timeout = new NumericUpDown { Maximum = 65535, Value = Timeout, Bounds = new Rectangle(180, 10, 100, 23) };
                var executionTimeout = new NumericUpDown { Maximum = int.MaxValue, Value = ExecutionTimeout, Bounds = new Rectangle(180, 40, 100, 23) };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(124, 76, 75, 25) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(205, 76, 75, 25) };
                form.Controls.AddRange(new Control[] { new Label { Text = "Connection timeout (s):", Location = new Point(10, 13), AutoSize = true }, timeout,
                    new Label { Text = "Execution timeout (s):", Location = new Point(10, 43), AutoSize = true }, executionTimeout, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                // Cancel or closing the dialog leaves both timeouts unchanged and raises no
                // OptionsChanged.
                if (form.ShowDialog(FindForm()) != DialogResult.OK)
                    return;
                Timeout = (uint)timeout.Value;
                ExecutionTimeout = (int)executionTimeout.Value;
                OptionsChanged?.Invoke();
            }
        }
    }
}
