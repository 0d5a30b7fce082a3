/*
 * Tests licence checking in two ways. CheckLicense reads a License.lic file written into a fresh
 * working folder. ReadLicense reads licence XML built in memory from attribute pairs; these tests
 * cover the values read, the defaults for empty or absent attributes, and a required attribute.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CheetahRobot.Common;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Standard.Licensing;
using Xunit;

namespace CheetahRobot.Common.Tests
{
	/// <summary>
	/// CheckLicense reads License.lic from the working folder; each test runs in a new one.
	/// </summary>
	public class CheckLicenseTests : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the folder from before
		/// the switch and Dispose can return to it.
		/// </summary>
		private readonly string _oldFolder = Directory.GetCurrentDirectory();

		public CheckLicenseTests()
		{
			var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			Directory.SetCurrentDirectory(folder);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(_oldFolder);
		}

		[Fact]
		public void NoLicenseFileIsNotValid()
		{
			Assert.False(LicenseHelpers.CheckLicense(out var info));
			Assert.Null(info);
		}

		[Fact]
		public void LicenseSignedWithAnotherKeyIsNotValid()
		{
			var generator = new ECKeyPairGenerator();
			// A new random P-256 key: the signature is well formed but is not made by the key that
			// the library checks against.
			generator.Init(new ECKeyGenerationParameters(SecObjectIdentifiers.SecP256r1, new SecureRandom()));
			var signer = SignerUtilities.GetSigner("SHA-256withECDSA");
			signer.Init(true, generator.GenerateKeyPair().Private);
			var body = ReadLicenseTests.LicenseXml("FirstName", "Ali", "IsBourseAccountUnlimited", "True",
				"IsTimeLimited", "False", "ExpireDate", "", "LicensedAccounts", "[]");
			var data = Encoding.UTF8.GetBytes(body);
			signer.BlockUpdate(data, 0, data.Length);
			var signature = Convert.ToBase64String(signer.GenerateSignature());
			// The signature goes in as the last element inside License, where the licensing stub
			// reads it.
			File.WriteAllText("License.lic", body.Replace("</License>", "<Signature>" + signature + "</Signature></License>"));

			Assert.False(LicenseHelpers.CheckLicense(out var info));
			Assert.Null(info);
		}
	}

	public class ReadLicenseTests
	{
		/// <summary>
		/// A licence in the licensing stand-in's format, unsigned, from name and value pairs.
		/// </summary>
		internal static string LicenseXml(params string[] pairs)
		{
			// Pairs alternate name and value, and an odd count drops the last name, so five items
			// give two attributes.
			var attributes = Enumerable.Range(0, pairs.Length / 2)
				.Select(i => "<Attribute name=\"" + pairs[2 * i] + "\">" + pairs[2 * i + 1] + "</Attribute>");
			return "<License><LicenseAttributes>" + string.Concat(attributes) + "</LicenseAttributes></License>";
		}

		private static LicenseInfo Read(params string[] pairs)
		{
			// ReadLicense is given the loaded licence directly, so these licences carry no
			// signature.
			return LicenseHelpers.ReadLicense(License.Load(new StringReader(LicenseXml(pairs))));
		}

		[Fact]
		public void ReadsEveryAttribute()
		{
			// IsTimeLimited has surrounding spaces yet reads as true, and ExpireDate is a Solar
			// Hijri year/month/day that is expected back as the matching Gregorian date.
			var info = Read("FirstName", "Ali", "LastName", "Rezaei", "Mobile", "09120000000", "Email", "ali@example.com",
				"IsBourseAccountUnlimited", "False", "IsTimeLimited", " True ", "ExpireDate", "1402/12/29",
				"LicensedAccounts", "[{\"BourceCode\":\"ABC12345\"},{\"BourceCode\":\"XYZ98765\"}]",
				"IsLimitedToHw", "True", "CPUID", "41030D0C", "HDDID", "SN-1");

			Assert.Equal("Ali", info.FirstName);
			Assert.Equal("Rezaei", info.LastName);
			Assert.Equal("09120000000", info.Mobile);
			Assert.Equal("ali@example.com", info.Email);
			Assert.False(info.IsBourseAccountUnlimited);
			Assert.True(info.IsTimeLimited);
			Assert.Equal(new DateTime(2024, 3, 19), info.ExpireDate);
			Assert.Equal(new[] { "ABC12345", "XYZ98765" }, info.LicensedAccounts.Select(a => a.BourceCode));
			Assert.True(info.IsLimitedToHw);
			Assert.Equal("41030D0C", info.CPUID);
			Assert.Equal("SN-1", info.HDDID);
		}

		[Fact]
		public void EmptyExpireDateAndNoHardwareBinding()
		{
			var info = Read("IsBourseAccountUnlimited", "True", "IsTimeLimited", "False", "ExpireDate", "", "LicensedAccounts", "[]");

			// An empty ExpireDate gives DateTime.MinValue and an absent IsLimitedToHw gives false,
			// with no error.
			Assert.Equal(DateTime.MinValue, info.ExpireDate);
			Assert.False(info.IsLimitedToHw);
			Assert.Empty(info.LicensedAccounts);
		}

		[Fact]
		public void MissingIsTimeLimitedThrows()
		{
			// Without IsTimeLimited, reading fails with NullReferenceException rather than falling
			// back to a default.
			Assert.Throws<NullReferenceException>(() =>
				Read("IsBourseAccountUnlimited", "True", "ExpireDate", "", "LicensedAccounts", "[]"));
		}
	}
}
