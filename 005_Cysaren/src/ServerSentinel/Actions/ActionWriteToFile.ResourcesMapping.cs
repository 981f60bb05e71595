/*
 * Supplies ActionWriteToFile's localized display name and description, and its icons at 16, 32 and
 * 48 sizes. It then gives FilePath and OverwriteFile each a display name and description. Every
 * value is read through the ActionWriteToFileResources accessors while the constructor runs, using
 * the culture set on that class at that moment.
 */
using System.Drawing;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionWriteToFileResourceMapping : ResourceMapping<ActionWriteToFile>
    {
        public ActionWriteToFileResourceMapping()
        {
            DisplayName = ActionWriteToFileResources.Type_DisplayName;
            Description = ActionWriteToFileResources.Type_Description;
            base.AddIcon((Image)ActionWriteToFileResources.Type_Icon_16x);
            base.AddIcon((Image)ActionWriteToFileResources.Type_Icon_32x);
            base.AddIcon((Image)ActionWriteToFileResources.Type_Icon_48x);
            base.Member(p => p.FilePath, delegate(IResourceConfigurator i)
            {
                i.DisplayName = (ActionWriteToFileResources.Property_FilePath_DisplayName);
                i.Description = (ActionWriteToFileResources.Property_FilePath_Description);
            });
            // OverwriteFile is cast to object so its selector returns the same type as the
            // FilePath selector above.
            base.Member(p => (object)p.OverwriteFile, delegate(IResourceConfigurator i)
            {
                i.DisplayName = (ActionWriteToFileResources.Property_OverwriteFile_DisplayName);
                i.Description = (ActionWriteToFileResources.Property_OverwriteFile_Description);
            });
        }
    }
}
