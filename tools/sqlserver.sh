#!/usr/bin/env bash
# sqlserver.sh start|stop: the database the site and the tests use, in place of SQL Server.
#
# start: starts a PostgreSQL cluster of the project's own (obj/pgdata, made on first use with
# Debian's initdb; 127.0.0.1 port 5433, trust, no Unix socket; run as the `postgres` user when
# this runs as root, since PostgreSQL refuses root), builds stubs/SqlServer when its sources are newer
# than its build, starts it in the background (the replacement for SQL Server that speaks TDS on
# 127.0.0.1:1433 and hands on to that PostgreSQL; log in obj/sqlserver.log) and waits until port 1433
# answers. The connection strings' databases (jalmevo, shared, features) are made, where missing,
# before it listens (--make), so that no login waits for one; any other is made on first use.
# stop: ends both. SQLSERVER_PORT and SQLSERVER_PG_PORT, where set, give other ports.
set -euo pipefail

cd "$(dirname "$0")/.."
root=$(pwd)
data=$root/obj/pgdata
pg_port=${SQLSERVER_PG_PORT:-5433}
port=${SQLSERVER_PORT:-1433}
stub=stubs/SqlServer
dll=$stub/bin/Debug/net10.0/SqlServer.dll
pidfile=$root/obj/sqlserver.pid
log=$root/obj/sqlserver.log

bin=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1)
[ -n "$bin" ] || { echo "sqlserver.sh: PostgreSQL is not installed (apt-get install postgresql)" >&2; exit 1; }

# PostgreSQL's own programs run as `postgres` when this runs as root.
as_pg() {
  if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

answers() {
  (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

start() {
  mkdir -p obj
  if [ ! -f "$data/PG_VERSION" ]; then
    rm -rf "$data"
    mkdir -p "$data"
    [ "$(id -u)" = 0 ] && chown postgres: "$data"
    as_pg test -w "$data" || { echo "sqlserver.sh: $data can't be reached by the postgres user" >&2; exit 1; }
    # ICU en-US: text sorts and compares as SQL Server's default collation does, case aside.
    as_pg "$bin/initdb" -D "$data" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 \
      --locale-provider=icu --icu-locale=en-US >"$root/obj/initdb.log"
  fi
  if ! as_pg "$bin/pg_ctl" -D "$data" status >/dev/null 2>&1; then
    as_pg "$bin/pg_ctl" -D "$data" -l "$data/postgresql.log" -w -t 60 \
      -o "-p $pg_port -h 127.0.0.1 -c unix_socket_directories=''" start >/dev/null
  fi

  if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null && answers $port; then
    echo "sqlserver.sh: already running (pid $(cat "$pidfile"))"
    return
  fi
  if [ ! -f "$dll" ] || [ -n "$(find "$stub" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$dll" | head -n 1)" ]; then
    dotnet build "$stub/SqlServer.csproj" -nologo -v:q -clp:ErrorsOnly >"$root/obj/sqlserver-build.log" || { cat "$root/obj/sqlserver-build.log" >&2; exit 1; }
  fi
  nohup dotnet "$dll" --port $port --pg-host 127.0.0.1 --pg-port $pg_port --pg-user postgres \
    --scripts "$root/Galsanex.Platform.Application/src/Data/Sql" --make jalmevo,shared,features >>"$log" 2>&1 </dev/null &
  echo $! >"$pidfile"
  for _ in $(seq 1 600); do
    if answers $port; then
      echo "sqlserver.sh: listening on 127.0.0.1:$port (pid $(cat "$pidfile")), PostgreSQL on 127.0.0.1:$pg_port"
      return
    fi
    kill -0 "$(cat "$pidfile")" 2>/dev/null || break
    sleep 1
  done
  echo "sqlserver.sh: the replacement did not start; see $log" >&2
  tail -n 20 "$log" >&2
  exit 1
}

stop() {
  if [ -f "$pidfile" ]; then
    kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
  fi
  if [ -f "$data/PG_VERSION" ] && as_pg "$bin/pg_ctl" -D "$data" status >/dev/null 2>&1; then
    as_pg "$bin/pg_ctl" -D "$data" -m fast -w stop >/dev/null
  fi
  echo "sqlserver.sh: stopped"
}

case ${1:-} in
  start) start ;;
  stop) stop ;;
  *) echo "usage: tools/sqlserver.sh start|stop" >&2; exit 2 ;;
esac
