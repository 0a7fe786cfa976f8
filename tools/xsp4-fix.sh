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
# binds to it; Mono doesn't check strong-name signatures) with stub versions of those five types added
# (monodis -> append IL of the stubs compiled with mcs -> ilasm), put beside a copy of xsp4.exe. Mono
# probes the program's own folder before the GAC, so that xsp4.exe gets the shim; run it with
# `mono DIR/xsp4.exe` (tools/xsp4.sh does). Plain HTTP works; --https fails with NotSupportedException.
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
// Stubs of the Mono.Security.Protocol.Tls types that xsp4 4.2 references and Mono 6.8 removed.
// Only their shape matters (xsp4's types and methods must load); using them for HTTPS throws.
using System;
using System.IO;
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
		internal static Exception Gone () { return new NotSupportedException ("xsp4 HTTPS needs Mono.Security.Protocol.Tls, which Mono 6.8 removed; this shim serves plain HTTP only"); }
		public int CipherStrength { get { throw Gone (); } }
		public int KeyExchangeStrength { get { throw Gone (); } }
		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw Gone (); } }
		public override long Position { get { throw Gone (); } set { throw Gone (); } }
		public override void Flush () { throw Gone (); }
		public override int Read (byte[] buffer, int offset, int count) { throw Gone (); }
		public override long Seek (long offset, SeekOrigin origin) { throw Gone (); }
		public override void SetLength (long value) { throw Gone (); }
		public override void Write (byte[] buffer, int offset, int count) { throw Gone (); }
	}

	public class SslServerStream : SslStreamBase
	{
		public SslServerStream (Stream stream, X509Certificate certificate, bool clientCertificateRequired, bool ownsStream) { throw Gone (); }
		public PrivateKeySelectionCallback PrivateKeyCertSelectionDelegate { get { throw Gone (); } set { throw Gone (); } }
		public CertificateValidationCallback ClientCertValidationDelegate { get { throw Gone (); } set { throw Gone (); } }
	}
}
CS
  mcs -nologo -target:library -out:"$tmp/stubs.dll" "$tmp/stubs.cs" >&2
  monodis --output="$tmp/stubs.il" "$tmp/stubs.dll"
  monodis --output="$tmp/Mono.Security.il" "$sec_dll"
  # The system assembly's IL (its name, version and public key), then the stubs' type definitions
  # (everything from their first .namespace on; both refer to mscorlib only).
  sed -n '/^\.namespace /,$p' "$tmp/stubs.il" >> "$tmp/Mono.Security.il"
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
