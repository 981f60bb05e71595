/*
 * Extends the serial-numbered device interface with switching an output, chosen by SwitchId, on or
 * off and reading its state.
 */
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    public interface IClewareSwitchDevice: IClewareDevice
    {
        #region Public Methods

        void SwitchOff( SwitchId pSwitchId);

        void SwitchOn( SwitchId pSwitchId);

        SwitchState GetSwitchState( SwitchId pSwitchId);

        #endregion Public Methods



    }
}
