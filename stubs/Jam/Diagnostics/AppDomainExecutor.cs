// Stand-in for the maker's framework, Jam.Diagnostics.AppDomainExecutor: runs a delegate in a new
// application domain, so that the assemblies it loads are unloaded with that domain.
using System;
using System.Reflection;

namespace Jam.Diagnostics
{
	/// <summary>
	/// Runs code in its own application domain.
	/// </summary>
	public static class AppDomainExecutor
	{
		/// <summary>
		/// Runs <paramref name="pFunction"/> with <paramref name="pParameter"/> in a new application domain and
		/// returns its result. The parameter, the result and the delegate (a lambda that captures nothing) must be
		/// serializable; an exception of the delegate is thrown here.
		/// </summary>
		public static TOut Execute<TIn, TOut>(TIn pParameter, Func<TIn, TOut> pFunction)
		{
			var lSetup = new AppDomainSetup
			{
				ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
				ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
				PrivateBinPath = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath
			};
			AppDomain lDomain = AppDomain.CreateDomain("AppDomainExecutor " + Guid.NewGuid().ToString("N"), AppDomain.CurrentDomain.Evidence, lSetup);
			try
			{
				var lRunner = (Runner)lDomain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName, false,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null, null);
				return (TOut)lRunner.Run(pFunction, pParameter);
			}
			finally
			{
				AppDomain.Unload(lDomain);
			}
		}

		/// <summary>
		/// Lives in the new domain and calls the delegate there.
		/// </summary>
		private sealed class Runner : MarshalByRefObject
		{
			public object Run(Delegate pFunction, object pParameter)
			{
				return pFunction.DynamicInvoke(pParameter);
			}
		}
	}
}
