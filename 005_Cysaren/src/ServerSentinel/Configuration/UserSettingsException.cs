/*
 * Exception type for settings errors, offering the usual constructors so callers can pass a
 * message, wrap a cause, or rebuild it when deserialized.
 */
namespace Cysaren.ServerSentinel.Configuration
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Представляет ошибку настройки сервиса
	/// </summary>
	[Serializable]
	public class UserSettingsException : Exception
	{
		/// <summary>
		/// Keeps the underlying failure as InnerException.
		/// </summary>
		public UserSettingsException( string pMessage, Exception pInnerException ) : base( pMessage, pInnerException )
		{
		}

		public UserSettingsException() 
		{
		}

		public UserSettingsException( string pMessage ) : base( pMessage )
		{
		}

		/// <summary>
		/// Used by serialization to rebuild the exception; there are no extra fields to restore.
		/// </summary>
		protected UserSettingsException( SerializationInfo pInfo, StreamingContext pContext ) : base( pInfo, pContext )
		{
		}
	}
}
