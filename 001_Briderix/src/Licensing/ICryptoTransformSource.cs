using System.Security.Cryptography;

namespace Licensing
{
	/// <summary>
	/// A source of the cipher transform that protects licence contents.
	/// </summary>
	internal interface ICryptoTransformSource
	{
		/// <summary>
		/// Returns the transform that encrypts (<paramref name="encrypt"/> true) or decrypts licence contents.
		/// </summary>
		ICryptoTransform GetCryptoTransform(bool encrypt);
	}
}
