/*
 * Supplies SmtpSensor's display name, description and three icon sizes from SmtpSensorResources,
 * and the display names and descriptions of two of its properties.
 */
namespace Cysaren.ServerSentinel.Sensors
{
  using Jam.ResourceUtils;

  public class SmtpSensorResourceMapping : ResourceMapping<SmtpSensor>
  {
    public SmtpSensorResourceMapping()
    {
      DisplayName = SmtpSensorResources.Type_DisplayName;
      Description = SmtpSensorResources.Type_Description;
      AddIcon(SmtpSensorResources.Type_Icon_16x);
      AddIcon(SmtpSensorResources.Type_Icon_32x);
      AddIcon(SmtpSensorResources.Type_Icon_48x);

      // The texts go on Encryption rather than on UseSSL and UseTLS, because its setter sets both
      // of them from one SslMode value.
      Member(x => x.Encryption, c =>
      {
        c.DisplayName = SmtpSensorResources.Property_Encryption_DisplayName;
        c.Description = SmtpSensorResources.Property_Encryption_Description;
      });

      Member(x => x.RegisteredDnsHostname, c =>
      {
        c.DisplayName = SmtpSensorResources.Property_RegisteredDnsHostname_DisplayName;
        c.Description = SmtpSensorResources.Property_RegisteredDnsHostname_Description;
      });
    }
  }
}
