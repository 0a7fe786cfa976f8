#!/usr/bin/env bash
# mail.sh start|stop: the mail server the site sends its mail to (signup links, password resets).
#
# start: runs the SMTP server of Debian's python3-aiosmtpd in the background on 127.0.0.1 port 2525
# (web.config's Galsanex.SMTPPort and the first rows' email account), with the login that
# web.config's Galsanex.SMTPUsername / Galsanex.SMTPPassword give (site / site-mail), and keeps each
# mail it takes as a file of the Maildir obj/mail (obj/mail/new/*: read them as they are); log in
# obj/mail.log. stop: ends it. MAIL_PORT, MAIL_USER and MAIL_PASSWORD, where set, give others.
set -euo pipefail

cd "$(dirname "$0")/.."
root=$(pwd)
port=${MAIL_PORT:-2525}
pidfile=$root/obj/mail.pid
log=$root/obj/mail.log
python=/usr/bin/python3

answers() {
  (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

start() {
  $python -c "import aiosmtpd" 2>/dev/null || { echo "mail.sh: the mail server is not installed (apt-get install python3-aiosmtpd)" >&2; exit 1; }
  mkdir -p "$root/obj"
  if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null && answers $port; then
    echo "mail.sh: already running (pid $(cat "$pidfile"))"
    return
  fi
  nohup $python -c '
import sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult
port, user, password, folder = sys.argv[1:]
def login(server, session, envelope, mechanism, data):
    return AuthResult(success=data.login.decode() == user and data.password.decode() == password)
Controller(Mailbox(folder), hostname="127.0.0.1", port=int(port), authenticator=login,
           auth_required=True, auth_require_tls=False).start()
while True:
    time.sleep(3600)
' "$port" "${MAIL_USER:-site}" "${MAIL_PASSWORD:-site-mail}" "$root/obj/mail" >>"$log" 2>&1 </dev/null &
  echo $! >"$pidfile"
  for _ in $(seq 1 30); do
    answers $port && { echo "mail.sh: listening on 127.0.0.1:$port (pid $(cat "$pidfile")), mail kept in obj/mail/new"; return; }
    kill -0 "$(cat "$pidfile")" 2>/dev/null || break
    sleep 1
  done
  echo "mail.sh: the mail server did not start (see $log)" >&2
  exit 1
}

stop() {
  if [ -f "$pidfile" ]; then
    kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
  fi
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: tools/mail.sh start|stop" >&2; exit 2 ;;
esac
