/*
 * Defines the enumerations for device kinds, light colours, switch and contact states, and switch
 * and contact identifiers. Every member has an explicit integer value, so these types convert to
 * and from raw numbers by casting. Casting a number that no member carries gives an unnamed value,
 * not an error.
 */
namespace Cysaren.ServerSentinel.Cleware
{
    /// <summary>
    /// The values leave gaps (4, 18 to 20 and 22 to 31 have no member), so use Enum.IsDefined to
    /// tell whether a cast number names a known type.
    /// </summary>
    public enum	DeviceType
    {
        #region Public Fields

        IllegalDevice = 0,  
        LedDevice = 1,
        PowerDevice = 2,
	    DisplAyDevice = 3,	
	    WatchDogDevice = 5,	
        AutoResetDevice = 6,	
	    WatchDogXpDevice = 7,	
	    SwitchDevice1 = 8,	
	    SwitchDevice2 = 9,	
	    SwitchDevice3 = 10,
	    SwitchDevice4 = 11,	
        SwitchDevice5 = 12,	
	    SwitchDevice6 = 13,	
        SwitchDevice7 = 14,	
	    SwitchDevice8 = 15,	
	    TemperatureDevice = 16,	
	    TemperatureDevice2 = 17,
        TemperatureDevice5 = 21,
	    HumidityDevice1 = 32,	
	    HumidityDevice2 = 33,
	    SwitchDeviceX = 40,
	    ContactDevice00 = 48,	
	    ContactDevice01 = 49,	
	    ContactDevice02 = 50,	
	    ContactDevice03 = 51,
	    ContactDevice04 = 52,	
	    ContactDevice05 = 53,	
	    ContactDevice06 = 54,	
	    ContactDevice07 = 55,
	    ContactDevice08 = 56,	
	    ContactDevice09 = 57,	
	    ContactDevice10 = 58,	
	    ContactDevice11 = 59,
	    ContactDevice12 = 60,	
	    ContactDevice13 = 61,	
	    ContactDevice14 = 62,	
	    ContactDevice15 = 63,	
	    KeyC01Device	= 65,	
	    KeyC16Device	= 66,
	    MouseDevice	= 67,	
	    Adc0800Device = 80,	
	    Adc0801Device = 81,	
	    Adc0802Device = 82,	
	    Adc0803Device = 83,
        CounterDevice00 = 96,	
        CounterDevice01 = 97,	
        CounterDevice02 = 98,
	    ContactTimerDevice00 = 112,	
	    ContactTimerDevice01 = 113,	
        ContactTimerDevice02 = 114,
	    EncoderDevice01 = 128,
        ButtonNoDevice = 4096
        
        #endregion Public Fields

    }

    /// <summary>
    /// The colours are distinct bits (1, 2, 4, 8), so they can be OR'd; Green | Red is 5. Without a
    /// Flags attribute, ToString prints 5 for that.
    /// </summary>
    public enum	AmpelStates
    {
        #region Public Fields

        None = 0,
        Green = 1,
        Yellow = 2,
        Red = 4,
        Clear = 8

        #endregion Public Fields

    }

    
    

    public  enum ContactState
    {
        #region Public Fields

        Open = 0,
        Closed,

        #endregion Public Fields

    }
    public enum SwitchState
    {
        #region Public Fields

        Off = 0,
        On,

        #endregion Public Fields

    }
    /// <summary>
    /// The identifiers run from 16 to 31, so subtracting 16 gives a zero-based index. For example,
    /// Switch3 is 19, which gives index 3.
    /// </summary>
    public enum SwitchId
    {
        #region Public Fields

        Switch0 = 16,
        Switch1 = 17,
        Switch2 = 18,
        Switch3 = 19,

        Switch4 = 20,
        Switch5 = 21,
        Switch6 = 22,
        Switch7 = 23,

        
        Switch8 = 24,
        Switch9 = 25,
        Switch10 = 26,
        Switch11 = 27,

        
        Switch12 = 28,
        Switch13 = 29,
        Switch14 = 30,
        Switch15 = 31

        #endregion Public Fields

    }

    /// <summary>
    /// Uses the same 16 to 31 range as SwitchId, so a cast between the two maps Contact5 to
    /// Switch5.
    /// </summary>
    public enum ContactId
    {
        #region Public Fields

        Contact0 = 16,
        Contact1 = 17,
        Contact2 = 18,
        Contact3 = 19,

        Contact4 = 20,
        Contact5 = 21,
        Contact6 = 22,
        Contact7 = 23,
        
        Contact8 = 24,
        Contact9 = 25,
        Contact10 = 26,
        Contact11 = 27,

        
        Contact12 = 28,
        Contact13 = 29,
        Contact14 = 30,
        Contact15 = 31

        #endregion Public Fields

    }
    
}
