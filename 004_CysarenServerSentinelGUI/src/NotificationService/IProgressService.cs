/*
 * Contract that starts a progress display and returns a controller for updating and completing it.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.NotificationService
{
	public interface IProgressService
	{
		IProgressController Initialize(string pHeader, string pDescription, double pMaximum, int pDelay, Action pCancelAction = null);
	}
}
