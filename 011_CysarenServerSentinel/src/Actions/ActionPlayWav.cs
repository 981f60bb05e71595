/*
 * Holds the bytes of a sound file as a notification action, so the sound travels with the saved
 * action rather than only as a path. Setting SoundToPlay reads the named file into the buffer that
 * Sound exposes, and that buffer is stored as a blob column and serialized as a data member.
 * SetupInitialValues points SoundToPlay at a default wav when one exists. Test fires a freshly
 * built NotificationItemPlaySound at once, while Execute defers to the base action.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;

using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;

using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions {

    [Serializable,
    JoinedSubclass(
        ExtendsType = typeof(Action)),
    Key(
        Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_PlaySound.html")]
    [TypeCategory(ActionCategory.Notification)]
    [DataContract]
    public class ActionPlayWav : Action, IProvideInitialSetup, IImplementNotification {

        #region Constructor

        public ActionPlayWav()
            : base() {
        }

        #endregion Constructor

        #region Fields

        /// <summary>
        /// Null when no file has been loaded; otherwise at most 1 MiB, matching the blob length
        /// declared on Sound.
        /// </summary>
        private byte[] _sound;
        private String _soundToPlay;

        private static readonly ILog _log = LogManager.GetLogger(typeof(ActionPlayWav));

        #endregion Fields

        #region Properties

        public override String ExecuteDescription {
            get { return ActionPlayWavResources.String_ExecuteDescription.FormatString(_soundToPlay); }
        }

        /// <summary>
        /// Each read builds a new item around this action, so two reads give two distinct objects.
        /// </summary>
        public override NotificationItem NotificationItem {
            get { return new NotificationItemPlaySound(this); }
        }

        #region ISoundAction Members

        [Property(Type = "BinaryBlob", Length = 1 * 1024 * 1024)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DataMember]
        public virtual byte[] Sound {
            get { return _sound; }
            set { _sound = value; }
        }

        [Browsable(false)]
        public virtual Boolean SoundAssigned {
            get { return (_sound != null); }
        }

        [DataMember]
        public virtual String SoundToPlay {
            set {
                String fileName = value;
                _soundToPlay = fileName;

                // The path is still kept here even though no bytes are loaded, so SoundAssigned
                // turns false.
                if (fileName == null || !File.Exists(fileName)) {
                    Sound = null;
                    return;
                }

                try {
                    using (FileStream Reader = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                        Int64 fileSize = Reader.Seek(0, SeekOrigin.End);
                        // A file larger than Int32.MaxValue returns without reading, leaving
                        // whatever _sound already held.
                        if (fileSize > Int32.MaxValue) return;
                        // use the file size, or bound the max size, to put a limit on loading big sounds
                        Int32 byteCount = (Int32)fileSize;
                        Reader.Seek(0, SeekOrigin.Begin);
                        // For example, a 3 MiB file gives byteCount 1048576, so only its first 1
                        // MiB is read.
                        if (byteCount > 1 * 1024 * 1024)
                            byteCount = 1 * 1024 * 1024;

                        _sound = new Byte[byteCount];
                        int bytesAlreadyRead = 0;
                        // Read may return fewer bytes than asked, so the loop continues until it
                        // reads nothing, which happens at end of file or once the buffer is full.
                        for (;;) {
                            int bytesRead = Reader.Read(_sound, bytesAlreadyRead, byteCount - bytesAlreadyRead);
                            if (bytesRead <= 0) break;
                            bytesAlreadyRead += bytesRead;
                        }
                    }
                } catch (Exception) {
                    // The path is blanked before rethrowing, so SoundToPlay reads back as empty
                    // after a failed load.
                    _soundToPlay = String.Empty;
                    throw;
                }
            }
            get { return _soundToPlay; }
        }

        #endregion ISoundAction Members

        #endregion Properties

        #region Methods

        public virtual void SetupInitialValues() {
            // If the system folder is C:\Windows\System32, this resolves to
            // C:\Windows\Media\notify.wav.
            String file = Path.GetFullPath(
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.System),
                    "..\\Media\\notify.wav"));
            if (!File.Exists(file))
                return;
            // use a default wav file
            try {
                SoundToPlay = file;
            } catch (UnauthorizedAccessException ex) {
                _log.DebugFormat("Unable to set the default sound notification value, ignored. Reason {0}", ex.Message);
            }
        }

        public override ActionResult Test(Sensor pSensor, Condition pCondition, out Boolean pHandleNotificationItem) {
            NotificationItem.Notify();
            // Notification was already raised above, so false is reported back through the out
            // flag.
            pHandleNotificationItem = false;
            
            return ActionResult.Successful();
        }

        public override ActionResult Execute(Sensor pSensor, Condition pCondition) {
            return base.Execute(pSensor, pCondition);
        }

        #endregion Methods        
    }
}
