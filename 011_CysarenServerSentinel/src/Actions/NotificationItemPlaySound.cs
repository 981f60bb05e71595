/*
 * Plays a sound action's stored WAV bytes when notified. It uses an asynchronous play-from-memory
 * call and pins the buffer so it stays in place while the sound plays.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Management;
using Jam.Diagnostics.Logging;
using Jam.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// Mapped as a joined subclass: its row is keyed by Notification_Id and joined to the base
    /// notification row.
    /// </summary>
    [JoinedSubclass(ExtendsType=typeof(NotificationItem))]
    [Key(1, Column="Notification_Id")]
    [Visibility(Visibility.Always)]
    public class NotificationItemPlaySound : NotificationItem
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(NotificationItemPlaySound));

        // Keeps the buffer of the sound currently playing pinned until the next sound replaces it.
        private static GCHandle pinnedSound;
        /// <summary>
        /// Lets only one Notify call at a time swap and free the shared pinned handle.
        /// </summary>
        private static readonly object pinLock = new object();

        private ActionPlayWav associatedAction;

        [ManyToOne(Name="AssociatedAction", ClassType=typeof(ActionPlayWav), Cascade="none", Lazy=Laziness.Proxy)]
        public virtual ActionPlayWav AssociatedAction
        {
            get { return this.associatedAction; }
            set { this.associatedAction = value; }
        }

        /// <summary>
        /// Parameterless constructor for the persistence layer to use when loading and proxying.
        /// </summary>
        protected NotificationItemPlaySound() { }

        public NotificationItemPlaySound(ActionPlayWav pAction) : base("PlaySoundNotification", String.Empty)
        {
            this.associatedAction = pAction;
            this.ShowBalloonTip = false;
        }

        public override void Notify()
        {
            ActionPlayWav action = this.AssociatedAction;
            if (action == null)
            {
                logger.Error("Could not play sound because associated action is null.");
                return;
            }

            // The byte array and the assigned flag must both be present. Either one missing logs
            // an error and plays nothing.
            byte[] soundData = this.associatedAction.Sound;
            if (soundData == null || !this.associatedAction.SoundAssigned)
            {
                logger.Error("Could not play sound, either none assigned or no data.");
                return;
            }
            // Memory plays directly from the byte buffer, and ASync returns before playback ends.
            // That is why the buffer is pinned below.
            SoundFlags flags = SoundFlags.Memory | SoundFlags.ASync;
            
            lock (pinLock)
            {
                GCHandle previous = pinnedSound;
                pinnedSound = GCHandle.Alloc(soundData, GCHandleType.Pinned);
                NativeWrapper.sndPlaySound(soundData, IntPtr.Zero, flags);
                // The old handle is freed only after the new sound has started. On the first call
                // the default handle is not allocated, so nothing is freed.
                if (previous.IsAllocated)
                {
                    previous.Free();
                }
            }
        }
    }
}
