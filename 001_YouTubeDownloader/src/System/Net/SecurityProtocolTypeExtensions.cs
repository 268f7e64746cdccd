/*
 * Exposes the TLS 1.2 and 1.1 values as named constants, with SystemDefault as the zero value.
 */
namespace System.Net
{
	public static class SecurityProtocolTypeExtensions
	{
		public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

		public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;

		public const SecurityProtocolType SystemDefault = default(SecurityProtocolType);
	}
}
