// Stand-in for the Standard.Licensing package, which the registry here does not serve. It reads
// its own plain licence file, an XML document:
//
//   <License>
//     <Expiration>2030-01-01T00:00:00Z</Expiration>            (optional)
//     <LicenseAttributes>
//       <Attribute name="FirstName">...</Attribute>             (one for each named attribute)
//     </LicenseAttributes>
//     <Signature>base64 DER ECDSA signature</Signature>
//   </License>
//
// The signature is ECDSA P-256 with SHA-256 over the UTF-8 bytes of the License element without
// its Signature element, written without formatting (whitespace between elements is dropped).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Org.BouncyCastle.Security;
using Standard.Licensing.Validation;

namespace Standard.Licensing
{
	public class License
	{
		private readonly XElement _xml;

		private License(XElement xml)
		{
			_xml = xml;
			AdditionalAttributes = new LicenseAttributes(xml.Element("LicenseAttributes"));
		}

		public LicenseAttributes AdditionalAttributes { get; }

		internal DateTime? Expiration => (DateTime?)_xml.Element("Expiration");

		public static License Load(TextReader reader)
		{
			return new License(XElement.Load(reader));
		}

		public ValidationChain Validate()
		{
			return new ValidationChain(this);
		}

		/// <summary>
		/// Whether the signature verifies against the base64 SubjectPublicKeyInfo key.
		/// </summary>
		internal bool VerifySignature(string publicKey)
		{
			var signature = (string)_xml.Element("Signature");
			if (string.IsNullOrEmpty(signature))
				return false;

			var unsigned = new XElement(_xml);
			unsigned.Element("Signature").Remove();
			var data = Encoding.UTF8.GetBytes(unsigned.ToString(SaveOptions.DisableFormatting));
			var verifier = SignerUtilities.GetSigner("SHA-256withECDSA");
			verifier.Init(false, PublicKeyFactory.CreateKey(Convert.FromBase64String(publicKey)));
			verifier.BlockUpdate(data, 0, data.Length);
			try
			{
				return verifier.VerifySignature(Convert.FromBase64String(signature));
			}
			catch (FormatException)
			{
				return false;
			}
		}
	}

	public class LicenseAttributes
	{
		private readonly XElement _xml;

		internal LicenseAttributes(XElement xml)
		{
			_xml = xml;
		}

		/// <summary>
		/// The attribute's text, or null when the licence has no attribute of that name.
		/// </summary>
		public string Get(string name)
		{
			return (string)_xml?.Elements("Attribute").FirstOrDefault(a => (string)a.Attribute("name") == name);
		}

		public bool Contains(string name)
		{
			return Get(name) != null;
		}
	}
}

namespace Standard.Licensing.Validation
{
	public class ValidationChain
	{
		private readonly License _license;
		private readonly List<string> _failures = new List<string>();

		internal ValidationChain(License license)
		{
			_license = license;
		}

		public ValidationChain Signature(string publicKey)
		{
			if (!_license.VerifySignature(publicKey))
				_failures.Add("The licence's signature does not verify against the public key.");
			return this;
		}

		/// <summary>
		/// The failures found, empty when the licence is valid.
		/// </summary>
		public IEnumerable<string> AssertValidLicense()
		{
			if (_license.Expiration?.ToUniversalTime() < DateTime.UtcNow)
				_failures.Add("The licence has expired.");
			return _failures;
		}
	}
}
