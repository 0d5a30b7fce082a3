// Stand-in for the NtpClient package, which the registry here does not serve: a plain SNTP
// client (RFC 4330) with the members that LicenseHelpers calls.
using System;
using System.Net;
using System.Net.Sockets;

namespace NtpClient
{
	public class NtpConnection
	{
		private readonly string _host;

		public NtpConnection(string host)
		{
			_host = host;
		}

		/// <summary>
		/// Asks the server for the time over UDP port 123 and returns its transmit time in UTC.
		/// Throws a SocketException when no answer comes within five seconds.
		/// </summary>
		public DateTime GetUtc()
		{
			var request = new byte[48];
			// Leap indicator 0, version 3, mode 3 (client).
			request[0] = 0x1B;
			using (var udp = new UdpClient())
			{
				udp.Client.ReceiveTimeout = 5000;
				udp.Connect(_host, 123);
				udp.Send(request, request.Length);
				var remote = new IPEndPoint(IPAddress.Any, 0);
				var answer = udp.Receive(ref remote);
				// The transmit timestamp: seconds and fraction since 1900, big-endian.
				ulong seconds = ReadUInt32(answer, 40);
				ulong fraction = ReadUInt32(answer, 44);
				var milliseconds = seconds * 1000 + fraction * 1000 / 0x100000000UL;
				return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
			}
		}

		private static uint ReadUInt32(byte[] data, int offset)
		{
			return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
		}
	}
}
