using System.ComponentModel;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IValueMetadata : IMemberMetadata, INotifyPropertyChanged
    {
        /// <summary>
        /// Untyped value; the typed metadata hides it with a TProperty value.
        /// </summary>
        object Value { get; set; }
    }
}
