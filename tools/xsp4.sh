#!/usr/bin/env bash
# xsp4.sh: starts Debian's xsp4 (mono-xsp4 4.2) on Debian's Mono 6.8; takes xsp4's own arguments, e.g.
#   tools/xsp4.sh --address 127.0.0.1 --port 8080 --root Galsanex.Platform.Web --nonstop
#
# Why: the packaged `xsp4` dies at start on Mono 6.8 with "TypeLoadException: Could not load type of
# field 'Mono.WebServer.XSP.Server:<>f__mg$cache1'" (its legacy TLS classes are gone from Mono.Security;
# mono/mono#18500). tools/xsp4-fix.sh prepares (once) a copy of xsp4.exe beside a Mono.Security.dll
# with stubs of those classes; this runs that copy with mono, as /usr/bin/xsp4 runs the original.
# With --https (as in README's Start, for the sync tool's https://<host>/api) it serves TLS through
# Mono's own SslStream (see xsp4-fix.sh); unless --cert, --pkfile or --p12file is given, with the
# self-signed certificate for 127.0.0.1/localhost that tools/site-cert.sh makes in obj/site-cert.
#
# Also: xsp4 4.2 maps the site to the current folder, not to --root (it only prints --root), so
# unless --applications, --appconfigfile or --appconfigdir is given, this adds
# `--applications /:<absolute --root>` to serve the --root folder.
set -euo pipefail

here=$(cd "$(dirname "$0")" && pwd)
dir=$("$here/xsp4-fix.sh" | tail -n 1)

args=() root= apps= https= cert=
while [ $# -gt 0 ]; do
  case $1 in
    --root) root=${2:-}; args+=("$1" "${2:-}"); shift 2 || shift; continue ;;
    --root=*) root=${1#--root=} ;;
    --applications|--applications=*|--appconfigfile|--appconfigfile=*|--appconfigdir|--appconfigdir=*) apps=1 ;;
    --https) https=1 ;;
    --cert|--cert=*|--pkfile|--pkfile=*|--p12file|--p12file=*) cert=1 ;;
  esac
  args+=("$1")
  shift
done

if [ -n "$root" ] && [ -z "$apps" ]; then
  [ -d "$root" ] || { echo "xsp4.sh: --root $root is not a folder" >&2; exit 1; }
  args+=(--applications "/:$(cd "$root" && pwd)")
fi

if [ -n "$https" ] && [ -z "$cert" ]; then
  certs=$("$here/site-cert.sh" | tail -n 1)
  args+=(--cert "$certs/site.cer" --pkfile "$certs/site.pvk")
fi

# MONO_PATH: the site runs in a second AppDomain whose base is the site folder; it loads xsp4 and
# Mono.Security again, and must find the same two files there before the GAC.
export MONO_PATH="$dir${MONO_PATH:+:$MONO_PATH}"
# shellcheck disable=SC2086  # MONO_OPTIONS is split on purpose, as /usr/bin/xsp4 does
# Saves in a TransactionScope need Mono's System.Transactions mended (see transactions-fix.sh).
export MONO_PATH="$("$here/transactions-fix.sh" | tail -n 1)${MONO_PATH:+:$MONO_PATH}"
# ASP.NET compiles the site into <temp>/<user>-temp-aspnet-0, and a second copy (http and https, as
# README's Start runs them) started there deletes the first one's compiled global.asax: each gets its own.
export TMPDIR=$(mktemp -d "${TMPDIR:-/tmp}/xsp4.XXXXXX")
exec mono ${MONO_OPTIONS:-} "$dir/xsp4.exe" "${args[@]}"
