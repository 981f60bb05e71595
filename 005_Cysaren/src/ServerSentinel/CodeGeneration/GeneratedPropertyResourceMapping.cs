/*
 * Collects per-property resource mappings for one target type. Each Member call runs a
 * configurator on a fresh MemberResourceMapping and stores that mapping under both the
 * PropertyInfo and the property's name. The public dictionaries are read-only views over private
 * writable ones, so entries added through Member appear in them while callers cannot change them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.CodeGeneration
{
    public class GeneratedPropertyResourceMapping : MemberResourceMapping, ITypeResourceAccessor, IResourceAccessor
    {
        private readonly IReadOnlyDictionary<MemberInfo, IResourceAccessor> mMemberResourcesByMemberInfo;
        private readonly IReadOnlyDictionary<string, IResourceAccessor> mMemberResourcesByName;
        private readonly Type mTargetType;

        public IReadOnlyDictionary<MemberInfo, IResourceAccessor> MemberResourcesByMemberInfo
        {
            get { return mMemberResourcesByMemberInfo; }
        }

        public IReadOnlyDictionary<string, IResourceAccessor> MemberResourcesByName
        {
            get { return mMemberResourcesByName; }
        }

        public Type TargetType
        {
            get { return mTargetType; }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these dictionaries already exist
        /// when the constructor wraps them in read-only views.
        /// </summary>
        private readonly IDictionary<MemberInfo, IResourceAccessor> mWritableMemberResourcesByMemberInfo = new Dictionary<MemberInfo, IResourceAccessor>();
        private readonly IDictionary<string, IResourceAccessor> mWritableMemberResourcesByName = new Dictionary<string, IResourceAccessor>();

        public GeneratedPropertyResourceMapping(Type pType)
        {
            mMemberResourcesByMemberInfo = new ReadOnlyDictionary<MemberInfo, IResourceAccessor>(mWritableMemberResourcesByMemberInfo);
            mMemberResourcesByName = new ReadOnlyDictionary<string, IResourceAccessor>(mWritableMemberResourcesByName);
            mTargetType = pType;
        }

        public void Member(PropertyInfo pPropertyInfo, Action<IResourceConfigurator> pResourceConfigurator)
        {
            var lMemberResourceMapping = new MemberResourceMapping();
            // The configurator fills the mapping before anything is stored, so if it throws,
            // neither dictionary changes.
            pResourceConfigurator(lMemberResourceMapping);
            // Dictionary.Add throws on a duplicate key. Registering the same property twice fails
            // here. Two distinct PropertyInfo objects with the same Name pass this line and then
            // throw on the next, leaving an entry in this dictionary only.
            mWritableMemberResourcesByMemberInfo.Add(pPropertyInfo, lMemberResourceMapping);
            mWritableMemberResourcesByName.Add(pPropertyInfo.Name, lMemberResourceMapping);
        }
    }
}
