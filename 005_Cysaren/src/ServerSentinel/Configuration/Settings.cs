/*
 * Gathers the settings groups behind one static entry point. Database and Template come from their
 * Default instances, while Gui and Service come from their Instance members. Reload and Save
 * forward to each group in turn. The two formatting-option properties build a fresh
 * FormattingOptions from whichever group matches the running process, so code running in the
 * service gets service formatting and code running anywhere else gets GUI formatting.
 */
using global::System;
using global::System.Configuration;
using Jam.Text;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.Configuration
{
    public static class Settings
    {
        public static DatabaseSettings Database { get { return DatabaseSettings.Default; } }

        public static GuiSettings Gui { get { return GuiSettings.Instance; } }

        public static ServiceSettings Service { get { return ServiceSettings.Instance; } }

        public static TemplateSettings Template { get { return TemplateSettings.Default; } }

        /// <summary>
        /// Each read builds a new object, so changing its fields does not change the stored
        /// settings; read the property again after Reload to pick up new values.
        /// </summary>
        public static FormattingOptions<ByteUnit> ByteFormattingOptions
        {
            get
            {
                // WatchConfig.IsService picks the group; mode, decimal count and threshold all
                // come from that group's ValueFormatting block.
                if (WatchConfig.IsService)
                {
                    return new FormattingOptions<ByteUnit>
                    {
                        Mode = Service.ValueFormatting.GeneralNumberFormattingMode,
                        NumberOfDecimals = Service.ValueFormatting.NumberOfDecimals,
                        TargetUnit = Service.ValueFormatting.TargetByteUnit,
                        CustomThreshold = Service.ValueFormatting.FormattingThreshold
                    };
                }
                else
                {
                    return new FormattingOptions<ByteUnit>
                    {
                        Mode = Gui.ValueFormatting.GeneralNumberFormattingMode,
                        NumberOfDecimals = Gui.ValueFormatting.NumberOfDecimals,
                        TargetUnit = Gui.ValueFormatting.TargetByteUnit,
                        CustomThreshold = Gui.ValueFormatting.FormattingThreshold
                    };
                }
            }
        }

        /// <summary>
        /// This matches ByteFormattingOptions except that TargetUnit is taken from TargetTimeUnit.
        /// </summary>
        public static FormattingOptions<TimeUnit> TimeFormattingOptions
        {
            get
            {
                if (WatchConfig.IsService)
                {
                    return new FormattingOptions<TimeUnit>
                    {
                        Mode = Service.ValueFormatting.GeneralNumberFormattingMode,
                        NumberOfDecimals = Service.ValueFormatting.NumberOfDecimals,
                        TargetUnit = Service.ValueFormatting.TargetTimeUnit,
                        CustomThreshold = Service.ValueFormatting.FormattingThreshold
                    };
                }
                else
                {
                    return new FormattingOptions<TimeUnit>
                    {
                        Mode = Gui.ValueFormatting.GeneralNumberFormattingMode,
                        NumberOfDecimals = Gui.ValueFormatting.NumberOfDecimals,
                        TargetUnit = Gui.ValueFormatting.TargetTimeUnit,
                        CustomThreshold = Gui.ValueFormatting.FormattingThreshold
                    };
                }
            }
        }

        /// <summary>
        /// Every group re-reads its stored values (Reload: under Mono, Reset first saves the values
        /// in memory over them).
        /// </summary>
        public static void Reload()
        {
            // Groups are reloaded one by one, so an exception in one group leaves the groups after
            // it unreloaded.
            Database.Reload();
            Template.Reload();
            Gui.Reload();
            Service.Reload();
        }
        /// <summary>
        /// Writes every group to its store.
        /// </summary>
        public static void Save()
        {
            // Groups are saved in a different order than Reload uses, and a failure here stops the
            // saves that follow it.
            Database.Save();
            Gui.Save();
            Service.Save();
            Template.Save();
        }
    }
}
