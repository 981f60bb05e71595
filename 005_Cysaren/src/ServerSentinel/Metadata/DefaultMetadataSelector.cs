using System;
using System.Linq;

namespace Cysaren.ServerSentinel.Metadata
{
    public class DefaultMetadataSelector : IMetadataSelector
    {
        public IClassMetadata SelectMetadata(object pEditObject)
        {
            if (pEditObject == null)
                throw new ArgumentNullException(nameof(pEditObject));

            var types = pEditObject
                        .GetType()
                        .Assembly.GetTypes()
                        .Where(IsMetadata)
                        .Where(i => i.BaseType.GenericTypeArguments[0] == pEditObject.GetType())
                        .Where(Filter).ToList();

            if (types.Count == 1)
                return (IClassMetadata)Activator.CreateInstance(types.First(), pEditObject);
            return new ClassMetadata<object>(pEditObject);
        }

        /// <summary>
        /// Walks up the base chain only while each base is generic. A chain that passes through a
        /// non-generic base is therefore rejected, even if ClassMetadata&lt;&gt; lies further up.
        /// </summary>
        private static bool IsMetadata(Type pType)
        {
            while (pType.BaseType != null && pType.BaseType.IsGenericType)
            {
                if (pType.BaseType.GetGenericTypeDefinition() == typeof(ClassMetadata<>))
                    return true;

                pType = pType.BaseType;
            }

            return false;
        }

        protected virtual bool Filter(Type pType)
        {
            return true;
        }
    }
}
