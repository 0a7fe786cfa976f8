#!/usr/bin/env bash
# xsp4-fix.sh: prepares a copy of Debian's xsp4 (mono-xsp4 4.2) that starts on Debian's Mono 6.8.
#
# Why: xsp4 4.2 was built against the legacy TLS classes Mono.Security.Protocol.Tls.* (SslServerStream,
# SslStreamBase, PrivateKeySelectionCallback, CertificateValidationCallback, SecurityProtocolType), which
# Mono 6.8 removed from Mono.Security.dll. Loading xsp4's Server class then fails with
# "TypeLoadException: Could not load type of field 'Mono.WebServer.XSP.Server:<>f__mg$cache1'"
# (mono/mono#18500, fixed upstream by mono/xsp#88, a fix Debian's 4.2 package doesn't have).
#
# What: a copy of the system Mono.Security.dll (same name, version and public key, so xsp4's reference
# binds to it; Mono doesn't check strong-name signatures) with those five types added back
# (monodis -> append IL of the types compiled with mcs -> ilasm), put beside a copy of xsp4.exe. Mono
# probes the program's own folder before the GAC, so that xsp4.exe gets the shim; run it with
# `mono DIR/xsp4.exe` (tools/xsp4.sh does). Plain HTTP works, and so does --https: the added
# SslServerStream hands the TLS on to Mono's System.Net.Security.SslStream.
# Needs only Debian's mono-complete and mono-xsp4. Idempotent: it rebuilds only when the system
# Mono.Security.dll, xsp4.exe or this script change. Prints the folder.
#
# Usage: tools/xsp4-fix.sh [DIR]   (DIR defaults to $XSP4_FIX_DIR, else obj/xsp4-fix in the repo; git ignores obj/)
set -euo pipefail

repo=$(cd "$(dirname "$0")/.." && pwd)
dir=${1:-${XSP4_FIX_DIR:-$repo/obj/xsp4-fix}}
xsp_exe=${XSP4_EXE:-/usr/lib/mono/4.5/xsp4.exe}
sec_dll=${MONO_SECURITY_DLL:-/usr/lib/mono/4.5/Mono.Security.dll}

for tool in mono monodis ilasm mcs; do
  command -v "$tool" >/dev/null || { echo "xsp4-fix: $tool is missing (apt-get install mono-complete)" >&2; exit 1; }
done
[ -f "$xsp_exe" ] || { echo "xsp4-fix: $xsp_exe is missing (apt-get install mono-xsp4)" >&2; exit 1; }
[ -f "$sec_dll" ] || { echo "xsp4-fix: $sec_dll is missing (apt-get install mono-complete)" >&2; exit 1; }

stamp=$(cat "$xsp_exe" "$sec_dll" "$0" | sha256sum | cut -d' ' -f1)
if [ -f "$dir/stamp" ] && [ "$(cat "$dir/stamp")" = "$stamp" ] && [ -f "$dir/xsp4.exe" ]; then
  echo "$dir"
  exit 0
fi

tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
chmod 755 "$tmp"
cp "$xsp_exe" "$tmp/xsp4.exe"
[ -f "$xsp_exe.config" ] && cp "$xsp_exe.config" "$tmp/xsp4.exe.config"

has_tls() { monodis --typedef "$1" > "$tmp/typedefs.txt" && grep -q 'Mono\.Security\.Protocol\.Tls\.SslServerStream' "$tmp/typedefs.txt"; }
if has_tls "$sec_dll"; then
  : # this Mono still has the legacy TLS classes: the plain copy of xsp4.exe is enough
else
  cat > "$tmp/stubs.cs" <<'CS'
// The Mono.Security.Protocol.Tls types that xsp4 4.2 references and Mono 6.8 removed. SslServerStream
// (xsp4 --https) hands the TLS on to System.Net.Security.SslStream, Mono's own TLS of today, with the
// certificate xsp4 loaded (--cert, or --p12file) and the private key its callback gives (--pkfile).
using System;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Mono.Security.Protocol.Tls
{
	[Flags, Serializable]
	public enum SecurityProtocolType { Default = -1073741824, Ssl2 = 12, Ssl3 = 48, Tls = 192 }

	public delegate AsymmetricAlgorithm PrivateKeySelectionCallback (X509Certificate certificate, string targetHost);
	public delegate bool CertificateValidationCallback (X509Certificate certificate, int[] certificateErrors);

	public abstract class SslStreamBase : Stream
	{
		public abstract int CipherStrength { get; }
		public abstract int KeyExchangeStrength { get; }
		public override bool CanSeek { get { return false; } }
		public override long Length { get { throw new NotSupportedException (); } }
		public override long Position { get { throw new NotSupportedException (); } set { throw new NotSupportedException (); } }
		public override long Seek (long offset, SeekOrigin origin) { throw new NotSupportedException (); }
		public override void SetLength (long value) { throw new NotSupportedException (); }
	}

	public class SslServerStream : SslStreamBase
	{
		readonly Stream inner;
		readonly X509Certificate certificate;
		readonly bool clientCertificateRequired, ownsStream;
		SslStream ssl;

		public SslServerStream (Stream stream, X509Certificate certificate, bool clientCertificateRequired, bool ownsStream)
		{
			this.inner = stream;
			this.certificate = certificate;
			this.clientCertificateRequired = clientCertificateRequired;
			this.ownsStream = ownsStream;
		}

		public PrivateKeySelectionCallback PrivateKeyCertSelectionDelegate { get; set; }
		public CertificateValidationCallback ClientCertValidationDelegate { get; set; }

		// The handshake runs on the first read or write: xsp4 sets the callbacks after the constructor.
		SslStream Ssl {
			get {
				lock (inner) {
					if (ssl == null) {
						var s = new SslStream (inner, !ownsStream, (sender, cert, chain, errors) =>
							cert == null ? !clientCertificateRequired : ClientCertValidationDelegate == null || ClientCertValidationDelegate (cert, new int [0]));
						s.AuthenticateAsServer (WithKey (), clientCertificateRequired, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
						ssl = s;
					}
					return ssl;
				}
			}
		}

		// SslStream takes the key only inside the certificate (Mono's X509Certificate2.PrivateKey can't
		// be set): both go through an in-memory PKCS#12, made once for xsp4's one certificate.
		static X509Certificate lastCertificate;
		static X509Certificate2 lastWithKey;

		X509Certificate2 WithKey ()
		{
			lock (typeof (SslServerStream)) {
				if (lastCertificate != certificate) {
					var pfx = new Mono.Security.X509.PKCS12 ();
					pfx.Password = "xsp4";
					pfx.AddCertificate (new Mono.Security.X509.X509Certificate (certificate.GetRawCertData ()));
					if (PrivateKeyCertSelectionDelegate != null)
						pfx.AddPkcs8ShroudedKeyBag (PrivateKeyCertSelectionDelegate (certificate, null));
					lastWithKey = new X509Certificate2 (pfx.GetBytes (), "xsp4");
					lastCertificate = certificate;
				}
				return lastWithKey;
			}
		}

		public override int CipherStrength { get { return Ssl.CipherStrength; } }
		public override int KeyExchangeStrength { get { return Ssl.KeyExchangeStrength; } }
		public override bool CanRead { get { return inner.CanRead; } }
		public override bool CanWrite { get { return inner.CanWrite; } }
		public override void Flush () { Ssl.Flush (); }
		public override int Read (byte[] buffer, int offset, int count) { return Ssl.Read (buffer, offset, count); }
		public override void Write (byte[] buffer, int offset, int count) { Ssl.Write (buffer, offset, count); }

		protected override void Dispose (bool disposing)
		{
			if (disposing) {
				if (ssl != null)
					ssl.Dispose ();
				else if (ownsStream)
					inner.Dispose ();
			}
			base.Dispose (disposing);
		}
	}
}
CS
  mcs -nologo -target:library -r:System.dll -r:"$sec_dll" -out:"$tmp/stubs.dll" "$tmp/stubs.cs" >&2
  monodis --output="$tmp/stubs.il" "$tmp/stubs.dll"
  monodis --output="$tmp/Mono.Security.il" "$sec_dll"
  # The system assembly's IL (its name, version and public key), then the stubs' type definitions
  # (everything from their first .namespace on; both refer to mscorlib and System, and the stubs'
  # references to Mono.Security's own types become references inside it).
  sed -n '/^\.namespace /,$p' "$tmp/stubs.il" | sed 's/\[Mono\.Security\]//g' >> "$tmp/Mono.Security.il"
  ilasm -dll -quiet -output:"$tmp/Mono.Security.dll" "$tmp/Mono.Security.il" >/dev/null
  has_tls "$tmp/Mono.Security.dll" || { echo "xsp4-fix: the rebuilt Mono.Security.dll lacks the stubs" >&2; exit 1; }
  rm -f "$tmp"/stubs.* "$tmp/Mono.Security.il"
fi
rm -f "$tmp/typedefs.txt"

echo "$stamp" > "$tmp/stamp"
mkdir -p "$(dirname "$dir")"
rm -rf "$dir.old"
[ -e "$dir" ] && mv "$dir" "$dir.old"
mv "$tmp" "$dir"
rm -rf "$dir.old"
trap - EXIT
echo "$dir"
