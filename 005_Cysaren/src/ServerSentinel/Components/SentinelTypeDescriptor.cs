/*
 * Supplies the property list for an object shown in the sentinel property grid. Properties come
 * from TypeDescriptor, are filtered for debug-only entries and are wrapped in
 * SentinelPropertyDescriptor. The finished collection is cached in the instance.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Sensors;
using Jam.Utils;
using NHibernate.Proxy.DynamicProxy;

namespace Cysaren.ServerSentinel.Components {
    public class SentinelTypeDescriptor : Jam.ComponentModel.ResourceAwareTypeDescriptor {
        private readonly object _SelectedObject;

        private PropertyDescriptorCollection _Collection;

        public SentinelTypeDescriptor(object pObject) : base(pObject) {
            this._SelectedObject = pObject;
        }

        /// <summary>
        /// Gets the object whose properties this descriptor describes.
        /// </summary>
        public object Object {
            get { return this._SelectedObject; }
        }

        /// <summary>
        /// 获取具有指定 Attribute 数组的对象的属性集合。
        /// </summary>
        /// <returns>
        /// 包含具有指定特性的对象的属性的 <see cref="System.ComponentModel.PropertyDescriptorCollection"/>。
        /// </returns>
        /// <param name="pAttributes">一个由 <see cref="System.Attribute"/> 构成的数组，它用作筛选器。此参数可以为 null。</param>
        public override PropertyDescriptorCollection GetProperties(Attribute[] pAttributes) {
            // The collection built on the first call is returned by every later call without
            // filtering again, whatever attributes are passed.
            PropertyDescriptorCollection properties = this._Collection;
            if (properties != null) {
                return this._Collection;
            }

            PropertyDescriptorCollection collection = new PropertyDescriptorCollection(null);

            Type t = this._SelectedObject.GetType();
            // NHibernate proxies subclass the mapped entity, so the base type is passed as owner
            // type, giving the entity class rather than the generated proxy class.
            if (typeof(IProxy).IsAssignableFrom(t)) {
                t = t.BaseType;
            }

            // Passing true skips any custom type descriptor of the object and returns its plain
            // properties.
            var propertyDescriptor = TypeDescriptor.GetProperties(this._SelectedObject, pAttributes, true);
            foreach (PropertyDescriptor property in propertyDescriptor) {
                // The Status property declared on SensorData itself is listed only when
                // WatchConfig.IsDebugMode is set.
                if (property.ComponentType == typeof (SensorData)) {
                    if (property.Name == "Status") {
                        if (!WatchConfig.IsDebugMode) {
                            continue;
                        }
                    }
                }

                collection.Add(new SentinelPropertyDescriptor(property, t));
            }

            this._Collection = collection;
            return collection;
        }
    }
}
