/*
 * Registers a localized display name and three bitmaps for each of the six SensorCategory values.
 * The values come from SensorCategoryResources, whose getters read them through its resource
 * manager under its culture setting. All registration happens in this constructor with one Member
 * call per value, so a newly added enum value needs its own block here.
 */
using System;
using System.Linq.Expressions;

using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Group
{
    public class SensorCategoryResourceMapping : ResourceMapping<SensorCategory>
    {
        public SensorCategoryResourceMapping()
        {
            // Each block adds its icons in one fixed order: the small bitmap, then the plain one,
            // then the one whose name ends in 32. A new block should keep that order to match the
            // rest.
            base.Member(SensorCategory.Harddisk, delegate(IResourceConfigurator i)
            {
                i.DisplayName = SensorCategoryResources.StrHarddisk;
                i.AddIcon(SensorCategoryResources.HarddiskSmallIcon);
                i.AddIcon(SensorCategoryResources.HarddiskIcon);
                i.AddIcon(SensorCategoryResources.HarddiskSmallIcon32);
            });
            base.Member(SensorCategory.Mail, delegate(IResourceConfigurator i)
            {
                i.DisplayName = SensorCategoryResources.StrMail;
                i.AddIcon(SensorCategoryResources.MailSmallIcon);
                i.AddIcon(SensorCategoryResources.MailIcon);
                i.AddIcon(SensorCategoryResources.MailSmallIcon32);
            });
            base.Member(SensorCategory.Network, delegate(IResourceConfigurator i)
            {
                i.DisplayName = SensorCategoryResources.StrNetwork;
                i.AddIcon(SensorCategoryResources.NetworkSmallIcon);
                i.AddIcon(SensorCategoryResources.NetworkIcon);
                i.AddIcon(SensorCategoryResources.NetworkSmallIcon32);
            });
            // None gets a name and icons like every other category, so it has entries of its own
            // rather than being left unregistered.
            base.Member(SensorCategory.None, delegate(IResourceConfigurator i)
            {
                i.DisplayName = SensorCategoryResources.StrNone;
                i.AddIcon(SensorCategoryResources.NoneSmallIcon);
                i.AddIcon(SensorCategoryResources.NoneIcon);
                i.AddIcon(SensorCategoryResources.NoneSmallIcon32);
            });
            // OperatingSystem takes its display name from StrOperatingSystem but its bitmaps from
            // the System-prefixed resources, not from OperatingSystem-named ones.
            base.Member(SensorCategory.OperatingSystem, delegate(IResourceConfigurator i)
            {
                i.DisplayName = SensorCategoryResources.StrOperatingSystem;
                i.AddIcon(SensorCategoryResources.SystemSmallIcon);
                i.AddIcon(SensorCategoryResources.SystemIcon);
                i.AddIcon(SensorCategoryResources.SystemSmallIcon32);
            });
            base.Member(SensorCategory.USB, delegate(IResourceConfigurator i)
            {
                i.DisplayName = SensorCategoryResources.StrUSB;
                i.AddIcon(SensorCategoryResources.UsbSmallIcon);
                i.AddIcon(SensorCategoryResources.UsbIcon);
                i.AddIcon(SensorCategoryResources.UsbSmallIcon32);
            });
        }
    }
}
