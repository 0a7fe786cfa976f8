#!/usr/bin/env bash
# site-cert.sh: makes (once) a self-signed certificate for the site on this machine (127.0.0.1 and
# localhost) and a private Mono certificate store that trusts it, and prints their folder.
#
# Why: the sync tool always calls https://<host>/api; tools/xsp4.sh --https serves the site over TLS
# with this certificate (xsp4's --cert and --pkfile), and the tool trusts it through the store, which
# it reads when XDG_CONFIG_HOME names DIR/config (Mono keeps a user's trusted roots under
# $XDG_CONFIG_HOME/.mono; the user's own store and settings are left alone):
#   XDG_CONFIG_HOME=$(tools/site-cert.sh)/config mono …/JalmeVo.Integrations.Tools.QuickBooks.Win.exe
#
# What: DIR/site.cer (the certificate, DER), DIR/site.pvk (its RSA key, in the PVK form xsp4's --pkfile
# reads, no password), DIR/site.pem, and DIR/config/.mono (cert-sync --user of site.pem). Needs openssl
# and Debian's mono-complete (cert-sync). Made again only when missing.
#
# Usage: tools/site-cert.sh [DIR]   (DIR defaults to obj/site-cert in the repo; git ignores obj/)
set -euo pipefail

repo=$(cd "$(dirname "$0")/.." && pwd)
dir=${1:-$repo/obj/site-cert}

if [ -f "$dir/site.cer" ] && [ -f "$dir/site.pvk" ] && [ -d "$dir/config/.mono" ]; then
  echo "$dir"
  exit 0
fi

for tool in openssl cert-sync; do
  command -v "$tool" >/dev/null || { echo "site-cert: $tool is missing (apt-get install openssl mono-complete)" >&2; exit 1; }
done

# Each private number of the key at its full length (the exponent 256 bytes, the others 128): xsp4 takes
# the key through Mono's PKCS#12 (xsp4-fix.sh), which keeps a shorter number's leading zero byte, and Mono's
# TLS then refuses that encoding and serves with no key (about one key in fifty): such a key is made again.
full_key() {
  openssl rsa -in "$1" -text -noout 2>/dev/null | awk '
    /^[a-zA-Z]/ { name = $1; sub(":", "", name); next }
    /^ / { gsub(/[ :]/, ""); hex[name] = hex[name] $0 }
    END { n = split("privateExponent prime1 prime2 exponent1 exponent2 coefficient", names, " ")
          for (i = 1; i <= n; i++) { h = hex[names[i]]; sub(/^00/, "", h)
            if (length(h) != (i == 1 ? 512 : 256)) exit 1 } }'
}

mkdir -p "$dir"
# 127.0.0.1 also as a DNS name: Mono's TLS client checks an address host against the DNS names only.
until [ -f "$dir/site.key" ] && full_key "$dir/site.key"; do
  openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -subj "/CN=localhost" \
    -addext "subjectAltName=DNS:localhost,DNS:127.0.0.1,IP:127.0.0.1" -addext "extendedKeyUsage=serverAuth" \
    -keyout "$dir/site.key" -out "$dir/site.pem" 2>/dev/null
done
openssl x509 -in "$dir/site.pem" -outform DER -out "$dir/site.cer"
openssl rsa -in "$dir/site.key" -outform PVK -pvk-none -out "$dir/site.pvk" 2>/dev/null
rm -f "$dir/site.key"
rm -rf "$dir/config"
XDG_CONFIG_HOME="$dir/config" cert-sync --quiet --user "$dir/site.pem" >/dev/null
echo "$dir"
