namespace NHibernate.Driver
{
    /// <summary>
    ///   The driver that <c>ConfigurationFirebird</c> names: NHibernate's driver for the Firebird
    ///   ADO.NET provider (FirebirdSql.Data.FirebirdClient), which it uses for the embedded and the
    ///   server database alike.
    /// </summary>
    public class FirebirdNetProviderDriverEx : FirebirdClientDriver
    {
    }
}
