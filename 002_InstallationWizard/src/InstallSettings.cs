/// <summary>
/// Holds the install choices the wizard collects: backup flags and path, remote database use,
/// service account credentials and a TCP port.
/// </summary>
internal class InstallSettings
{
    internal bool CreateBackup { get; set; }
    internal string BackupPath { get; set; }
    internal bool BackupEmbeddedDatabase { get; set; }
    internal bool UseRemoteDatabase { get; set; }
    internal string ServicePassword { get; set; }
    internal string ServiceUserName { get; set; }
    internal int TcpPort { get; set; }
}
