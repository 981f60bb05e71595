namespace Cysaren.ServerSentinel.Actions
{
  using System.Speech.Synthesis;
  using DataModel.Service;
  using DataModel.Attributes;
  using Jam.Diagnostics.Logging;
  using ExtensionMethods;

  using NHibernate.Mapping.Attributes;

  /// <summary>
  /// Defines a notification item that uses the speech synthesis to provide notification and narrates the notification via the speech synthesizer.
  /// </summary>
  [JoinedSubclass( 0, ExtendsType = typeof(DataModel.Management.NotificationItem) )]
  [Key( 1, Column = "Notification_Id" )]
  [Visibility( Visibility.None )]
  public class NotificationItemSpeechSynthesis : DataModel.Management.NotificationItem
  {
    /// <summary>
    /// Shared by every speech notification item; it is static and is not serialized or mapped.
    /// </summary>
    private static readonly ILog                   Log = LogManager.GetLogger( typeof(NotificationItemSpeechSynthesis) );

    /// <summary>
    /// Created lazily and shared across all instances, so one item's voice selection carries over
    /// to the next item that names no voice.
    /// </summary>
    private static SpeechSynthesizer                   speechSynthesizer;                              /// <summary>Stores the <see cref="SpeechSynthesizer"/>.</summary>
    private        string                              voiceName;                                      /// <summary>Backing store for the <see cref="VoiceName"/> property.</summary>

    /// <summary>
    /// Creation on first use is not guarded by a lock, so two threads calling Notify at once for
    /// the first time could each build a synthesizer.
    /// </summary>
    private static SpeechSynthesizer SpeechSynthesizer { get { return speechSynthesizer ?? ( speechSynthesizer = new SpeechSynthesizer() ); } }

    /// <summary>
    /// Gets or sets the voice name.
    /// </summary>
    /// <value>The voice name.</value>
    [Property( Length = 255 )]
    public virtual string VoiceName { get { return this.voiceName; } set { this.voiceName = value.Truncate( 255 ); } }

    #region Construction/Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="NotificationItemSpeechSynthesis"/> class.
    /// </summary>
    protected NotificationItemSpeechSynthesis() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotificationItemSpeechSynthesis"/> class.
    /// </summary>
    /// <param name="pNotificationMessage">The notification message.</param>
    /// <param name="pVoiceName">The name of the voice.</param>
    /// <param name="pShowBalloonTip"><c>true</c> to show the balloon tip; <c>false</c>, otherwise.</param>
    public NotificationItemSpeechSynthesis( string pNotificationMessage, string pVoiceName, bool pShowBalloonTip ) : base( pNotificationMessage, "" )
    {
      // Goes through the property so the value is cut to the 255 characters the mapped column
      // allows; a null voice name reaches Truncate as is.
      this.VoiceName       = pVoiceName;
      this.ShowBalloonTip  = pShowBalloonTip;
    }

    #endregion Construction/Destruction

    /// <summary>
    /// Performs the notification.
    /// </summary>
    public override void Notify()
    {
      // ?: {the voice name was specified}
      if ( !string.IsNullOrEmpty( VoiceName ) )
        SpeechSynthesizer.SelectVoice( VoiceName );

      // Copied to a local so the "[Test] " prefix never alters the stored message.
      var tempMessage = NotificationMessage;

      //! ?: {a NotificationMessage was not provided} bail processing of the notification request
      if ( tempMessage == null )
      {
        // Logged and dropped rather than thrown; an empty string is not caught here and is still
        // spoken.
        Log.Error( "No notification message specified, cannot start speech synthesizer." );
        return;
      }

      //! ?: {we're not running as a service} append the [test] flag for the message
      if ( !WatchConfig.IsService )
        tempMessage = string.Concat( "[Test] ", tempMessage );

      // cancel any prior notification that's still in progress
      SpeechSynthesizer.SpeakAsyncCancelAll();
      // Returns at once; speech runs in the background on the shared synthesizer, so the next
      // Notify call cuts it off through SpeakAsyncCancelAll.
      SpeechSynthesizer.SpeakAsync( tempMessage );
    }
  }
}
