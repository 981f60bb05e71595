/*
 * Maps SensorGroup to its table with NHibernate mapping-by-code. It sets up a natively generated
 * long key, plain columns for the icon, Guid, description and name, an integer version, and an
 * eagerly joined reference to a parent group of the same type. Each member is named by an
 * expression tree built by hand that is equivalent to the lambda x => x.Member, reading the
 * property through its getter method.
 */
using NHibernate.Mapping.ByCode.Conformist;
using System;
using System.Linq.Expressions;

using NHibernate.Mapping.ByCode;

namespace Cysaren.ServerSentinel.Group
{
    public class SensorGroupMapping : ClassMapping<SensorGroup>
    {
        public SensorGroupMapping()
        {
            ParameterExpression parameterExpression = Expression.Parameter(typeof(SensorGroup), "x");
            base.Id<long>(Expression.Lambda<Func<SensorGroup, long>>(Expression.Property(parameterExpression, typeof(SensorGroup).GetMethod("get_Id")), new ParameterExpression[]
            {
                parameterExpression
            }), delegate(IIdMapper i)
            {
                i.Generator(Generators.Native);
                i.Length(10);
                // NHibernate treats an object whose Id is -1 as not yet saved and inserts it. Any
                // other Id value is taken to be an already stored row and is updated instead.
                i.UnsavedValue(-1L);
            });
            parameterExpression = Expression.Parameter(typeof(SensorGroup), "x");
            base.Property<GroupIcon>(Expression.Lambda<Func<SensorGroup, GroupIcon>>(Expression.Property(parameterExpression, typeof(SensorGroup).GetMethod("get_GroupIcon")), new ParameterExpression[]
            {
                parameterExpression
            }));
            parameterExpression = Expression.Parameter(typeof(SensorGroup), "x");
            base.Property<Guid>(Expression.Lambda<Func<SensorGroup, Guid>>(Expression.Property(parameterExpression, typeof(SensorGroup).GetMethod("get_Guid")), new ParameterExpression[]
            {
                parameterExpression
            }));
            parameterExpression = Expression.Parameter(typeof(SensorGroup), "x");
            base.Property<string>(Expression.Lambda<Func<SensorGroup, string>>(Expression.Property(parameterExpression, typeof(SensorGroup).GetMethod("get_Description")), new ParameterExpression[]
            {
                parameterExpression
            }), delegate(IPropertyMapper i)
            {
                i.Column("Description");
                i.Length(255);
            });
            parameterExpression = Expression.Parameter(typeof(SensorGroup), "x");
            base.Property<string>(Expression.Lambda<Func<SensorGroup, string>>(Expression.Property(parameterExpression, typeof(SensorGroup).GetMethod("get_Name")), new ParameterExpression[]
            {
                parameterExpression
            }), delegate(IPropertyMapper i)
            {
                i.Length(255);
            });
            parameterExpression = Expression.Parameter(typeof(SensorGroup), "x");
            // The version column gives optimistic concurrency: NHibernate increments it on each
            // update, and the update fails if the row's value changed since the object was loaded.
            base.Version<int>(Expression.Lambda<Func<SensorGroup, int>>(Expression.Property(parameterExpression, typeof(SensorGroup).GetMethod("get_Version")), new ParameterExpression[]
            {
                parameterExpression
            }), delegate(IVersionMapper i)
            {
            });
            parameterExpression = Expression.Parameter(typeof(SensorGroup), "x");
            base.ManyToOne<SensorGroup>(Expression.Lambda<Func<SensorGroup, SensorGroup>>(Expression.Property(parameterExpression, typeof(SensorGroup).GetMethod("get_ParentGroup")), new ParameterExpression[]
            {
                parameterExpression
            }), delegate(IManyToOneMapper i)
            {
                // The parent group is loaded at once in the same query by an outer join instead of
                // through a proxy, so ParentGroup is usable after the session closes.
                i.Lazy(LazyRelation.NoLazy);
                i.Fetch(FetchKind.Join);
            });
        }
    }
}
