// Stand-in for the maker's framework, Jam.Security.CertificateUtils: installs the certificates the
// program carries (embedded .cer/.crt resources of the entry assembly) into the current user's stores
// (under Mono its certificate store).
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace Jam.Security
{
	/// <summary>
	/// Certificates of the product.
	/// </summary>
	public static class CertificateUtils
	{
		/// <summary>
		/// Adds each certificate embedded in the entry assembly to the current user's store: a self-signed
		/// one to the trusted roots, any other to the trusted publishers.
		/// </summary>
		/// <returns>The number of certificates installed.</returns>
		public static int InstallCertificates()
		{
			Assembly lAssembly = Assembly.GetEntryAssembly();
			if (lAssembly == null)
				return 0;
			int lCount = 0;
			foreach (string lName in lAssembly.GetManifestResourceNames())
			{
				if (!lName.EndsWith(".cer", StringComparison.OrdinalIgnoreCase) && !lName.EndsWith(".crt", StringComparison.OrdinalIgnoreCase))
					continue;
				byte[] lData;
				using (Stream lStream = lAssembly.GetManifestResourceStream(lName))
				using (var lMemory = new MemoryStream())
				{
					lStream.CopyTo(lMemory);
					lData = lMemory.ToArray();
				}
				var lCertificate = new X509Certificate2(lData);
				StoreName lStoreName = lCertificate.SubjectName.Name == lCertificate.IssuerName.Name ? StoreName.Root : StoreName.TrustedPublisher;
				var lStore = new X509Store(lStoreName, StoreLocation.CurrentUser);
				try
				{
					lStore.Open(OpenFlags.ReadWrite);
					lStore.Add(lCertificate);
					lCount++;
				}
				finally
				{
					lStore.Close();
				}
			}
			return lCount;
		}
	}
}
