using System;
using System.Collections;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    /// <summary>
    /// Edits the host and port of the service's WCF endpoints that a remote client (GUI) connects to;
    /// the values are read from and written to <see cref="GuiWcfSettings"/>.
    /// </summary>
    public class UserControlWcfHostEditor : UserControl
    {
        #region Fields

        private readonly TaskCompletionSource<bool> _initialisation = new TaskCompletionSource<bool>();
        private readonly Label _labelHost;
        private readonly ComboBox _comboBoxHost;
        private readonly Label _labelPort;
        private readonly NumericUpDown _numericPort;
        private object _dataSource;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlWcfHostEditor"/> class.
        /// </summary>
        public UserControlWcfHostEditor()
        {
            _labelHost = new Label { Text = "Host:", AutoSize = true, Left = 3, Top = 9 };
            _comboBoxHost = new ComboBox { Left = 80, Top = 6, Width = 250, DropDownStyle = ComboBoxStyle.DropDown, Name = "comboBoxHost" };
            _labelPort = new Label { Text = "Port:", AutoSize = true, Left = 3, Top = 38 };
            _numericPort = new NumericUpDown { Left = 80, Top = 35, Width = 80, Minimum = 1, Maximum = 65535, Value = 50200, Name = "numericPort" };
            Controls.AddRange(new Control[] { _labelHost, _comboBoxHost, _labelPort, _numericPort });
            Size = new System.Drawing.Size(340, 65);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the host names offered in the host list; null offers none.
        /// </summary>
        [DefaultValue(null)]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                _comboBoxHost.Items.Clear();
                if (value is IEnumerable hosts)
                    foreach (var host in hosts)
                        _comboBoxHost.Items.Add(host);
            }
        }

        /// <summary>
        /// Gets or sets the TCP port of the endpoints.
        /// </summary>
        public int Port
        {
            get { return (int)_numericPort.Value; }
            set { _numericPort.Value = Math.Max(_numericPort.Minimum, Math.Min(_numericPort.Maximum, value)); }
        }

        /// <summary>
        /// Gets or sets the host name of the endpoints.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Host
        {
            get { return _comboBoxHost.Text.Trim(); }
            set { _comboBoxHost.Text = value; }
        }

        /// <summary>
        /// Gets a task that completes once the editor has loaded its settings.
        /// </summary>
        [Browsable(false)]
        public Task InitialisationTask => _initialisation.Task;

        #endregion

        #region Methods

        /// <summary>
        /// Loads host and port from the configuration test endpoint in the GUI's WCF settings.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                var uri = new Uri(Settings.Gui.WcfSettings.ConfigTestUri);
                Host = uri.Host;
                Port = uri.Port;
            }
            catch (UriFormatException)
            {
                Host = "localhost";
            }
            _initialisation.TrySetResult(true);
        }

        /// <summary>
        /// Writes host and port into both endpoint URIs of the GUI's WCF settings and saves them.
        /// </summary>
        /// <exception cref="UriFormatException">Host and port give no valid URI.</exception>
        public void SaveSettings()
        {
            var wcfSettings = Settings.Gui.WcfSettings;
            wcfSettings.ConfigTestUri = ReplaceHostAndPort(wcfSettings.ConfigTestUri);
            wcfSettings.ConfigTestEventbasedUri = ReplaceHostAndPort(wcfSettings.ConfigTestEventbasedUri);
            wcfSettings.Save();
        }

        /// <summary>
        /// Checks that host and port give a valid URI.
        /// </summary>
        /// <exception cref="UriFormatException">Host and port give no valid URI.</exception>
        public void ValidateUri()
        {
            if (string.IsNullOrEmpty(Host) || Uri.CheckHostName(Host) == UriHostNameType.Unknown)
                throw new UriFormatException("'" + Host + "' is no valid host name.");
            ReplaceHostAndPort(Settings.Gui.WcfSettings.ConfigTestUri);
        }

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _initialisation.TrySetResult(true);
        }

        private string ReplaceHostAndPort(string pUri)
        {
            return new UriBuilder(pUri) { Host = Host, Port = Port }.Uri.ToString();
        }

        #endregion
    }
}
