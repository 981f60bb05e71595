/*
 * Gives each Importance value a display name from the resources; High is shown with the Urgent
 * text, and the other three with texts of the same name.
 */
namespace Cysaren.ServerSentinel.Actions
{
  using Independentsoft.Exchange;
  using Jam.ResourceUtils;

  public class ImportanceResourceMapping : ResourceMapping<Importance>
  {
    public ImportanceResourceMapping()
    {
      Member(Importance.Normal, c => c.DisplayName = ImportanceResources.Normal);
      Member(Importance.None, c => c.DisplayName = ImportanceResources.None);
      Member(Importance.High, c => c.DisplayName = ImportanceResources.Urgent);
      Member(Importance.Low, c => c.DisplayName = ImportanceResources.Low);
    }
  }
}
