// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// Base of the classes that register the display name, description and icons of the type
	/// <typeparamref name="T"/> and of its members (properties or enum members). The product finds
	/// the concrete mappings by reflection and hands them to <see cref="ResourceProvider.Register(ITypeResourceAccessor)"/>.
	/// </summary>
	/// <typeparam name="T">The described type.</typeparam>
	public abstract class ResourceMapping<T> : MemberResourceMapping, ITypeResourceAccessor
	{
		#region Fields

		private readonly Dictionary<MemberInfo, IResourceAccessor> mMembersByMemberInfo = new Dictionary<MemberInfo, IResourceAccessor>();
		private readonly Dictionary<string, IResourceAccessor> mMembersByName = new Dictionary<string, IResourceAccessor>();

		#endregion

		#region Properties

		/// <summary>
		/// Gets the described type, <typeparamref name="T"/>.
		/// </summary>
		public Type TargetType
		{
			get { return typeof(T); }
		}

		/// <summary>
		/// Gets the member resources keyed by member.
		/// </summary>
		public IReadOnlyDictionary<MemberInfo, IResourceAccessor> MemberResourcesByMemberInfo
		{
			get { return new ReadOnlyDictionary<MemberInfo, IResourceAccessor>(mMembersByMemberInfo); }
		}

		/// <summary>
		/// Gets the member resources keyed by member name.
		/// </summary>
		public IReadOnlyDictionary<string, IResourceAccessor> MemberResourcesByName
		{
			get { return new ReadOnlyDictionary<string, IResourceAccessor>(mMembersByName); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Registers the resources of the member that <paramref name="pMember"/> reads
		/// (for example <c>x =&gt; x.Name</c>, also through a cast to object).
		/// </summary>
		/// <exception cref="ArgumentException">The expression does not read a field or property.</exception>
		public void Member(Expression<Func<T, object>> pMember, Action<IResourceConfigurator> pConfigurator)
		{
			if (pMember == null)
				throw new ArgumentNullException(nameof(pMember));
			Expression lBody = pMember.Body;
			while (lBody is UnaryExpression lUnary && (lUnary.NodeType == ExpressionType.Convert || lUnary.NodeType == ExpressionType.ConvertChecked))
				lBody = lUnary.Operand;
			MemberExpression lMemberExpression = lBody as MemberExpression;
			if (lMemberExpression == null)
				throw new ArgumentException("The expression " + pMember + " does not read a field or property.", nameof(pMember));
			Configure(lMemberExpression.Member, pConfigurator);
		}

		/// <summary>
		/// Registers the resources of the enum member <paramref name="pValue"/>.
		/// </summary>
		public void Member(Enum pValue, Action<IResourceConfigurator> pConfigurator)
		{
			if (pValue == null)
				throw new ArgumentNullException(nameof(pValue));
			FieldInfo lField = pValue.GetType().GetField(pValue.ToString(), BindingFlags.Public | BindingFlags.Static);
			if (lField == null)
				throw new ArgumentException("The value " + pValue + " is no single member of " + pValue.GetType() + ".", nameof(pValue));
			Configure(lField, pConfigurator);
		}

		/// <summary>
		/// Runs <paramref name="pConfigurator"/> on the resources of <paramref name="pMember"/>; a member
		/// mapped twice keeps one entry that both configurators filled.
		/// </summary>
		private void Configure(MemberInfo pMember, Action<IResourceConfigurator> pConfigurator)
		{
			IResourceAccessor lExisting;
			MemberResourceMapping lMapping = mMembersByName.TryGetValue(pMember.Name, out lExisting) ? lExisting as MemberResourceMapping : null;
			if (lMapping == null)
				lMapping = new MemberResourceMapping();
			pConfigurator?.Invoke(lMapping);
			mMembersByMemberInfo[pMember] = lMapping;
			mMembersByName[pMember.Name] = lMapping;
		}

		#endregion
	}
}
