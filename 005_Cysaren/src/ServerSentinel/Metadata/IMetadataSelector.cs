namespace Cysaren.ServerSentinel.Metadata
{
    public interface IMetadataSelector
    {
        /// <summary>
        /// Picks the class metadata that describes the edited object.
        /// </summary>
        IClassMetadata SelectMetadata(object pEditObject);
    }
}
